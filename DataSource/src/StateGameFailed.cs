/*
 * Runs the death countdown while its object is enabled. A static clock starts at 10 and drops by
 * one per second while running, Pick can drop it early, and each step raises OnClock. When the
 * count runs out the level box view opens; whether the dead screen is shown first depends on how
 * many revivals were used.
 */
using UnityEngine;
using System.Collections;
using System;

public class StateGameFailed : MonoBehaviour
{
    public const int failedTime = 10;
    public static int clock = 0;
    private int m_debugClock = 0;

    public bool debugPause = false;
    /// <summary>
    /// Static, so pausing and resuming affect whichever instance is counting.
    /// </summary>
    private static bool m_clockRunning = true;

    public static event Action OnClock;

    public static void ResumeClock()
    {
        m_clockRunning = true;
    }

    public static void PauseClock()
    {
        m_clockRunning = false;
    }

    public static void ResetWaitTime()
    {
        clock = failedTime;
    }

    /// <summary>
    /// Takes one step off at once, outside the per-second loop; does nothing once the clock is at
    /// 0.
    /// </summary>
    public static void Pick()
    {
        if (0 < clock)
        {
            clock--;
            if (null != OnClock)
                OnClock();
        }
    }

    private void OnEnable()
    {
        clock = failedTime;
        ResumeClock();
        StartCoroutine(logicClock());
        
        // Below 10 revivals the dead screen opens; at 10 or more, the same limit GameRising uses,
        // the level box is pushed straight away.
        if (SingleBehaviour<GameScore>.main.currentRisingCount < failedTime)
            SingleBehaviour<UINavigation>.main.Open("/Dead");
        else
            UIViewCtrl.GetLayer(UIViewLayerId.Main).stack.Push(UIViewId.UILevelBox,true);
    }

    private void OnDisable()
    {
        StopAllCoroutines();
    }

    private IEnumerator logicClock()
    {
        while (0 < clock)
        {
            yield return new WaitForSeconds(1);
            // A paused clock still waits out each second but does not count it.
            if (m_clockRunning && !debugPause)
            {
                clock--;
                if (null != OnClock)
                    OnClock();
            }
        }

        SingleBehaviour<UINavigation>.main.Open("/LevelBox");
        UIViewCtrl.GetLayer(UIViewLayerId.Main).stack.Push(UIViewId.UILevelBox,true);
    }
}
