/*
 * Edit-mode gizmo that places start and end points on a sphere of radius using spherical angles.
 * It draws the sphere, a 0.5 centre marker, and a coloured marker and radius line for each point,
 * all in local space.
 */
using UnityEngine;

[ExecuteInEditMode]
public class TestSphere : MonoBehaviour 
{
	public float radius = 0;
	[System.Serializable]
	public class Node
	{
		public Color color;
		public float theta = 0;
		public float fri = 0;
		public Vector3 GetPosition( float radius )
		{
			Vector3 result;
			// theta is measured from +Z and fri around Z, in radians; theta π/2, fri 0 and radius
			// 2 give (2,0,0).
			result.x = radius * Mathf.Sin( theta ) * Mathf.Cos( fri );
			result.y = radius * Mathf.Sin( theta ) * Mathf.Sin( fri );
			result.z = radius * Mathf.Cos( theta );
			return result;
		}
	}

	public Node start = new Node();
	public Node end = new Node();
	public Quaternion rotate
	{
		get
		{
			return Quaternion.LookRotation( start.GetPosition( radius ) );
		}
	}


	void OnDrawGizmos()
	{
		Gizmos.matrix = transform.localToWorldMatrix;
		Gizmos.DrawWireSphere( Vector3.zero , 0.5f );
		Gizmos.DrawWireSphere( Vector3.zero, radius );
		
		Gizmos.color = start.color;
		Gizmos.DrawWireSphere( start.GetPosition( radius ), 0.5f );
		Gizmos.DrawLine( Vector3.zero, start.GetPosition( radius ) );

		Gizmos.color = end.color;
		Gizmos.DrawWireSphere( end.GetPosition( radius ), 0.5f );
		Gizmos.DrawLine( Vector3.zero, end.GetPosition( radius ) );
	}
}
