/*
 * Fades a sprite's alpha along a curve over length seconds of real time from when it is enabled,
 * so the fade also runs while the game is paused. The component then disables itself.
 */
using UnityEngine;

public class TweenBlackFog : MonoBehaviour
{
    public float length = 1;
    public UISprite sprite;
    public AnimationCurve curve;

    private float m_startRealtime = 0;
    
    void OnEnable()
    {
        m_startRealtime = Time.realtimeSinceStartup;
    }

    float value
    {
        get{
            return (Time.realtimeSinceStartup - m_startRealtime) / length;
        }
    }

    void Update()
    {
        // The frame that disables the component still evaluates the curve at a value of 1 or more.
        if ((value) >= 1)
        {
            this.enabled = false;
        }

        sprite.alpha = curve.Evaluate(value);
    }
}
