/*
 * NotifyTell goes through a static event to every enabled EventTell. Each instance raises only
 * when the id passed in matches its own id.
 */
using UnityEngine;

public class EventTell : EventBase
{
    public TellID id;

    private static event System.Action<TellID> onTell;

    public static void NotifyTell(TellID id)
    {
        if (onTell != null)
        {
            onTell(id);
        }
    }

    private void OnEnable()
    {
        onTell += OnTell;
    }
    private void OnDisable()
    {
        onTell -= OnTell;
    }

    private void OnTell(TellID tellId)
    {
        if (id == tellId)
        {
            Raise();
        }
    }
}
