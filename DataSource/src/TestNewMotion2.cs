/*
 * Rigidbody test that pushes the body along -z with force 1 every physics step. OnCollisionStay
 * sets touch to 2 and each step counts it down, so gravity force resumes on the third step after
 * contact ends.
 */
using UnityEngine;

public class TestNewMotion2 : MonoBehaviour
{
	public int touch;

	void Start()
	{
		rigidbody.sleepVelocity = 1;
	}

	void OnCollisionEnter(Collision collision)
	{
		Debug.Log("OnCollisionEnter:" + collision.collider.name);
	}
	
	void OnCollisionExit(Collision collision)
	{
		Debug.Log("OnCollisionExit:" + collision.collider.name);
	}

	void OnCollisionStay(Collision collision)
	{
		touch = 2;
		Debug.Log("OnCollisionStay:" + collision.collider.name);
	}

	void FixedUpdate()
	{
		if (0 >= touch) {
			rigidbody.AddForce(Physics.gravity);
		}
		else
		{
			--touch;
		}
		rigidbody.AddForce(new Vector3(0, 0, -1));
	}
}
