/*
 * Run state. Enabling plays the run animation, pushes the run camera and resets the player entity.
 * Disabling pops the camera only if a camera controller still exists.
 */
using UnityEngine;

public class PlayerStateRun : PlayerStateBase
{
    public float miscActionTime = 3f;

    protected override void OnEnable()
    {
        player.animCtrl.state = AnimStateID.Run;
        CameraCtrl.main.PushMode(CameraMode.Run);
        
		player.EntityReset();
    }

    protected override void OnDisable()
    {
        if (null != CameraCtrl.main)
        {
            CameraCtrl.main.PopMode();
        }
    }
}
