/*
 * Holds a CurvySpline and a TF value set in the inspector.
 */
using UnityEngine;

public class SplineMounter : MonoBehaviour
{

	public CurvySpline spline;
	public float TF = 0.0f;
}
