/*
 * Polls keyCode every frame and raises by mode. Press fires on the frame the key goes down and Up
 * on the frame it goes up. Hold fires every frame while the key is held. Release fires only on an
 * up that follows a down this component saw.
 */
using UnityEngine;

public class EventKey : EventBase
{
    public enum EventType
    {
        Hold,
        Press,
        Up,
        Release,
    }

    public EventType eventType = EventType.Press;
	public KeyCode keyCode = KeyCode.Space;

    private bool m_releaseKeyIsDown = false;

	private void Update()
	{
        switch (eventType)
        {
            case EventType.Press:
                if (Input.GetKeyDown(keyCode))
                {
                    Raise();
                }
                break;

            case EventType.Up:
                if (Input.GetKeyUp(keyCode))
                {
                    Raise();
                }
                break;

            case EventType.Release:
                // Release ignores an up whose down came before this component was updating, such
                // as a key already held when the component was enabled.
                if (m_releaseKeyIsDown)
                {
                    if (Input.GetKeyUp(keyCode))
                    {
                        m_releaseKeyIsDown = false;
                        Raise();
                    }
                }
                else if (Input.GetKeyDown(keyCode))
                {
                    m_releaseKeyIsDown = true;
                }
                break;

            case EventType.Hold:
                if (Input.GetKey(keyCode))
                {
                    Raise();
                }
                break;
        }
	}
}
