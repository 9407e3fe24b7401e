/*
 * Raises the event when a collider enters or exits this trigger, depending on touchEvent,
 * optionally filtered by tag. During the Raise call, hit exposes the other collider to receivers.
 * Mode then decides whether later touches count. Once ignores that collider from then on, and
 * OnceValid does so only after a successful raise. OnceValidAndDestroySelf removes this component
 * after a successful raise, and Free does nothing.
 */
using UnityEngine;

public class EventTouch : EventTargetBase
{
	public enum TouchEvent
	{
		Enter,
		Exit,
	}
    public enum TouchTag
    {
        Untagged,
        Player,
        ReplicateGun,
        All = 100,
    }
    public enum CollisionMode
    {
        Free,
        Once,
        OnceValid,
        OnceValidAndDestroySelf,
    }

	public TouchEvent touchEvent;
    public TouchTag touchTag = TouchTag.All;
    public CollisionMode mode = CollisionMode.OnceValid;

    private Collider m_hit = null;

    public Collider hit
    {
        get { return m_hit; }
    }

    private bool CheckTag(Collider collider)
    {
        if (touchTag == TouchTag.All)
        {
            return true;
        }

        // Tags are compared with the enum names, so scene tags must be spelled exactly "Player" or
        // "ReplicateGun".
        return collider.CompareTag(touchTag.ToString());
    }

	private void OnTriggerEnter(Collider collider)
	{
        if (touchEvent != TouchEvent.Enter || !CheckTag(collider))
		    return;

		OnTouch(collider);
	}

	private void OnTriggerExit(Collider collider)
	{
        if (touchEvent != TouchEvent.Exit || !CheckTag(collider))
		    return;

		OnTouch(collider);
	}

    private void OnTouch(Collider otherCollider)
    {
        m_hit = otherCollider;
        var valid = Raise();
        // Clearing hit here means it is non-null only while Raise runs.
        m_hit = null;

        switch (mode)
        {
            case CollisionMode.OnceValid:
                if (valid)
                {
                    // IgnoreCollision stops further trigger callbacks between this collider and
                    // the other one.
                    Physics.IgnoreCollision(this.collider, otherCollider, true);
                }
                break;

            case CollisionMode.OnceValidAndDestroySelf:
                if (valid)
                {
                    CreateUtility.Destroy(this);
                }
                break;

            case CollisionMode.Once:
                Physics.IgnoreCollision(this.collider, otherCollider, true);
                break;
        }
    }
}
