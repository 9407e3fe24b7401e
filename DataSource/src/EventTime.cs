/*
 * Each time it is enabled in play mode, starts a coroutine that raises after time seconds, either
 * once or repeatedly.
 */
using UnityEngine;
using System.Collections;

public class EventTime : EventBase
{
    public enum Mode
    {
        once,
        loop,
    }

    public Mode mode = Mode.once;
    public float time = 1;

    private void OnEnable()
    {
        if (Application.isPlaying)
        {
            StopCoroutine("OnTimeOver");
            StartCoroutine(OnTimeOver()); 
        }        
    }

    IEnumerator OnTimeOver()
    {
        switch (mode)
        { 
            case Mode.once:
                // WaitForSeconds counts scaled time, so a zero Time.timeScale holds the raise
                // back.
                yield return new WaitForSeconds(time);
                Raise();
                break;

            case Mode.loop:
                while (true)
                {
                    yield return new WaitForSeconds(time);
                    Raise();
                }
        }
    }
}
