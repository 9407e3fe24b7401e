/*
 * Reads the character's acceleration every frame and raises the event on every frame the chosen
 * condition holds. In raises while the value is inside [v0, v1], and Out, the default, raises
 * while it is outside. Change raises while the value differs from the one read in Start by more
 * than v1.
 */
using UnityEngine;

public class EventAcceleration : EventBase
{
    public Type eventType = Type.Out;

    public  float v0 = 0;
    public  float v1 = 0;
    public float currentValue = 0;

    private void Start()
    {
        if (eventType == Type.Change)
        {
            // In Change mode, v0 is overwritten with this baseline, so its inspector value is
            // ignored.
            v0 = CharacterMotion.GetAccelerationValue();
        }
    }
	
	private void Update()
	{
        currentValue = CharacterMotion.GetAccelerationValue();
        
        switch (eventType)
        {
            case Type.Change:
                {
                    float deltaValue = Mathf.Abs(currentValue - v0);
                    // For example, a baseline of 2, v1 of 0.5 and a current value of 2.6 give a
                    // delta of 0.6, which raises.
                    if (v1 < deltaValue)
                    {
                        Raise();
                    }
                }                
                break;

            case Type.In:
                {
                    if (v0 <= currentValue && currentValue <= v1)
                    {
                        Raise();
                    }
                }
                break;

            default:
                {
                    if (currentValue < v0 || v1 < currentValue)
                    {
                        Raise();
                    }
                }                
                break;
        }
	}


    public enum Type
    {
        In,
        Out,
        Change,
    }
}
