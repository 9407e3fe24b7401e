/*
 * Moves a capsule by hand each physics step. With its own collider switched off, it checks for any
 * overlap. If there is none, Move sphere-casts along one step of gravity and either shifts onto
 * the hit or takes the whole step. The collision callbacks only log.
 */
using UnityEngine;

public class TestNewMotion : MonoBehaviour
{
	public bool isHit;

	public CapsuleCollider capsule;
	Vector3 upward
	{
		get { return transform.localToWorldMatrix.MultiplyVector(Vector3.up).normalized; }
	}

	bool Move(Vector3 step)
	{
		Vector3 up = capsule.bounds.center + upward * capsule.height / 2;
		Vector3 bottom = capsule.bounds.center - upward * capsule.height / 2;

		RaycastHit hit;
		// Moves the bottom point up by one radius, so the cast sphere starts inside the lower end.
		Vector3 startPoint = bottom - (bottom - up).normalized * capsule.radius;

		if (Physics.SphereCast(new Ray(startPoint, step.normalized), capsule.radius, out hit, step.magnitude)) {
			// Shifts by the gap between the hit and the nearest point of the capsule's
			// axis-aligned bounds.
			Vector3 diff = hit.point - capsule.ClosestPointOnBounds(hit.point);
			transform.position += diff;

			Debug.Log("hit:" + hit.collider.name);

			isHit = true;
			return true;
		}
		else
		{
			isHit = false;
			transform.position += step;
			return false;
		}
	}

	void OnDrawGizmos()
	{
		Vector3 up = capsule.bounds.center + upward * capsule.height / 2;
		Vector3 bottom = capsule.bounds.center - upward * capsule.height / 2;

		Gizmos.DrawWireSphere(up, 0.1f);
		Gizmos.DrawWireSphere(bottom, 0.1f);
	}

	Vector3 Step(Vector3 offset)
	{
		// Gravity is used as a speed here, so the fall is a constant 0.1962 per 0.02 step with
		// gravity 9.81.
		return offset * Time.fixedDeltaTime;
	}

	void FixedUpdate()
	{
		Vector3 up = capsule.bounds.center + upward * capsule.height / 2;
		Vector3 bottom = capsule.bounds.center - upward * capsule.height / 2;

		// Falls only while the capsule overlaps nothing. The capsule's own collider is switched off
		// for the check, so it is not counted as an overlap.
		capsule.enabled = false;
		isHit = Physics.CheckCapsule(up, bottom, capsule.radius);
		capsule.enabled = true;

		if (!isHit) {
			Move(Step(Physics.gravity));
		}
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
		Debug.Log("OnCollisionStay:" + collision.collider.name);
	}
}
