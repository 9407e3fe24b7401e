/*
 * Each physics step raycasts 1 × fixedDeltaTime along -z from the transform without moving it.
 */
using UnityEngine;

public class TestNewMotion4 : MonoBehaviour
{
	bool Move(Vector3 step)
	{
		RaycastHit hit;
		bool b = Physics.Raycast(new Ray(transform.position, step.normalized), out hit, step.magnitude);

		if (b) {
		}

		return b;
	}

	void FixedUpdate()
	{
		Move(new Vector3(0, 0, -1) * Time.fixedDeltaTime);
	}
}
