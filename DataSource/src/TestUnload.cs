/*
 * Exposes a child Transform field and defines an empty OnDestroy.
 */
using UnityEngine;

public class TestUnload : MonoBehaviour
{
	public Transform child;
	void OnDestroy()
	{
	}
}
