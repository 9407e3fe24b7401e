using UnityEngine;

/// <summary>
/// Lets subclasses send Raise to raiseTarget instead, falling back to their own GameObject when
/// raiseTarget is not set.
/// </summary>
public abstract class EventTargetBase : EventBase
{
    public GameObject raiseTarget;

	public override bool Raise()
	{
	    if (null != raiseTarget)
	    {
	        return RaiseEvent(raiseTarget);
	    }

	    return base.Raise();
	}
}
