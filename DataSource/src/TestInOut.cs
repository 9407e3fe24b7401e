/*
 * Holds renderers and an alpha value; its Update does nothing with them.
 */
using UnityEngine;

public class TestInOut : MonoBehaviour
{
	public Renderer[] renderers;

	public float alpha = 1;

	void Update()
	{
	}
}
