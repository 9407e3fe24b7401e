/*
 * Each OnGUI call moves tf along the spline by Time.deltaTime, ping-ponging at the ends, and
 * gizmos draw the point with a five-unit up line.
 */
using UnityEngine;

public class TestCurvyRotation : MonoBehaviour
{
	public CurvySpline spline;
	public float tf;

	public Vector3 pos;
	public Vector3 up;
	public int dir = 1;

	void OnGUI()
	{
		pos = spline.MoveBy(ref tf, ref dir, 1 * Time.deltaTime, CurvyClamping.PingPong);
		up = spline.GetOrientationUpFast(tf);

		GUILayout.Label(pos.ToString());
	}

	void OnDrawGizmos()
	{
		Gizmos.DrawWireSphere(pos, 0.5f);
		Gizmos.DrawLine(pos, pos + up.normalized * 5);
	}
}
