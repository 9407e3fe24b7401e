using UnityEngine;

public class EventMoveEnd : EventBase
{
    /// <summary>
    /// Raises the event when the OnTweenMoveEnd message arrives, for example from
    /// TweenMoveToTarget.
    /// </summary>
    private void OnTweenMoveEnd()
    {
        Raise();
    }
}
