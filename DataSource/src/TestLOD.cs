/*
 * When the static enable flag differs from m_lod's active state, Update toggles m_lod and sets
 * other to the opposite state.
 */
using UnityEngine;

public class TestLOD : MonoBehaviour
{
	public GameObject other;
	public GameObject m_lod;
	public static bool enable = true;
	bool enableLOD
	{
		get { return m_lod.activeSelf; }
		set
		{
			if (enableLOD != value) {
				m_lod.SetActive(value);
			}
		}
	}

	void Update()
	{
		if (enableLOD != enable) {
			enableLOD = !enableLOD;
			other.SetActive(!enableLOD);
		}
	}
}
