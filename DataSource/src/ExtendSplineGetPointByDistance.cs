/*
 * Turns a distance along a spline plus a 2D offset into a world point: x moves sideways across the
 * spline and y along its up vector.
 */
using UnityEngine;

/// <summary>
/// 根据线路获取指定距离点。
/// </summary>
public static class ExtendSplineGetPointByDistance
{
    public static Vector3 GetPointByDistance(this CurvySpline spline, float distance, Vector2 pos2d)
    {
        // 将距离计算方式转化到浮点。
        var t = spline.DistanceToTF(distance);

        Vector3 up = spline.GetOrientationUpFast(t);
        Vector3 right = spline.GetTangent(t);
        // Rotating the tangent 90° about up gives the sideways axis, so in AirJet x = stageIndex ·
        // stageWidth picks a lane.
        Vector3 check = spline.Interpolate(t) +
            Quaternion.AngleAxis(90, up) * right.normalized * pos2d.x +
            up.normalized * pos2d.y;

        return check;
    }
}
