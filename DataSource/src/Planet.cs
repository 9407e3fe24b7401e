/*
 * On Start, curves each listed mesh around this object's position, and moves each listed object
 * onto a sphere centered here whose radius is the distance to target.
 */
using UnityEngine;

public class Planet : MonoBehaviour
{
	public MeshFilter target;
	public MeshFilter[] meshs;
	public Transform[] objects;
	public float radius = 50;

	void UpdatePlane( MeshFilter mesh )
	{
		// startPoint is the planet center in the mesh's local space; with the center at (0,-50,0),
		// vertex (10,0,0) goes to about (9.81,-0.97,0), so vertices farther out bend further down.
		Vector3 startPoint = mesh.transform.worldToLocalMatrix.MultiplyPoint( transform.position );
		Debug.Log( startPoint );

		// MeshFilter.mesh gives this filter its own mesh copy, and the vertices array is a copy
		// that has to be assigned back.
		Vector3[] vs = mesh.mesh.vertices;

		for( int i=0; i<vs.Length; i++ )
		{
			Vector3 dir = vs[i] - startPoint;
			vs[i] = dir.normalized * startPoint.magnitude;
			vs[i].y += startPoint.y;
		}

		mesh.mesh.vertices = vs;
	}

	void UpdateObject( Transform obj )
	{
		Vector3 startPoint = obj.position - transform.position;

		obj.position = transform.position 
						+ startPoint.normalized 
						* ( transform.position - target.transform.position ).magnitude;
	}

	// Use this for initialization
	void Start()
	{
		if( null != meshs )
		{
			foreach( MeshFilter mesh in meshs )
			{
				UpdatePlane( mesh );
			}
		}

		if( null != objects )
		{
			foreach( Transform tr in objects )
			{
				UpdateObject( tr );
			}
		}
	}
}
