using System.Collections;

using UnityEngine;

/// <summary>
/// 资源加载器接口类.
/// </summary>
public interface IAssetLoader
{
    /// <summary>
    /// 当前载入的对象.
    /// </summary>
    GameObject instance { get; }

    /// <summary>
    /// 载入模型到指定层级下.
    /// </summary>
    IEnumerator CreateTo(Transform parent);
}
