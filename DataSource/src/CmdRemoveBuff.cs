/*
 * Removes the player buff registered under the given string id.
 */
using UnityEngine;

public class CmdRemoveBuff : CmdBase
{
    public string buffId;

    protected override void OnDo()
    {
        PlayerBuff.Remove(buffId);
    }
}
