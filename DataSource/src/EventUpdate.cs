using UnityEngine;

/// <summary>
/// Raises the event every frame while the component is enabled.
/// </summary>
public class EventUpdate : EventBase
{
	private void Update()
	{
        Raise();
	}
}
