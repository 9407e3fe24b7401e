/*
 * Keeps a role at terrain height above a spline follower. Each physics step places the transform
 * on the follower, then TestTerrain sphere-casts down from above the role to set baseY, the signed
 * distance to the highest hit. roleY follows baseY unless it is more than 0.1 above it. In that
 * case it falls faster the longer it has been since the last grounded step, snapping back to baseY
 * on landing.
 */
using System.Collections.Generic;
using UnityEngine;

public class TestNewMotion10 : MonoBehaviourEx
{
	public float baseY;
	public float roleY;//上次角色移动后的高度

	public Vector3 basePosition;//按照当前地形和角色的y轴距离得到的y值
	public Vector3 rolePosition;//角色当前所在的y值

	public bool isFloating = false;//是否处于悬浮效果
	public float lastFloatingTime;//上次悬浮的状态
	/// <summary>
	/// E.g. 0.5 s after the last grounded step with gravity 9.81 this is 4.905, dropping roleY
	/// 0.098 per 0.02 step.
	/// </summary>
	float gSpeed
	{
		get { return Physics.gravity.magnitude * (Time.time - lastFloatingTime); }
	}

	public int layerMask
	{
		get { return 1 << LayerMask.NameToLayer("Default"); }
	}

	public TestNewMotion8.Cat cat = new TestNewMotion8.Cat();

	public float raycastStartHeight = 1f;
	public float raycastDistance = 2f;
	public float roleRadius = 0.5f;

	/// <summary>
	/// 测试当前的点是否需要进行悬浮
	/// </summary>
	bool TestFloatingStateNow()
	{
		return roleY > baseY + 0.1f;
	}

	void FixedUpdate()
	{
		cat.Update();
		transform.position = cat.position;
		transform.rotation = cat.rotation;

		TestTerrain(layerMask);

		basePosition = cat.position + cat.upward * baseY;

		isFloating = TestFloatingStateNow();
		if (isFloating) {
			//悬浮状态
			roleY -= gSpeed * Time.fixedDeltaTime;

			if (!TestFloatingStateNow()) {
				roleY = baseY;
			}
		}
		else
		{
			//正常情况角色进行y轴跟随
			roleY = baseY;

			//记录角色非悬浮的最终时间
			lastFloatingTime = Time.time;
		}
		rolePosition = cat.position + cat.upward * roleY;
	}

	Vector3 startRaycastPoint
	{
		// With defaults and roleY 0, the cast runs from 1 above the follower to 1 below.
		get { return cat.position + cat.upward * (roleY + raycastStartHeight); }
	}

	Vector3 endRaycastPoint
	{
		get { return startRaycastPoint + -cat.upward * raycastDistance; }
	}

	void TestTerrain(int layerMask)
	{
		var hits = new List<RaycastHit>(Physics.SphereCastAll(startRaycastPoint, roleRadius, -cat.upward, raycastDistance, layerMask));
		Matrix4x4 mat = transform.worldToLocalMatrix;
		// Sorts by height in this transform's local space, highest first, so hits[0] is the
		// topmost surface.
		hits.Sort((RaycastHit pointA, RaycastHit pointB) => {
			Vector3 a = mat.MultiplyPoint(pointA.point);
			Vector3 b = mat.MultiplyPoint(pointB.point);
			return a.y > b.y ? -1 : 1;
		});

		if (hits.Count > 0) {
			RaycastHit hit = hits[0];
			// Full distance to the hit, negative when it lies below the follower point.
			Vector3 dir = hit.point - cat.position;
			//投向角色上面
			float dot = Vector3.Dot(dir.normalized, cat.upward);
			if (0 > dot) {
				baseY = -dir.magnitude;
			}
			else
			{
				baseY = dir.magnitude;
			}
		}
		else
		{
			baseY = 0f;
		}
	}

	void OnDrawGizmos()
	{
		Gizmos.color = Color.white;
		Gizmos.DrawWireSphere(transform.position, 0.125f);

		Gizmos.color = Color.green;
		Gizmos.DrawWireSphere(rolePosition + cat.upward * roleRadius, roleRadius);

		Gizmos.color = Color.cyan;
		Gizmos.DrawWireSphere(basePosition, 0.125f);

		Gizmos.color = Color.cyan;
		Gizmos.DrawWireSphere(startRaycastPoint, 0.125f);
	}
}
