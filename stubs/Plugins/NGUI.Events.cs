// Stand-in for NGUI's input side (UIEventListener, UICamera, UIDragObject) and UIPlaySound, written
// from how the game calls them. There is no touch input here: UICamera only holds the plain values
// the game reads (the current touch, camera and hit) and the screen-resize event. UIEventListener
// keeps the delegates the game assigns; tests call them directly, or send the OnClick/OnPress/OnDrag
// messages that UICamera would send, which the listener passes on to its delegates.
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);

    public VoidDelegate onClick;
    public BoolDelegate onPress;
    public VectorDelegate onDrag;

    /// <summary>The listener on the object, added on first use.</summary>
    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null)
        {
            listener = go.AddComponent<UIEventListener>();
        }
        return listener;
    }

    private void OnClick()
    {
        if (onClick != null)
        {
            onClick(gameObject);
        }
    }

    private void OnPress(bool isPressed)
    {
        if (onPress != null)
        {
            onPress(gameObject, isPressed);
        }
    }

    private void OnDrag(Vector2 delta)
    {
        if (onDrag != null)
        {
            onDrag(gameObject, delta);
        }
    }
}

/// <summary>NGUI's event camera; here only the static state the game reads, set by the host or a test.</summary>
public class UICamera : MonoBehaviour
{
    public delegate void OnScreenResize();

    /// <summary>A touch or the mouse: its screen position.</summary>
    public class MouseOrTouch
    {
        public Vector2 pos;
    }

    /// <summary>Raised by whoever changes the screen size.</summary>
    public static OnScreenResize onScreenResize;

    public static Camera currentCamera;
    public static MouseOrTouch currentTouch = new MouseOrTouch();

    /// <summary>-1 is the left mouse button or the first finger.</summary>
    public static int currentTouchID = -1;

    public static RaycastHit lastHit;
}

/// <summary>Lets the player drag an object; the game only switches it on and off.</summary>
public class UIDragObject : MonoBehaviour
{
}

/// <summary>Plays a UI sound; there is no audio output here, so Play does nothing.</summary>
public class UIPlaySound : MonoBehaviour
{
    public AudioClip audioClip;

    public void Play()
    {
    }
}
