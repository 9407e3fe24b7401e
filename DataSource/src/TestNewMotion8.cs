/*
 * Cat is a serializable spline follower. Its Update advances tf by speed × Time.deltaTime,
 * looping, and stores the point; upward, forward and rotation are read from the spline at tf. This
 * component applies the cat's rotation in Update and its position in FixedUpdate.
 */
using UnityEngine;

public class TestNewMotion8 : MonoBehaviour
{
	public GameObject target;
	public Motion motion = new Motion();

	public Cat cat = new Cat();

	[System.Serializable]
	public class Cat
	{
		public CurvySpline spline;
		public float tf;
		public bool enabled = true;
		public float speed = 1;
		public Vector3 position;

		public Vector3 upward
		{
			get { return spline.GetOrientationUpFast(tf); }
		}

		public Vector3 forward
		{
			get { return spline.GetTangent(tf); }
		}

		public Quaternion rotation
		{
			get { return Quaternion.LookRotation(forward, upward); }
		}

		public void Update()
		{
			if (!enabled) {
				return;
			}

			// Reset on each call, so any direction MoveBy writes back is dropped.
			int direction = 1;
			// Time.deltaTime equals fixedDeltaTime when called from FixedUpdate.
			position = spline.MoveBy(ref tf, ref direction, speed * Time.deltaTime, CurvyClamping.Loop);
		}

		public void DrawGizmos()
		{
			Gizmos.color = Color.yellow;
			Gizmos.DrawWireSphere(position, 0.5f);
		}
	}

	[System.Serializable]
	public class Motion
	{
		public Rigidbody rigidbody;

		public void FixedUpdate()
		{
		}

		public void MoveAdd(Vector3 step)
		{
			rigidbody.MovePosition(rigidbody.transform.position + step);
		}
	}

	void FixedUpdate()
	{
		motion.FixedUpdate();

		target.transform.position = cat.position;
	}

	void Update()
	{
		cat.Update();
		target.transform.rotation = cat.rotation;
	}

	void Move(Vector3 step)
	{
		
	}

	void OnDrawGizmos()
	{
		cat.DrawGizmos();
	}
}
