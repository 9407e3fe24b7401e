/*
 * Fades maskObj in or out by setting its TweenAlpha, if it has one, to run from 0 to 1 or from 1
 * to 0 and playing it forward. The current direction is recorded, and TwFinished resets it to
 * Stop.
 */
using UnityEngine;

public class UIMask : MonoBehaviour
{
    private enum Direction
    {
        Appear,
        disappear,
        Stop,
    }
    private Direction m_curDirection;

    public GameObject maskObj;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void MaskAppear()
    {
        m_curDirection = Direction.Appear;
        TweenAlpha tw = maskObj.GetComponent<TweenAlpha>();
        if (tw != null)
        {
            // Rewinding first lets the same tween be replayed in either direction, even after an
            // earlier fade has finished.
            tw.ResetToBeginning();
            tw.from = 0;
            tw.to   = 1;
            tw.PlayForward();
        }
    }

    public void MaskDisappear()
    {
        m_curDirection = Direction.disappear;
        TweenAlpha tw = maskObj.GetComponent<TweenAlpha>();
        if (tw != null)
        {
            tw.ResetToBeginning();
            tw.from = 1;
            tw.to   = 0;
            tw.PlayForward();
        }
    }

    public void TwFinished()
    {
        if (m_curDirection == Direction.Appear)
        {
        }
        else if (m_curDirection == Direction.disappear)
        {
        }
        m_curDirection = Direction.Stop;
    }
}
