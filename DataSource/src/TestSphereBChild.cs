using UnityEngine;

/// <summary>
/// 测试星球带碰撞。
/// </summary>
/// <remarks>
/// 星球子物体上带Collider组件。
/// </remarks>
public class TestSphereBChild : MonoBehaviour
{
}
