/*
 * Experimental path mover with simulated gravity and jumping. Each physics step advances a mark on
 * the spline, or takes it from the Cat singleton, and snaps X and Z to it. It then adds gravity
 * and jump along the path's up, redirects steps that would pass through a raycast hit, and aligns
 * rotation. Finally it zeroes rigidbody velocities so only this script moves the body.
 */
using UnityEngine;

/// <summary>
/// 新移动模块试验.
/// </summary>
/// <remarks>
/// 自动右移.
/// 跳跃.
/// 自动重力模拟。
/// 在直面移动后发现墙体则下滑然后向前。
/// 试验自由飞行后，或墙体或地面中现对锚定。
/// </remarks>
public class TestnewMotion6 : MonoBehaviour
{
	public CurvySpline m_spline;
	public float tf;
	public int direction = 1;
	public float speed = 5;
	public float jumpSpeed = 10;
	public CapsuleCollider capsule;
	public Vector3 markPosition;
	public float skinWidth = 0.5f;
	/// <summary>
	/// OnCollisionStay sets this one step ahead, so floatingTime stays negative during contact and
	/// floating turns true one step after contact ends; the default 0 starts the body floating.
	/// </summary>
	public float startFloatingTime = 0;
	public float floatingTime{ get{ return Time.time - startFloatingTime; } }
	public bool floating{ get{ return 0 <= floatingTime; } }
	public bool isJump = false;
	public bool useCat = false;
	public bool debugUseG = true;
	public bool debugUseJump = true;
	public bool debugUseRotation = true;
	Vector3 m_lastOriginPosition;
	public float m_height;
	
	public CurvySpline spline
	{
		get
		{
			if( null != m_spline )
			{
				return m_spline;
			}
			if( null != SingleBehaviour<Cat>.main )
			{
				return SingleBehaviour<Cat>.main.spline;
			}
			return null;
		}
	}
	
	void Start()
	{
		if( useCat )
		{
			transform.position = SingleBehaviour<Cat>.main.position;
		}
		else
		{
			transform.position = spline.Interpolate( tf );
		}
	}


	void Update()
	{
		if( floating == false )
		{
			if( Input.GetKeyDown( KeyCode.UpArrow ) )
			{
				isJump = true;
			}
		}
	}

	void FixedUpdate()
	{
		markPosition = CalcMarkPosition();
		ProcMove();
		ProcDirection();
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
	}

	void ProcMove()
	{
		Vector3 pos = CalcPathMove();
		pos = ProcGravity( pos );
		pos = ProcJump( pos );
		pos = ProcCross( pos );
		transform.position = pos;
	}

	void ProcDirection()
	{
		if( debugUseRotation )
		{
			if( useCat )
			{
				transform.rotation = SingleBehaviour<Cat>.main.rotation;
			}
			else
			{
				transform.rotation = Quaternion.LookRotation( spline.GetTangent( tf ), upward );
			}
		}
	}
	Vector3 upward
	{
		get
		{
			if( useCat )
			{
				return SingleBehaviour<Cat>.main.upward;
			}
			return spline.GetOrientationUpFast( tf ).normalized;
		}
	}
	float height
	{
		get
		{
			return m_height;
		}
	}
	Vector3 CalcMarkPosition()
	{
		Vector3 pos;
		if( useCat )
		{
			pos = SingleBehaviour<Cat>.main.position;
		}
		else
		{
			pos = spline.MoveBy( ref tf, ref direction, speed * Time.fixedDeltaTime, CurvyClamping.Loop );
		}
		return pos;
	}

	Vector3 CalcPathMove()
	{
		Vector3 pos = transform.position;
		// Only X and Z follow the mark; Y is kept so that gravity and jump, applied next, decide
		// height.
		pos.x = markPosition.x;
		pos.z = markPosition.z;
		return pos;
	}

	Vector3 ProcJump( Vector3 pos )
	{
		if( debugUseJump && isJump )
		{
			// By default this is a constant 10 × 0.02 = 0.2 units per step, until a new collision
			// clears isJump.
			pos += upward * jumpSpeed * Time.fixedDeltaTime;
		}
		return pos;
	}

	Vector3 ProcGravity( Vector3 pos )
	{
		if( debugUseG && floating )
		{
			// Fall speed grows with floating time: at 0.5 s, gravity 9.81 and a 0.02 step, the
			// drop is about 0.098 per step.
			pos += -upward * Physics.gravity.magnitude * floatingTime * Time.fixedDeltaTime;
		}
		return pos;
	}

	Vector3 ProcCross( Vector3 pos )
	{
		Vector3 stepVec = pos - transform.position;
		RaycastHit hitInfo;
		if( Physics.Raycast( new Ray( transform.position, stepVec.normalized ), out hitInfo, stepVec.magnitude ) )
		{
			Vector3 correctVec = pos - hitInfo.point;
			if( correctVec.magnitude > skinWidth )
			{
				pos += -correctVec;
				// The double cross gives the step's part along the surface. An overshoot beyond
				// skinWidth is pulled back to the hit point and slid along it; a step (1,-1,0) on
				// a floor yields (1,0,0).
				Vector3 d1 = Vector3.Cross( stepVec, hitInfo.normal );
				Vector3 d2 = -Vector3.Cross( d1, hitInfo.normal );
				pos += d2.normalized * correctVec.magnitude;
			}
		}
		return pos;
	}

	void OnCollisionStay( )
	{
		startFloatingTime = Time.time + Time.fixedDeltaTime;
	}

	void OnCollisionEnter()
	{
		isJump = false;
	}
	void OnDrawGizmos()
	{
		Gizmos.color = Color.red;
		Gizmos.DrawWireSphere( markPosition, 0.5f );
	}
}
