using UnityEngine;

/// <summary>
/// Raises the event when OnPlayerFailShow is called on it, either directly or by message.
/// </summary>
public class EventShowtime : EventBase
{
    public void OnPlayerFailShow()
    {
        Raise();
    }
}
