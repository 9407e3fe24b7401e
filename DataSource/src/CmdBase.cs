/*
 * Base for commands: Do runs OnDo at once, or after delay seconds through a coroutine.
 */
using UnityEngine;
using System.Collections;

public abstract class CmdBase : MonoBehaviour
{
    public float delay = 0f;

    public void Do()
    {
        // A zero or negative delay runs immediately.
        if (0f < delay)
        {
            StartCoroutine(waitDo());
        }
        else
        {
            OnDo();
        }
    }

    IEnumerator waitDo()
    {
        yield return new WaitForSeconds(delay);

        OnDo();
    }

    protected abstract void OnDo();
}
