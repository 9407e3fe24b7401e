/*
 * Stores the camera's projection matrix on Reset and Start, then reapplies the stored matrix every
 * frame.
 */
using UnityEngine;

public class TestFixProjection : MonoBehaviour
{
	public Matrix4x4 projectionMatrix;

	void Reset()
	{
		projectionMatrix = camera.projectionMatrix;
	}

	void Start()
	{
		Reset();
	}

	void Update()
	{
		camera.projectionMatrix = projectionMatrix;
	}
}
