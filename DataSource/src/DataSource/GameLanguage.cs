namespace DataSource
{
    /// <summary>
    /// 游戏语言, in the order of the settings screen.
    /// </summary>
    public enum GameLanguage
    {
        ChineseSimple,
        ChineseComplex,
        English,
        Japanese,
        Korean,
        Laotian,
    }
}
