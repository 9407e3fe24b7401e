/*
 * Plays a role sound of the given type on the main player.
 */
using UnityEngine;

public class CmdPlayerPlaySound : CmdBase
{
    public RoleSoundType type;

    protected override void OnDo()
    {
        Player.main.roleSoundCtrl.Play(type);
    }
}
