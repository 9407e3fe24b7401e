/*
 * When Unity resets the component, builds a flat square grid on the attached MeshFilter: size ×
 * size cells spanning -0.5 to 0.5 in X and Y, with two triangles per cell.
 */
using UnityEngine;

public class GridMesh : MonoBehaviour {
	public int size = 10;
	void Reset() {
		var filter = GetComponent<MeshFilter>();
		var mesh = new Mesh();
		Build(mesh);
		filter.mesh = mesh;
	}

	void Build(Mesh dest) {
		int verCountPerRow = (this.size + 1);
		int verCount = verCountPerRow * verCountPerRow;
		var vertexs = new Vector3[verCount];
		for (int i = 0; i < verCountPerRow; ++i) {
			for (int j = 0; j < verCountPerRow; ++j) {
				int k = i * verCountPerRow + j;
				// With size 10, column j = 3 sits at x = 0.3 - 0.5 = -0.2, and there are 11 × 11 =
				// 121 vertices.
				vertexs[k] = new Vector3((float)j / this.size - 0.5f, (float)i / this.size - 0.5f, 0);
			}
		}

		// Six indices per cell, for two triangles; size 10 gives 600.
		int quadCount = this.size * this.size * 6;
		var quad = new int[quadCount];
		for (int i = 0; i < this.size; ++i) {
			for (int j = 0; j < this.size; ++j) {
				int k = (i * verCountPerRow) + j;
				int d = (((i * this.size) + j) * 6);

				int lb = k;
				int rb = k + 1;
				int rt = k + verCountPerRow + 1;
				int lt = k + verCountPerRow;

				//----逆时针
				quad[d + 0] = lt;
				quad[d + 1] = rt;
				quad[d + 2] = lb;
				quad[d + 3] = lb;
				quad[d + 4] = rt;
				quad[d + 5] = rb;
			}
		}

		var uvs = new Vector2[verCountPerRow * verCountPerRow];

		dest.vertices = vertexs;
		dest.SetIndices(quad, MeshTopology.Triangles, 0);
		dest.uv = uvs;
		dest.subMeshCount = 1;
	}
}
