namespace DataSource
{
    /// <summary>
    /// 货币类型: what a charge prompt asks for.
    /// </summary>
    public enum MoneyType
    {
        Invalid = -1,
        RMB_INSTEAD,    //钻石，用人民币购买
        Game,           //金币
    }
}
