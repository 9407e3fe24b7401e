/*
 * Raises the event whenever the component is disabled, which also happens when its object is
 * destroyed.
 */
using UnityEngine;

public class EventDestroy : EventBase
{
	private void OnDisable()
	{
	    Raise();
	}
}
