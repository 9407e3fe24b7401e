/*
 * The parent rides the spline or the Cat singleton, while this object moves only along the
 * parent's local y. Each physics step moves and turns the parent, then adds gravity and jump to
 * the local position. ProcCross redirects the move when a raycast toward it hits, and local x and
 * z are then zeroed. OnCollisionStay postpones floating; OnCollisionEnter ends a jump.
 */
using UnityEngine;

public class TestNewMotion7 : MonoBehaviour
{
	public bool debugTestTouch = true;
	public bool debugUseG = true;
	public bool debugUseJump = true;
	public bool debugUseRotation = true;

	public CurvySpline m_spline;
	public CapsuleCollider capsule;
	public int direction = 1;
	public bool useCat = false;
	public float speed = 5f;
	public float tf = 0;

	public float startFloatingTime;
	public float jumpSpeed = 10;
	public bool isJump;

	public float skinWidth = 0.5f;

	Vector3 m_lastOriginPosition;

	public float m_height;

	void Start()
	{

	}

	void Update()
	{
		// isJump stays set until OnCollisionEnter clears it.
		if (!floating && Input.GetKeyDown(KeyCode.UpArrow)) {
			isJump = true;
		}
	}

	void FixedUpdate()
	{
		ParentMove();
		ParentRotation();

		Vector3 localPosition = transform.localPosition;

		localPosition = ProcGravity(localPosition);
		localPosition = ProcJump(localPosition);

		// localPosition is mapped through the parent's matrix, since it is a parent-space position.
		Vector3 targetPos = transform.parent.localToWorldMatrix.MultiplyPoint(localPosition);

		transform.localPosition = transform.parent.worldToLocalMatrix.MultiplyPoint(ProcCross(targetPos));

		Vector3 fixedLocalPos = transform.localPosition;
		// Keeps the object on the parent's up axis, so only the vertical part of a ProcCross slide
		// survives.
		fixedLocalPos.x = 0;
		fixedLocalPos.z = 0;

		transform.localPosition = fixedLocalPos;
	}

	/// <summary>
	/// Prefers the assigned spline, then the Cat singleton's spline, else null.
	/// </summary>
	public CurvySpline spline
	{
		get
		{
			if (null != m_spline) {
				return m_spline;
			}
			else if (null != SingleBehaviour<Cat>.main) {
				return SingleBehaviour<Cat>.main.spline;
			}
			else
			{
				return null;
			}
		}
	}

	public bool floating
	{
		// floatingTime is negative only while OnCollisionStay keeps pushing it ahead, so this is
		// true on all other steps.
		get { return 0 <= floatingTime; }
	}

	//角色已经悬空多长时间了
	public float floatingTime
	{
		get { return Time.time - startFloatingTime; }
	}

	void ParentRotation()
	{
		if (debugUseRotation) {
			if (useCat) {
				transform.parent.rotation = SingleBehaviour<Cat>.main.rotation;
			}
			else
			{
				transform.parent.rotation = Quaternion.LookRotation(spline.GetTangent(tf), upward);
			}
		}
	}

	Vector3 upward
	{
		get { return useCat ? SingleBehaviour<Cat>.main.upward : spline.GetOrientationUpFast(tf).normalized; }
	}

	float height
	{
		get { return m_height; }
	}

	void ParentMove()
	{
		Vector3 pos;
		if (useCat) {
			pos = SingleBehaviour<Cat>.main.position;
		}
		else
		{
			pos = spline.MoveBy(ref tf, ref direction, speed * Time.fixedDeltaTime, CurvyClamping.Loop);
		}

		transform.parent.position = pos;
	}

	Vector3 ProcJump(Vector3 localPosition)
	{
		if (debugUseJump) {
			if (isJump) {
				// A constant rise while isJump holds; e.g. 10 × 0.02 = 0.2 per step.
				localPosition += transform.parent.InverseTransformDirection(upward) * jumpSpeed * Time.fixedDeltaTime;
			}
		}
			
		return localPosition;
	}

	Vector3 ProcGravity(Vector3 localPosition)
	{
		if (debugUseG) {
			if (floating) {
				// Grows with floatingTime; with gravity 9.81 it overtakes a jumpSpeed of 10 after
				// about 1.02 s.
				localPosition += -transform.parent.InverseTransformDirection(upward) * Physics.gravity.magnitude * floatingTime * Time.fixedDeltaTime;
			}
		}

		return localPosition;
	}

	//如果新的位置有碰撞点，我们需要分析旋转方向，测试角度
	Vector3 ProcCross(Vector3 targetPos)
	{
		float skinWidth = this.skinWidth;

		if (!debugTestTouch) {
			return targetPos;
		}

		Vector3 dir = targetPos - transform.position;

		//当dir的方向与Collider的法线相同的时候，就不能用distance了
		RaycastHit hit;
		if (Physics.Raycast(new Ray(transform.position, dir.normalized), out hit, dir.magnitude)) {
			float dot = Vector3.Dot(dir.normalized, hit.normal.normalized);
			// A move within about 25 degrees of the normal, into or away from the surface, is
			// cancelled.
			if (Mathf.Abs(dot) > 0.9f) {
				return transform.position;
			}
			Debug.Log(dot);
			//穿透了,根据当前位置与穿透点的距离和
			Vector3 diff = targetPos - hit.point;

			//追加穿透方向指向的碰撞点之间的差值
			if (diff.magnitude > skinWidth) {
				targetPos += -diff;
				// The double cross gives dir minus its part along the normal, so the target is
				// pulled back to the hit and pushed along the surface by that depth.
				Vector3 cross = -Vector3.Cross(Vector3.Cross(dir, hit.normal), hit.normal).normalized;
				targetPos += cross.normalized * diff.magnitude;
			}
		}

		return targetPos;
	}

	void OnCollisionStay()
	{
		// Set two steps ahead, so floating stays false on the next step and only turns true once
		// contact has been missing for a step.
		startFloatingTime = Time.time + 2 * Time.fixedDeltaTime;
	}
	
	void OnCollisionEnter()
	{
		isJump = false;
	}

	void OnDrawGizmos()
	{
		Gizmos.color = Color.red;
		Gizmos.DrawWireSphere(transform.parent.position, 0.5f);		
	}
}
