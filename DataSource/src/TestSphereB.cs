/*
 * Edit-mode gizmo that draws a sphere of radius and a line to rotate * (up · radius) in local
 * space; Update only resets the forward toggle.
 */
using UnityEngine;

[ExecuteInEditMode]
public class TestSphereB : MonoBehaviour
{
	public Transform[] objects;
	public bool forward = false;

	public float radius = 10;
	public Quaternion rotate = Quaternion.identity;
	void Update()
	{
		if( forward )
		{
			forward = !forward;
		}
	}
	Vector3 position
	{
		get
		{
			return rotate * ( Vector3.up.normalized * radius );
		}
	}
	
	
	
	public void OnDrawGizmos()
	{
		Gizmos.matrix = transform.localToWorldMatrix;
		Gizmos.DrawWireSphere( Vector3.zero, radius );
		Gizmos.DrawLine( Vector3.zero, position );
	}
}
