using UnityEngine;

/// <summary>
/// 一个room中有4个入口
/// </summary>
public enum RoomDir
{
    /// <summary>
    /// Explicit values 0 to 3 cover the room's four entrances.
    /// </summary>
    Front = 0,	//UP
    Back = 1,	//down
    Left = 2,
    Right = 3,
}
