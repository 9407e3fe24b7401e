/*
 * A scene component that holds editable nodes, each with a point and three per-axis curves that
 * start as a straight 0-to-1 ramp, and draws a unit wire sphere at its origin as a gizmo.
 */
using UnityEngine;

public class Curve : MonoBehaviour {
	[System.Serializable]
	public class Node {
		public Vector3 point = Vector3.zero;
		public AnimationCurve cx = AnimationCurve.Linear(0.0f, 0.0f, 1.0f, 1.0f);
		public AnimationCurve cy = AnimationCurve.Linear(0.0f, 0.0f, 1.0f, 1.0f);
		public AnimationCurve cz = AnimationCurve.Linear(0.0f, 0.0f, 1.0f, 1.0f);
	}

	public Node[] nodes;
	public int segmentCount = 10;

	public Vector3 GetPoint(int index) {
		// An index past the end yields the zero vector, but a negative index still throws from the
		// array access.
		if (index < nodes.Length) {
			return nodes[index].point;
		}

		return Vector3.zero;
	}

	public void SetPoint(int index, Vector3 point) {
		if (index < nodes.Length) {
			nodes[index].point = point;
		} else {
			throw new System.IndexOutOfRangeException();
		}
	}

	public Vector3 GetLocalPosition(float scale) {
		return Vector3.zero;
	}

	void OnDrawGizmos() {
		Gizmos.matrix = transform.localToWorldMatrix;
		Gizmos.color = Color.green;
		Gizmos.DrawWireSphere(new Vector3(0, 0, 0), 1);
	}
}
