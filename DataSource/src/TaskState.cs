/// <summary>
/// Idle is 0, so a default TaskState reads as Idle.
/// </summary>
public enum TaskState
{
    /// <summary>
    /// 空闲。
    /// </summary>
    Idle = 0,

    /// <summary>
    /// 执行中。
    /// </summary>
    Run = 1,

    /// <summary>
    /// 成功。
    /// </summary>
    OK = 2,

    /// <summary>
    /// 失败。
    /// </summary>
    Fail = 3
}
