using UnityEngine;

/// <summary>
/// 资源的类型定义。
/// </summary>
public enum AssetType
{
    /// <summary>
    /// 未知。
    /// </summary>
    Unknown = 0,

    /// <summary>
    /// 角色。
    /// </summary>
    Role = 1,

    /// <summary>
    /// 贴图。
    /// </summary>
    Texture = 2,

    /// <summary>
    /// 声音。
    /// </summary>
    Audio = 3,

    /// <summary>
    /// 单幅街景。
    /// </summary>
    Street = 4,

    /// <summary>
    /// UI的视图。
    /// </summary>
    UIView = 5,

    /// <summary>
    /// 关卡。
    /// </summary>
    Level = 6,

    /// <summary>
    /// 预设文件。
    /// </summary>
    Prefab = 7,
    /// <summary>
    /// Script is 8. Every member has an explicit value, so reordering them keeps their numbers.
    /// </summary>
    Script = 8,
}
