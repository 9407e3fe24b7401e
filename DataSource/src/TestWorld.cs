using UnityEngine;

/// <summary>
/// 行星。
/// </summary>
public class TestWorld : MonoBehaviour
{
	/// <summary>
	/// Holds references only; no behavior.
	/// </summary>
	public Transform child;
	public float radius = 10;
}
