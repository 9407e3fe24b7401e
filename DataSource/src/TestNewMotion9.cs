/*
 * Experimental capsule mover. Each physics step it plans a fixed move along moveDirection, sweeps
 * its capsule over that move, and translates only when nothing is hit. On a hit it stays put and
 * records one Node per hit for gizmos. A Node derives the direction from the capsule's nearest
 * bounds point to the hit, its part along the hit surface, and a drawing length.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 新移动模块测试。
/// </summary>
/// <remarks>
/// 这只是个测试。
/// </remarks>
public class TestNewMotion9 : MonoBehaviour
{
	public LayerMask raycastMask;
	public Transform planet;
	public CapsuleCollider capsule;
	Vector3 targetPoint;
	/// <summary>
	/// 重力加速度。
	/// </summary>
	public float gForce = 9.8f;

	public Vector3 moveDirection = Vector3.down;

	public struct Node
	{
		public Vector3 targetPoint;
		public Vector3 hitPoint;
		public Vector3 closestPoint;
		public Vector3 normal;
		public Vector3 alphaDirection
		{
			get
			{
				// The double cross keeps only the part of hitDirection that lies in the surface
				// plane: hitDirection (0.71,-0.71,0) against normal up gives (0.71,0,0), which is
				// not renormalized.
				Vector3 d1 = Vector3.Cross( hitDirection, normal );
				return -Vector3.Cross( d1, normal );
			}
		}
		public float alphaLength
		{
			get
			{
				// Maps the dot product to angle = π/2·(1 − dot), then returns
				// Acos(angle/2)·hitLength; for example, dot 0.5 gives angle 0.785 and about
				// 1.17·hitLength. Every read logs, including each gizmo draw.
				float dot = Vector3.Dot( alphaDirection, hitDirection );
				float angle = Mathf.PI / 2 * ( 1 - dot );
				float d3 = Mathf.Acos( angle/2 ) * hitLength;
				Debug.Log( "dot=" + dot + 
				          ", angle=" + angle + 
				          ", hitLength=" + hitLength + 
				          ", result=" + d3 );
				return d3;
			}
		}
		public float hitLength
		{
			get
			{
				return ( hitPoint - closestPoint ).magnitude;
			}
		}
		public Vector3 hitDirection
		{
			get
			{
				return ( hitPoint - closestPoint ).normalized;
			}
		}
		public void DrawGizmos()
		{
			Gizmos.color = Color.green;
			Gizmos.DrawWireSphere( hitPoint, 0.05f );
			Gizmos.color = Color.cyan;
			Gizmos.DrawWireSphere( closestPoint, 0.05f );
			Gizmos.color = Color.red;
			Gizmos.DrawLine( hitPoint, closestPoint );
			Gizmos.color = Color.magenta;
			Gizmos.DrawLine( hitPoint, hitPoint + hitDirection * 1 );
			Gizmos.color = Color.black;
			Gizmos.DrawLine( hitPoint, hitPoint + alphaDirection * alphaLength );
			Gizmos.color = Color.blue;
			Gizmos.DrawLine( hitPoint, targetPoint );
			Gizmos.color = Color.yellow;
			Gizmos.DrawLine( hitPoint, hitPoint + normal );
		}
	}
	public List<Node> nodes = new List<Node>();
	/// <summary>
	/// 渐渐向星球中心靠拢。
	/// </summary>
	void FixedUpdate()
	{
		// A fixed displacement rather than an accumulating velocity: with a 0.02 s step the
		// defaults move 9.8 × 0.02 = 0.196 units per step.
		Vector3 outworkForce = moveDirection * gForce;
		Vector3 moveStep = outworkForce * Time.fixedDeltaTime;
		//先检测前进方向是否有障碍物,有则进行特殊处理。
		if( Raycast( transform.TransformDirection( moveStep ) ) == false )
		{
			// Translate works in local space, matching the TransformDirection applied to the same
			// step for the cast.
			transform.Translate( moveStep );
		}
	}
	
	/// <summary>
	/// 是否有撞击。
	/// </summary>
	/// <param name="step">Step.</param>
	bool Raycast( Vector3 step )
	{
		Vector3 direction = step.normalized;
		float distance = step.magnitude;
		RaycastHit[] hitList = Physics.CapsuleCastAll( point1, point2, capsule.radius, direction, distance, raycastMask );
		if( hitList.Length == 0 )
		{
			nodes.Clear();
			return false;
		}
		targetPoint = transform.position + step;
		nodes.Clear();
		for( int i = 0; i < hitList.Length; i ++ )
		{
			Node node;
			node.targetPoint = targetPoint;
			node.normal = hitList[i].normal;
			node.hitPoint = hitList[i].point;
			node.closestPoint = capsule.ClosestPointOnBounds( hitList[i].point );
			nodes.Add( node );
		}
		return true;
	}
	
	Vector3 point1
	{
		get
		{
			return transform.localToWorldMatrix.MultiplyPoint( capsule.center + Vector3.up * GetCapsulePointOffset() );
		}
	}
	
	Vector3 point2
	{
		get
		{
			return transform.localToWorldMatrix.MultiplyPoint( capsule.center - Vector3.up * GetCapsulePointOffset() );
		}
	}
	
	/// <summary>
	/// Distance from the capsule centre to each end-sphere centre along local up, clamped at 0 when
	/// height is under the diameter; height 2 and radius 0.5 give 0.5.
	/// </summary>
	float GetCapsulePointOffset()
	{
		return Mathf.Max( 0, capsule.height / 2 - capsule.radius );
	}
	void OnDrawGizmos()
	{
		Gizmos.color = Color.blue;
		Gizmos.DrawLine( transform.position, targetPoint );
		for( int i = 0; i < nodes.Count; i ++ )
		{
			nodes[i].DrawGizmos();
		}
	}
}
