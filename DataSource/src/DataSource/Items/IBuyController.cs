namespace DataSource.Items
{
    /// <summary>
    /// 购买控制器: Execute pays the consume and grants what is bought, or changes nothing and
    /// returns false.
    /// </summary>
    public interface IBuyController
    {
        bool Execute();
    }
}
