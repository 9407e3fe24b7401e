namespace DataSource.Items
{
    /// <summary>
    /// 可计数: Item's "ICounter implementation" block (count, isSingle). Nothing calls them
    /// through this interface.
    /// </summary>
    public interface ICounter
    {
    }
}
