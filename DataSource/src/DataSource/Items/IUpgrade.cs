namespace DataSource.Items
{
    /// <summary>
    /// 可升级: Item's "IUpgrade implementation" block (canUpgrade, upgradeConsume, level,
    /// Upgrade, nextLevelItem). Nothing calls them through this interface.
    /// </summary>
    public interface IUpgrade
    {
    }
}
