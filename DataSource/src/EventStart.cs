using UnityEngine;

/// <summary>
/// Raises the event once, in Start, on the first frame the component is enabled.
/// </summary>
public class EventStart : EventBase
{
	private void Start()
	{
        Raise();
	}
}
