/*
 * Destroys the GameObject carrying this command, including the command itself.
 */
using UnityEngine;

public class CmdDestroySelf : CmdBase
{
    protected override void OnDo()
    {
        Destroy(gameObject);
    }
}
