/*
 * Each instance adds itself to a shared static callback in Start and removes itself in OnDestroy.
 * Each Notify therefore raises the event on every live instance.
 */
using System;
using UnityEngine;

public class EventGuideRecord : EventBase
{
    private static Action onChanged;

    public static void Notify()
    {
        if (onChanged != null)
        {
            onChanged();
        }
    }

    private void Start()
    {
        onChanged += new Action(DoRaise);
    }

    private void OnDestroy()
    {
        onChanged -= new Action(DoRaise);
    }
    
    private void DoRaise()
    {
        Raise();
    }
}
