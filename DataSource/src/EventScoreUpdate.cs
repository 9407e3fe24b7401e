using UnityEngine;

/// <summary>
/// Raises the event on each GameEvents.OnScoreUpdate. It listens only while enabled, so disabled
/// instances stay silent.
/// </summary>
public class EventScoreUpdate : EventBase
{
    private void OnScoreUpdate()
    {
        Raise();
    }

    private void OnEnable()
    {
        GameEvents.OnScoreUpdate += OnScoreUpdate;        
    }
    private void OnDisable()
    {
        GameEvents.OnScoreUpdate -= OnScoreUpdate;
    }
}
