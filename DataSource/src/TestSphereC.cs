/*
 * Edit-mode toy for steering a direction on a sphere. Ticking left or right turns dir by one
 * degree about axis and clears the toggle. Gizmos draw axis, -axis and dir scaled by radius.
 */
using UnityEngine;

/// <summary>
/// 测试星球旋转.
/// </summary>
[ExecuteInEditMode]
public class TestSphereC : MonoBehaviour
{
	public bool left;
	public bool right;
	public bool newAxis;
	public float radius = 100;
	public Vector3 axis = Vector3.up;
	public Vector3 dir = Vector3.forward;

	void Reset()
	{
		radius = 100;
		axis = Vector3.up;
		dir = Vector3.forward;
	}

	void Update()
	{
		if( newAxis )
		{
			newAxis = false;
			// The product is not normalized: up × forward gives (1,0,0), but non-perpendicular
			// inputs shorten the axis and parallel ones reduce it to zero.
			axis = Vector3.Cross( axis, dir );
		}
		if( left )
		{
			left = false;
			dir = ( Quaternion.AngleAxis( -1, axis ) * dir ).normalized;
		}
		if( right )
		{
			right = false;
			dir = ( Quaternion.AngleAxis( 1, axis ) * dir ).normalized;
		}
	}

	void OnDrawGizmos()
	{
		Gizmos.matrix = transform.localToWorldMatrix;
		Gizmos.DrawWireSphere( Vector3.zero, radius );
		Gizmos.color = Color.yellow;
		Gizmos.DrawLine( Vector3.zero, axis * radius );
		Gizmos.color = Color.cyan;
		Gizmos.DrawLine( Vector3.zero, -axis * radius );
		Gizmos.color = Color.red;
		Gizmos.DrawLine( Vector3.zero, dir * radius );
	}
}
