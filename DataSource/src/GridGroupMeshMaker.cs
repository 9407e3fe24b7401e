/*
 * Collects textured quads, one per Append call, and turns them into a single mesh with quad
 * topology. Each node's sprite name must exist in the atlas, because the sprite's size, alignment
 * and UV rectangle are read without a null check.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GridGroupMeshMaker  {
	public GridGroupMeshMaker() {
		m_vertexs = new List<Vector3>();
		m_uvs = new List<Vector2>();
		m_indexs = new List<int>();
	}

	public void Append(GridAtlas atlas,GridGroup.Node node){
		GridAtlas.Sprite sprite = atlas.GetSprite(node.sprite);
		// Indices are taken from the vertex count before this quad's vertices are added, so they
		// point at the four vertices added below.
		m_indexs.AddRange(new int[] { m_vertexs.Count, m_vertexs.Count + 1, m_vertexs.Count + 2, m_vertexs.Count + 3 });
		// Halved at each corner, so the quad spans the sprite size times scale. With size 1 and
		// scale 1, corners sit at ±0.5.
		Vector2 size = new Vector2(sprite.size.x * node.scale.x, sprite.size.y * node.scale.y);
		Vector3[] vertexs = new Vector3[] {
			new Vector3(-size.x / 2,0, size.y/ 2),
			new Vector3(size.x / 2,0, size.y/ 2),
			new Vector3(size.x / 2,0, -size.y/ 2),
			new Vector3(-size.x / 2,0, -size.y/ 2),
		};
		Vector2 align_offset = AlignUtility.GetAlignOffset(sprite.align, size);
		// The align offset's y moves along z because the quad lies flat in the XZ plane. Aligning
		// before rotating makes the aligned edge or corner the pivot.
		for (int i = 0; i < vertexs.Length; i++) {
			vertexs[i].x += align_offset.x;
			vertexs[i].z += align_offset.y;
		}

		Quaternion rot = Quaternion.Euler(node.rotate);
		for (int i = 0; i < vertexs.Length; i++) {
			vertexs[i] = rot * vertexs[i];
		}

		for (int i = 0; i < vertexs.Length; i++) {
			vertexs[i] += node.pos;
		}

		m_vertexs.AddRange(vertexs);
		// UV corners follow the vertex order: top-left, top-right, bottom-right, bottom-left.
		m_uvs.AddRange(new Vector2[] {
			new Vector2(sprite.uv.xMin,sprite.uv.yMax),
			new Vector2(sprite.uv.xMax,sprite.uv.yMax),
			new Vector2(sprite.uv.xMax,sprite.uv.yMin),
			new Vector2(sprite.uv.xMin,sprite.uv.yMin),
		});
	}

	public Mesh CreateMesh() {
		var mesh = new Mesh();
		mesh.subMeshCount = 1;
		mesh.vertices = m_vertexs.ToArray();
		mesh.uv = m_uvs.ToArray();
		mesh.SetIndices(m_indexs.ToArray(),MeshTopology.Quads,0);
		return mesh;
	}

	List<Vector3> m_vertexs;
	List<Vector2> m_uvs;
	List<int> m_indexs;
}
