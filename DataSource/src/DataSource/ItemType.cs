namespace DataSource
{
    /// <summary>
    /// Item kind, read by name from item.xml "type" and saved by name in user.dat. The number goes
    /// over the wire as C2GSSaveItemData.type / GS2CSyncItemData.type, so keep the order.
    /// </summary>
    public enum ItemType
    {
        Counter = 0,                //stacked by count: money, chips
        SceneItem = 1,              //upgradable power-up, one per pid, has a level
        Treasure = 2,               //unlocked with chips, equipped on a role
        /// <summary>
        /// Kept in the bag as a counter (ItemMngr.QueryItem, ItemMngr.Serialize).
        /// </summary>
        Other = 3,
    }
}
