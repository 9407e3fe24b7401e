using UnityEngine;

public enum GameState
{
    /// <summary>
    /// No state: the game never enters it (QuestManager tests for it).
    /// </summary>
    None = -1,
    Menu = 0,       //主界面

    Go = 1,         //准备=>奔跑
    /// <summary>
    /// No member takes 2 or 3. Run jumps from Go's 1 to 4.
    /// </summary>
    Run = 4,        //奔跑中
    Pause = 5,      //暂停
    Failed = 6,     //死亡
    Finish = 7,     //完成
}
