/*
 * Keeps a sub-spline attached to a base spline, in both edit mode and play mode. Every Start and
 * Update it refreshes its own spline and turns startDistance and endDistance into start and end
 * fractions. It then pins the first and last control points onto the base spline at those
 * distances, offset by the stage values.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent( typeof(CurvySpline))]
public class CustomPath : MonoBehaviour {

	private CurvySpline m_customSpline;
	public bool useFlyState = true;
	public float flyStateHeight = 1f;
	public AnimationCurve speedCurve;
	void Start(){ Bind (); }
	void Update(){ Bind (); }
	public CurvySpline baseSpline;
	/// <summary>
	/// Only end gets the 1 initializer, so start defaults to 0; Bind overwrites both whenever both
	/// splines are present.
	/// </summary>
	public float start,end = 1f;
	public StageID startStage,endStage;
	public float startDistance,endDistance = 1f;
	public CameraMode cameraMode = CameraMode.None;
	public AnimStateID anim = AnimStateID.AutoFly;
	public float timeScale = 1f;

	public float baseLengthTF{ get{ return end - start; } }

	/// <summary>
	/// Inclusive at both ends: with start 0.2 and end 0.6, a tf of 0.6 is included.
	/// </summary>
	public bool CheckInclude( float tf ){ return start <= tf && tf <= end; }

	public CurvySpline customSpline { get {
			if (null == m_customSpline) {
				m_customSpline = GetComponent<CurvySpline>();
			}
			return m_customSpline;
		}
	}

	private void Bind(){
		if (null == customSpline || null == baseSpline) {
			return;
		}
		customSpline.Refresh (true, true, false);
		Debug.Log ("Refresh!");
		start = customSpline.DistanceToTF (startDistance);
		// The end distance is capped one unit short of this spline's length before it is converted
		// to a fraction.
		end = customSpline.DistanceToTF (Mathf.Min(endDistance,customSpline.Length - 1f));
		var points = customSpline.ControlPoints;
		if (2 <= points.Count) {
			points [0].Position = ExtendSplineGetPointByDistance.GetPointByDistance (baseSpline, startDistance,new Vector3((int)startStage,0,0));
			points [points.Count - 1].Position = ExtendSplineGetPointByDistance.GetPointByDistance (baseSpline, endDistance, new Vector3((int)endStage,0,0));
		}
	}
}
