/*
 * Moves a CharacterController after a spline follower each physics step. CCMotion advances the
 * follower, copies its rotation and keeps the controller's signed offset from the last follower
 * point. It lowers that offset by one gravity step and calls Move toward that height above the new
 * point.
 */
using UnityEngine;
using System;

[Serializable]
public class CCMotion
{
	public TestNewMotion8.Cat cat = new TestNewMotion8.Cat();
	Transform target;
	public CharacterController cc;
	public Vector3 m_lastCatPosition;
	public Vector3 speed = new Vector3(1, 1, 1);
	public float m_height;
	public Vector3 targetPosition;
	
	public bool m_isLand;

	public void Start()
	{
		this.target = cc.transform;

		this.m_lastCatPosition = target.position;
	}

	public void FixedUpdate()
	{
		cat.Update();

		target.rotation = cat.rotation;

		Vector3 lastPosition = target.position;
		Vector3 delta = lastPosition - m_lastCatPosition;

		// Signed by the up direction; e.g. 0.3 above, with gravity 9.81 and a 0.02 step, aims
		// 0.1038 above.
		float dot = Vector3.Dot(cat.upward, delta);
		if (0 > dot) {
			m_height = -delta.magnitude;
		}
		else
		{
			m_height = delta.magnitude;
		}

		float g = -(Physics.gravity.magnitude * Time.fixedDeltaTime);

		targetPosition = cat.position;

		float yStep = m_height + g;

		targetPosition += cat.upward * yStep;

		Vector3 step = targetPosition - target.position;

		CollisionFlags flags = cc.Move(step);
		if (CollisionFlags.Below == flags) {
			m_isLand = true;
		}
		else
		{
			m_isLand = false;
		}

		this.m_lastCatPosition = cat.position;
	}

	public void DrawGizmos()
	{
		cat.DrawGizmos();
	}
}

public class TestCharacterController : MonoBehaviour
{
	public CCMotion motion = new CCMotion();

	void Start()
	{
		motion.Start();
	}

	void FixedUpdate()
	{
		motion.FixedUpdate();
	}

	void OnDrawGizmos()
	{
		motion.DrawGizmos();
	}
}
