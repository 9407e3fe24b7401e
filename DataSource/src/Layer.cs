/// <summary>
/// 场景预设层级。
/// </summary>
public enum Layer
{
    Default = 0,
    Player = 8,
    Wall = 9,
    Trigger = 10,
    UI = 11,
    /// <summary>
    /// Obstacles the character cannot pass sideways. The code gives no number; 12 is a free layer.
    /// </summary>
    Obstacle = 12,
    UITop = 22,
    UIMain = 23,
    UIBottom = 24,

    //玩家在街景刷新上递进无敌状态的层
    InvisiblePlayer =15,//无敌状态时将层级设置为15，为了不到摄像机渲染的裁剪上
    RoadSurface = 18,//提高玩家层级为了在玩家奄奄一息时优先render
    /// <summary>
    /// Unity layers span 0 to 31, so -1 marks no layer and cannot be assigned to an object.
    /// </summary>
    Unknown = -1,
    
    
}
