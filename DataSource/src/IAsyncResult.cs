using System;

/// <summary>
/// This is separate from System.IAsyncResult. Write System.IAsyncResult to reach the framework
/// interface.
/// </summary>
public interface IAsyncResult
{
    /// <summary>
    /// 访问是否已结束。
    /// </summary>
    bool isDone { get; }

    /// <summary>
    /// 访问过程的错误信息。
    /// </summary>
    string error { get; }

    /// <summary>
    /// 访问是否成功完成。
    /// </summary>
    bool success { get; }
}
