using UnityEngine;

/// <summary>
/// 摄像机模式类型
/// </summary>
public enum CameraMode
{
    Run = 0,//奔跑模式
    Shot = 1, //射击模式
    CarrierFly = 2, //巨鸟载物
    Slip = 4, //滑翔模式
    Menu = 5, //UI界面模式
    Robot = 6,
    /// <summary>
    /// The dead modes are negative and None is -100. No member takes the value 3.
    /// </summary>
    Dead1 = -1,
    Dead2 = -2,
    None = -100,
}
