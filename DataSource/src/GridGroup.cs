/*
 * Builds one combined mesh from its nodes using the atlas sprites. It then assigns the atlas
 * material and the mesh to this object's MeshRenderer and MeshFilter, which must both exist.
 */
using UnityEngine;

public class GridGroup : MonoBehaviour {
	[System.Serializable]
	public class Node {
		public string sprite;
		public Vector3 pos = new Vector3(0.0f, 0.0f);
		public Vector3 rotate = new Vector3(0.0f, 0.0f, 0.0f);
		public Vector2 scale = new Vector2(1.0f, 1.0f);
	}

	public GridAtlas atlas;
	public Node[] nodes;

	public void Refresh() {
		GetComponent<MeshRenderer>().material = atlas.mat;

		GridGroupMeshMaker builder = new GridGroupMeshMaker();
		foreach (Node node in nodes) {
			builder.Append(atlas, node);
		}

		GetComponent<MeshFilter>().mesh = builder.CreateMesh();
	}
}
