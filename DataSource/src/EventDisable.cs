/*
 * Raises the event each time the component or its GameObject becomes disabled.
 */
using UnityEngine;

public class EventDisable : EventBase
{
    private void OnDisable()
    {
        Raise();
    }
}
