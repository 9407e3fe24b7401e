// Stand-in for NGUI's tweens (UITweener, TweenPosition, TweenRotation, TweenScale, TweenAlpha and
// the AnimationOrTween.Direction enum), written from how the game calls them. A tween is a
// MonoBehaviour that, while enabled, moves its factor between 0 and 1 over `duration` seconds in
// Update (after `delay`) and applies the eased value to the transform or widget. Time is the
// unscaled frame time by default (ignoreTimeScale: UI tweens keep running while the game is paused
// with timeScale 0), else Time.deltaTime. A Once tween disables itself at the end and then calls
// `callWhenFinished` on `eventReceiver` by SendMessage (the finished callback that prefabs wire in
// the editor); Loop wraps around and PingPong turns back at each end.
using UnityEngine;

namespace AnimationOrTween
{
    public enum Direction
    {
        Reverse = -1,
        Forward = 1,
    }
}

public abstract class UITweener : MonoBehaviour
{
    public enum Method
    {
        Linear,
        EaseOut,
    }

    public enum Style
    {
        Once,
        Loop,
        PingPong,
    }

    public Method method = Method.Linear;
    public Style style = Style.Once;
    public float duration = 1f;
    public float delay;
    public bool ignoreTimeScale = true;

    /// <summary>Object told, by SendMessage, when a Once tween ends.</summary>
    public GameObject eventReceiver;

    /// <summary>Name of the method called on eventReceiver when a Once tween ends.</summary>
    public string callWhenFinished;

    private float m_factor;
    private float m_sign = 1f;
    private bool m_started;
    private float m_delayLeft;

    /// <summary>Current position of the tween, 0 at the start and 1 at the end.</summary>
    public float tweenFactor
    {
        get { return m_factor; }
    }

    /// <summary>The way the tween is playing, or played last.</summary>
    public AnimationOrTween.Direction direction
    {
        get { return m_sign < 0f ? AnimationOrTween.Direction.Reverse : AnimationOrTween.Direction.Forward; }
    }

    public void PlayForward()
    {
        Play(1f);
    }

    public void PlayReverse()
    {
        Play(-1f);
    }

    /// <summary>Plays the other way from where the tween stands.</summary>
    public void Toggle()
    {
        Play(-m_sign);
    }

    /// <summary>Goes back to the start of the current direction; the delay counts again.</summary>
    public void ResetToBeginning()
    {
        m_started = false;
        m_factor = m_sign < 0f ? 1f : 0f;
        Sample(m_factor);
    }

    private void Play(float sign)
    {
        m_sign = sign;
        enabled = true;
    }

    protected void Update()
    {
        float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        if (!m_started)
        {
            m_started = true;
            m_delayLeft = delay;
        }
        if (m_delayLeft > 0f)
        {
            m_delayLeft -= delta;
            if (m_delayLeft > 0f)
            {
                return;
            }
            delta = -m_delayLeft;
        }

        m_factor += (duration > 0f ? delta / duration : 1f) * m_sign;
        if (style == Style.Loop)
        {
            m_factor -= (float)System.Math.Floor(m_factor);
        }
        else if (style == Style.PingPong)
        {
            if (m_factor > 1f)
            {
                m_factor = Mathf.Max(0f, 2f - m_factor);
                m_sign = -m_sign;
            }
            else if (m_factor < 0f)
            {
                m_factor = Mathf.Min(1f, -m_factor);
                m_sign = -m_sign;
            }
        }
        else if (m_factor >= 1f || m_factor <= 0f)
        {
            m_factor = Mathf.Clamp01(m_factor);
            Sample(m_factor);
            m_started = false;
            enabled = false;
            if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
            {
                eventReceiver.SendMessage(callWhenFinished, SendMessageOptions.DontRequireReceiver);
            }
            return;
        }
        Sample(m_factor);
    }

    private void Sample(float factor)
    {
        float value = method == Method.EaseOut ? Mathf.Sin(factor * Mathf.PI * 0.5f) : factor;
        OnUpdate(value);
    }

    /// <summary>Applies the eased value, 0 = from, 1 = to.</summary>
    protected abstract void OnUpdate(float value);
}

/// <summary>Tweens the local position.</summary>
public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float value)
    {
        transform.localPosition = from + (to - from) * value;
    }
}

/// <summary>Tweens the local rotation through Euler angles, so a 0 to 360 turn is a full turn.</summary>
public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float value)
    {
        transform.localRotation = Quaternion.Euler(from + (to - from) * value);
    }
}

/// <summary>Tweens the local scale.</summary>
public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void OnUpdate(float value)
    {
        transform.localScale = from + (to - from) * value;
    }
}

/// <summary>Tweens the alpha of the widget or panel on the same object.</summary>
public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    protected override void OnUpdate(float value)
    {
        UIRect rect = GetComponent<UIRect>();
        if (rect != null)
        {
            rect.alpha = from + (to - from) * value;
        }
    }
}
