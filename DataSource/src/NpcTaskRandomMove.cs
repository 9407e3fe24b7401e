/*
 * Gives an NPC move task a random destination inside a MotionArea, chosen at Start and again
 * whenever the component is enabled, and takes the move's up direction from the area's transform.
 */
using UnityEngine;

public class NpcTaskRandomMove : NpcTaskMove
{
    public MotionArea motionArea;

    protected virtual void Start()
    {
        base.Start();

        if (null == motionArea) {
            motionArea = FindComponent<MotionArea>();
        }
        RandomTarget();
    }
    
    protected override void OnEnable()
    {
        base.OnEnable();
        RandomTarget();
    }

    void RandomTarget()
    {
        if (null != motionArea)
        {
            // Samples x and z each side of the area's origin, so an area of (4, any, 6) gives x in
            // [-2, 2] and z in [-3, 3]; y stays 0 until GetPosition maps the point.
            var half = motionArea.area / 2;
            var randomPos = new Vector3();
            randomPos.x = Random.Range(-half.x, half.x);
            randomPos.z = Random.Range(-half.z, half.z);
            targetPosition = motionArea.GetPosition(randomPos);
            upward = motionArea.transform.up;
        }
    }
}
