/*
 * Raises the event each time the component or its GameObject becomes enabled.
 */
using UnityEngine;

public class EventEnable : EventBase
{
    private void OnEnable()
	{
        Raise();
	}
}
