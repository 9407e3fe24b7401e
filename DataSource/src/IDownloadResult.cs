using System;

/// <summary>
/// 下载类访问的异步对象接口。
/// </summary>
public interface IDownloadResult : IAsyncResult
{
    /// <summary>
    /// 获取当前的下载进度。
    /// </summary>
    float progress { get; }

    /// <summary>
    /// 获取总的资源大小，以Byte为单位。
    /// </summary>
    int totalSize { get; }

    /// <summary>
    /// 获取已完成大小，以Byte为单位。
    /// </summary>
    int completedSize { get; }

    /// <summary>
    /// 获取访问结果信息。
    /// </summary>
    string message { get; }

    /// <summary>
    /// 同步访问是否成功。
    /// </summary>
    bool success { get; }
}
