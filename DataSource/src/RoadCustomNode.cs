using UnityEngine;

/// <summary>
/// 道路节点自定义.
/// </summary>
/// <remarks>
/// 用于创建可以自动生成路节的RoadNode.
/// </remarks>
public class RoadCustomNode : MonoBehaviour
{
}
