/*
 * Builds a mesh from one square face as a (count+1) by (count+1) vertex grid, optionally pushed
 * out onto a sphere of the given radius, and assigns it to the MeshFilter. Unity calls Reset when
 * the component is added or reset, which rebuilds it.
 */
using UnityEngine;


public class MyBall : MonoBehaviour
{
	public bool isBall = false;
	public int count = 10;
	public float radius = 1;

	Vector3[] CreateMeshVertexs( int size )
	{
		int sizeP1 = size + 1;
		Vector3[] vertexs = new Vector3[ sizeP1 * sizeP1 ];
		Vector3 centerPoint = new Vector3( 0, 0, 0 );

		for( int y=0; y<sizeP1; y++ )
		{
			for( int x=0; x<sizeP1; x++ )
			{
				int index = y * sizeP1 + x;
				// x and y run from -0.5 to 0.5 across the grid on the plane z = -0.5; with size 2
				// the first row is (-0.5,0.5), (0,0.5), (0.5,0.5).
				Vector3 newPoint = new Vector3( x / (float)(size) - 0.5f, -y / (float)(size) + 0.5f, -0.5f  );

				if( isBall )
				{
					// centerPoint is the origin, so each grid point moves out to distance radius,
					// bulging the square into a patch of the sphere.
					newPoint = (newPoint - centerPoint).normalized * radius;
				}

				vertexs[ index ] = newPoint;
			}
		}

		return vertexs;
	}

	static int[] CreateIndexs( int size )
	{
		int sizeP1 = size + 1;
		int[] indexs = new int[ sizeP1 * sizeP1 * 6 ];

		for( int y=0; y<size; y++ )
		{
			for( int x=0; x<size; x++ )
			{
				// Each cell uses vertex point0, the next column (+1), the next row (+sizeP1) and
				// their diagonal, split into two triangles.
				int point0 = sizeP1 * y + x;
				int index = ( y * size + x ) * 6;
				int topLeft = point0;
				int topRight = point0 + sizeP1;
				int bottomLeft = point0 + 1;
				int bottomRight = point0 + sizeP1 + 1;

				indexs[ index + 0 ] = topLeft;
				indexs[ index + 1 ] = bottomLeft;
				indexs[ index + 2 ] = topRight;
				indexs[ index + 3 ] = topRight;
				indexs[ index + 4 ] = bottomLeft;
				indexs[ index + 5 ] = bottomRight;
			}
		}

		return indexs;
	}

	static Vector3[] RotVertexs( Vector3[] vertexs, Quaternion rot )
	{
		Vector3[] resultVs = new Vector3[ vertexs.Length ];

		for( int i=0; i<vertexs.Length; i++ )
		{
			// Results go into a new array; the input array is not written.
			resultVs[i] = rot * vertexs[i];
		}

		return resultVs;
	}

	// 重新计算
	public void Rebuild()
	{
		MeshFilter mf = GetComponent<MeshFilter>();

		Mesh mesh = new Mesh();
		mesh.vertices = CreateMeshVertexs( count );
		mesh.normals = mesh.vertices;
		mesh.SetIndices( CreateIndexs( count ), MeshTopology.Triangles, 0 );
		mesh.subMeshCount = 1;

		mf.mesh = mesh;
	}

	void Reset()
	{
		Rebuild();
	}
}
