// Stand-in for the Curvy spline plug-in (1.x API, global namespace, with the game's additions
// stageWidth, NotifyRefresh and OnRefresh(CurvySpline)), written from how the game calls it.
// A CurvySpline is the polyline through its control points: the CurvySplineSegment components on
// its direct children, in child order, read in the spline's local space when it refreshes (on
// Start, on Refresh, and on the first query after NotifyRefresh). TF is the fraction of the
// length walked from the first point, so TF and distance convert linearly; positions, tangents
// and up vectors are given in world space. A control point's up is its own local up, blended
// linearly along each piece.
using System.Collections.Generic;
using UnityEngine;

public enum CurvyClamping
{
    Clamp,
    Loop,
    PingPong,
}

/// <summary>A control point of a spline.</summary>
public class CurvySplineSegment : MonoBehaviour
{
    /// <summary>World position of the point; the spline sees a change on its next refresh.</summary>
    public Vector3 Position
    {
        get { return transform.position; }
        set { transform.position = value; }
    }
}

public class CurvySpline : MonoBehaviour
{
    public delegate void RefreshEvent(CurvySpline sender);

    /// <summary>Raised after each rebuild.</summary>
    public event RefreshEvent OnRefresh;

    /// <summary>Width of one lane (stage) of the track, set in the editor.</summary>
    public float stageWidth;

    private readonly List<CurvySplineSegment> m_controlPoints = new List<CurvySplineSegment>();
    private Vector3[] m_points = new Vector3[0];
    private Vector3[] m_ups = new Vector3[0];
    private float[] m_distances = new float[0];
    private float m_length;
    private bool m_initialized;
    private bool m_dirty = true;

    public bool IsInitialized
    {
        get { return m_initialized; }
    }

    public List<CurvySplineSegment> ControlPoints
    {
        get
        {
            EnsureFresh();
            return m_controlPoints;
        }
    }

    public float Length
    {
        get
        {
            EnsureFresh();
            return m_length;
        }
    }

    protected void Start()
    {
        Refresh();
    }

    /// <summary>Marks the spline for a rebuild before its next use.</summary>
    public void NotifyRefresh()
    {
        m_dirty = true;
    }

    public void Refresh()
    {
        Refresh(true, true, false);
    }

    /// <summary>Rebuilds from the control points now; the flags are accepted but all is rebuilt.</summary>
    public void Refresh(bool refreshLength, bool refreshOrientation, bool skipIfInitialized)
    {
        m_controlPoints.Clear();
        for (int i = 0; i < transform.childCount; ++i)
        {
            CurvySplineSegment segment = transform.GetChild(i).GetComponent<CurvySplineSegment>();
            if (segment != null)
            {
                m_controlPoints.Add(segment);
            }
        }
        int count = m_controlPoints.Count;
        m_points = new Vector3[count];
        m_ups = new Vector3[count];
        m_distances = new float[count];
        m_length = 0f;
        for (int i = 0; i < count; ++i)
        {
            Transform point = m_controlPoints[i].transform;
            m_points[i] = point.localPosition;
            m_ups[i] = point.localRotation * Vector3.up;
            if (i > 0)
            {
                m_length += (m_points[i] - m_points[i - 1]).magnitude;
            }
            m_distances[i] = m_length;
        }
        m_initialized = true;
        m_dirty = false;
        if (OnRefresh != null)
        {
            OnRefresh(this);
        }
    }

    public float TFToDistance(float tf)
    {
        return Mathf.Clamp01(tf) * Length;
    }

    public float DistanceToTF(float distance)
    {
        float length = Length;
        return length > 0f ? Mathf.Clamp01(distance / length) : 0f;
    }

    public Vector3 Interpolate(float tf)
    {
        int piece;
        float fraction;
        if (!Locate(tf, out piece, out fraction))
        {
            return m_points.Length == 1 ? transform.localToWorldMatrix.MultiplyPoint(m_points[0]) : transform.position;
        }
        Vector3 local = m_points[piece] + (m_points[piece + 1] - m_points[piece]) * fraction;
        return transform.localToWorldMatrix.MultiplyPoint(local);
    }

    /// <summary>Unit direction of the piece under tf, in world space.</summary>
    public Vector3 GetTangent(float tf)
    {
        int piece;
        float fraction;
        if (!Locate(tf, out piece, out fraction))
        {
            return transform.rotation * Vector3.forward;
        }
        return transform.localToWorldMatrix.MultiplyVector(m_points[piece + 1] - m_points[piece]).normalized;
    }

    /// <summary>Up vector at tf: the two control points' ups blended, in world space.</summary>
    public Vector3 GetOrientationUpFast(float tf)
    {
        int piece;
        float fraction;
        if (!Locate(tf, out piece, out fraction))
        {
            return transform.rotation * Vector3.up;
        }
        Vector3 up = m_ups[piece] + (m_ups[piece + 1] - m_ups[piece]) * fraction;
        return (transform.rotation * up).normalized;
    }

    /// <summary>
    /// Walks distance along the spline from tf in direction (+1 or -1), updating both, and
    /// returns the new world position. Clamp stops at the ends, Loop starts over from the other
    /// end, PingPong bounces back and flips direction.
    /// </summary>
    public Vector3 MoveBy(ref float tf, ref int direction, float distance, CurvyClamping clamping)
    {
        float length = Length;
        if (length <= 0f)
        {
            return Interpolate(tf);
        }
        float d = Mathf.Clamp01(tf) * length + (direction < 0 ? -distance : distance);
        switch (clamping)
        {
            case CurvyClamping.Clamp:
                d = Mathf.Clamp(d, 0f, length);
                break;
            case CurvyClamping.Loop:
                d -= (float)System.Math.Floor(d / length) * length;
                break;
            case CurvyClamping.PingPong:
                while (d < 0f || d > length)
                {
                    d = d < 0f ? -d : 2f * length - d;
                    direction = direction < 0 ? 1 : -1;
                }
                break;
        }
        tf = d / length;
        return Interpolate(tf);
    }

    private void EnsureFresh()
    {
        if (m_dirty || !m_initialized)
        {
            Refresh();
        }
    }

    /// <summary>The piece (between points piece and piece + 1) under tf; false with fewer than two points.</summary>
    private bool Locate(float tf, out int piece, out float fraction)
    {
        float d = TFToDistance(tf);
        piece = 0;
        fraction = 0f;
        if (m_points.Length < 2)
        {
            return false;
        }
        while (piece < m_points.Length - 2 && d > m_distances[piece + 1])
        {
            ++piece;
        }
        float span = m_distances[piece + 1] - m_distances[piece];
        fraction = span > 0f ? Mathf.Clamp01((d - m_distances[piece]) / span) : 0f;
        return true;
    }
}
