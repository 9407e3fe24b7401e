namespace DataSource
{
    /// <summary>
    /// 完成类型
    /// </summary>
    public enum CompleteType
    {
        /// <summary>
        /// NORMAL is 0, so an unset field defaults to NORMAL.
        /// </summary>
        NORMAL = 0,                 //常规的，回合制，处理的次数为1次
        ACCUMULATE = 1,             //累计,在一次回合中处理得大于1次
    }
}
