using UnityEngine;

/// <summary>
/// 玩家的状态定义。
/// </summary>
public enum RoleState
{
    /// <summary>
    /// 奔跑。
    /// </summary>
    Run = 0,

    /// <summary>
    /// 漫天飞翔。
    /// </summary>
    Fly = 1,

    /// <summary>
    /// 打滑。
    /// </summary>
    Wallow = 2,

    /// <summary>
    /// 滑翔。
    /// </summary>
    Slip = 3,

    /// <summary>
    /// 失败的感觉。
    /// </summary>
    Fail = 4,

    /// <summary>
    /// No member takes 5, so Jump follows Fail's 4 at 6.
    /// </summary>
    Jump = 6,

    Rush = 7,

    StartFly = 8,

    Robot = 9,

    Stand = 10,
    RisingFly = 11,

    /// <summary>
    /// The states span 0 to 12, and None sits outside them at -1.
    /// </summary>
    FreeMove = 12,



    /// <summary>
    /// 未定义。
    /// </summary>
    None = -1
}
