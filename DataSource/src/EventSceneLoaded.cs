using UnityEngine;

/// <summary>
/// Holds only a target scene name and has no behaviour of its own.
/// </summary>
public class EventSceneLoaded : EventBase
{
    public string targetSceneName = string.Empty;
}
