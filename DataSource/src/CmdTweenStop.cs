/*
 * When run, stops all iTween animations on one chosen object: the target, this object's parent, or
 * the target's parent. It also destroys the first SplineMove found on that object or its children.
 */
using UnityEngine;

public class CmdTweenStop : CmdBase
{
    public enum TargetType
    {
        Target,
        Parent,
        TargetParent,
    }

    public GameObject target;
    public TargetType targetType;

    protected override void OnDo()
    {
        switch (targetType)
        {
            case TargetType.Target: StopTarget(target); break;
            // Requires this object to have a parent.
            case TargetType.Parent: StopTarget(transform.parent.gameObject); break;
            case TargetType.TargetParent: StopTarget(target.transform.parent.gameObject); break;
        }
    }

    private void StopTarget(GameObject targetObject)
    {
        iTween.Stop(targetObject);

        // 可能绑定的朝向脚本
        var splineMove = targetObject.GetComponentInChildren<SplineMove>();
        if(null != splineMove)
        {
            CreateUtility.Destroy(splineMove);
        }
    }
}
