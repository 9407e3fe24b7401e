/*
 * Moves along spline at speed units per second, with PingPong flipping m_dir at either end, and
 * faces the tangent using the spline's up direction.
 */
using UnityEngine;

public class TestCurvy : MonoBehaviour
{
	public CurvySpline spline;
	public float m_tf = 0;
	public float speed = 1;

	int m_dir = 1;

	void Update()
	{
		transform.position = spline.MoveBy( ref m_tf, ref m_dir, speed * Time.deltaTime, CurvyClamping.PingPong );

		transform.rotation = Quaternion.LookRotation( spline.GetTangent( m_tf ), spline.GetOrientationUpFast( m_tf ) );
	}
}
