/*
 * Sets the main player's role state to the configured state.
 */
using UnityEngine;

public class CmdPlayerState : CmdBase
{
    public RoleState state;

    protected override void OnDo()
    {
        Player.main.state = state;
    }
}
