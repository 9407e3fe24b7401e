/*
 * Stand state: enabling stops blinking and plays the stand animation; disabling does nothing.
 */
using UnityEngine;


public class PlayerStateStand : PlayerStateBase
{
    protected override void OnEnable()
    {
        player.blink = false;
        player.animCtrl.state = AnimStateID.Stand;
    }

    protected override void OnDisable()
    {
    }
}
