namespace DataSource
{
    /// <summary>
    /// 结算评价: Best when the run beat the best score.
    /// </summary>
    public enum GameRecord
    {
        Normal,
        Best,
    }
}
