/*
 * Command component carrying a BuffId chosen in the inspector.
 */
using UnityEngine;

public class CmdAddBuff : CmdBase
{
    public BuffId buffId;

    protected override void OnDo()
    {

    }
}
