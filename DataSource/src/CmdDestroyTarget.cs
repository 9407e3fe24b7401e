/*
 * Destroys the assigned Unity object, which may be a component or a GameObject.
 */
using UnityEngine;

public class CmdDestroyTarget : CmdBase
{
    public Object target;

    protected override void OnDo()
    {
        Destroy(target);
    }
}
