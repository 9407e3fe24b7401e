/*
 * Combines several animation curves into one value per time, taking their maximum, mean or sum, or
 * returning zero, by mode. OnDrawGizmos previews this in the editor: each curve as a green
 * polyline and the combined value as yellow boxes, sampled over time 0 to 1, scaled by
 * previewDrawScale and turned so the chosen axis points up.
 */
using UnityEngine;

public class QuakeWave : MonoBehaviour 
{
    public enum Mode
    {
        Zero,
        Max,
        Smooth,
        Sum,
    }
    [System.Serializable]
    public class Node
    {
        public AnimationCurve curve;
    }
    public enum PreviewDrawAxis
    {
        X,
        Y,
        Z,
    }
    public Mode mode = Mode.Max;
    public Node[] curves;

    public PreviewDrawAxis previewUpwardAxis = PreviewDrawAxis.Y;
    public int previewSampleCount = 100;
    public Vector2 previewDrawScale = new Vector2(1.0f,1.0f);

    public bool previewDrawCurve;
    public bool previewSamplePoint;

    public float GetValue( float time )
    {
        float value = 0;
        switch (mode)
        {
            case Mode.Max:
                {
                    // Starting value for the maximum; with an empty curves array Max returns
                    // -10000 unchanged.
                    value = -10000.0f;
                    for (int i = 0; i < curves.Length; i++)
                    {
                        value = Mathf.Max(value, curves[i].curve.Evaluate(time));
                    }
                }
                break;
            case Mode.Smooth:
                {
                    for (int i = 0; i < curves.Length; i++)
                    {
                        value += curves[i].curve.Evaluate(time);
                    }
                    // With no curves this divides 0 by 0 and yields NaN.
                    value /= curves.Length;
                }
                break;
            case Mode.Sum:
                {
                    for (int i = 0; i < curves.Length; i++)
                    {
                        value += curves[i].curve.Evaluate(time);
                    }
                }
                break;
            case Mode.Zero:
            default:
                return 0;
        }
        return value;
    }

    void OnDrawGizmos()
    {
        Gizmos.matrix = transform.localToWorldMatrix;
        if (previewDrawCurve)
        {
            Gizmos.color = Color.green;
            for (int i = 0; i < curves.Length; i++)
            {
                for( int j = 0 ; j < previewSampleCount - 1 ; j++ )
                {
                    AnimationCurve curve = curves[i].curve;
                    // Samples t = j / (N - 1), so N samples span 0 to 1 inclusive: N 5 gives 0,
                    // 0.25, 0.5, 0.75, 1 and 4 segments.
                    float lt = ((float)j + 0) / (previewSampleCount - 1);
                    float rt = ((float)j + 1) / (previewSampleCount - 1);
                    float ly = curve.Evaluate(lt) * previewDrawScale.y;
                    float ry = curve.Evaluate(rt) * previewDrawScale.y;
                    Gizmos.DrawLine(TransformPoint(new Vector3(lt * previewDrawScale.x, ly, 0)), TransformPoint(new Vector3(rt * previewDrawScale.x, ry, 0)));
                }
            }
        }
        if (previewSamplePoint)
        {
            Gizmos.color = Color.yellow;
            Vector3 scale = new Vector3(previewDrawScale.x / previewSampleCount, previewDrawScale.x / previewSampleCount, previewDrawScale.x / previewSampleCount);
            // Stops at j = N - 2, so the sample at t = 1 gets no box.
            for (int j = 0; j < previewSampleCount - 1; j++)
            {
                float lt = ((float)j + 0) / (previewSampleCount - 1);
                Gizmos.DrawWireCube(TransformPoint(new Vector2(lt * previewDrawScale.x, GetValue(lt) * previewDrawScale.y)), scale);
            }
        }
    }
    /// <summary>
    /// Points are built with y as up; X swaps x and y, and Z maps (x, y, z) to (z, x, y), so the
    /// value lands on the chosen axis. Y returns the point unchanged.
    /// </summary>
    Vector3 TransformPoint(Vector3 src)
    {
        switch (previewUpwardAxis)
        {
            case PreviewDrawAxis.X:
                return new Vector3(src.y, src.x, src.z);
            case PreviewDrawAxis.Z:
                return new Vector3(src.z, src.x, src.y);
        }
        return src;
    }

    
}
