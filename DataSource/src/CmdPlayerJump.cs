/*
 * Launches the player with the given run and jump speeds, first removing a ChangeMotionSpeed, and
 * may override the animation state.
 */
using UnityEngine;

public class CmdPlayerJump : CmdBase
{
    public float jumpSpeed = 10.0f;

    public float runSpeed = 10.0f;

    public bool useAutoFlyAnim = true;

    public AnimStateID overrideAction = AnimStateID.AutoFly;

    protected override void OnDo()
    {
        var player = Player.main;

        var cmps = player.GetComponentInChildren<ChangeMotionSpeed>();
        // Only the first ChangeMotionSpeed found under the player is removed.
        if (null != cmps)
        {
            CreateUtility.Destroy(cmps);
        }

        player.terrainGravity.Jump(runSpeed, jumpSpeed);
        if (overrideAction != AnimStateID.None)
        {
            player.animCtrl.state = overrideAction;
        }
    }
}
