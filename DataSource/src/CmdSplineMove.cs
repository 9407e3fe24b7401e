/*
 * Adds a SplineMove to the target with the set distance and speed, optionally removing existing
 * ones first and scaling speed by game motion time.
 */
using UnityEngine;

public class CmdSplineMove : CmdBase
{
    public GameObject target;

    public bool overrideOrigion = false;

    public float distance = 1f;
    public float speed = 1f;

    public bool useGameTime = true;

    protected override void OnDo()
    {
        if (null != target)
        {
            if (overrideOrigion) CreateUtility.RemoveAllComponent<SplineMove>(target);
            var start = target.AddComponent<SplineMove>();
            start.distance = distance;
            start.speed = speed * realTimeScale;
        }
        else
        {
            Debug.LogWarning("CmdSplineMove没有设置目标:" + transform.GetHierarchyPath());
        }
    }

    /// <summary>
    /// Is 1 when useGameTime is off, so speed stays as configured; otherwise speed 2 at scale 0.5
    /// gives 1.
    /// </summary>
    protected float realTimeScale
    {
        get { return useGameTime ? CalcTimeScale.currentMotionTimeScale : 1f; }
    }
}
