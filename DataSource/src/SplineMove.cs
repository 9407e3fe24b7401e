/*
 * Slides the ObjectLayout above it along its path at speed per second until distance is used up,
 * then removes itself; it also removes itself at start when no layout is found.
 */
using UnityEngine;

public class SplineMove : MonoBehaviourEx 
{
	[HideInInspector]
	public ObjectLayout layout;

    public float distance = 0;
    public float speed = 1;

    void Start()
    {
        layout = AddonTransformGetComponentUpward.GetComponentUpward<ObjectLayout>(transform);
        if(null == layout)
            CreateUtility.Destroy(this);
    }

    void Update()
    {
        float stepLength = speed * Time.deltaTime;
        float absStep = Mathf.Abs(stepLength);
        // Distance is consumed by the absolute step, so a negative speed moves backward yet still
        // counts down.
        if(distance < absStep)
        {
            CreateUtility.Destroy(this);
        }
        else
        {
            distance -= absStep;
            layout.start += stepLength;
            layout.RefreshPosition();
        }
    }
}
