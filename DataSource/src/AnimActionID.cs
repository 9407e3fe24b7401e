using UnityEngine;

public enum AnimActionID {
    None = 0,
    Misc1 = 1,
    Misc2 = 2,
    Misc3, //下蹲或者地面受击
    MoveLeft = 10, //向左走
    /// <summary>
    /// The values are implicit: MoveRight is 11, MoveLeftHit 12 and MoveRightHit 13.
    /// </summary>
    MoveRight, //向右走
    MoveLeftHit, //受击准备起飞
    MoveRightHit,//受击准备起飞
    RunMisc1 = 20, //跳跃
    SuperRun = 30, //大招使用
}
