/*
 * Slide state. Enabling scales time, removes every player effect, enables horizontal movement with
 * a speed multiplier and horizontal-only control, plays the slide animation and camera, and speeds
 * up the stage tween. Disabling reverses each step, with full control and the run animation.
 */
using UnityEngine;

public class PlayerStateSlip : PlayerStateBase
{
    /// <summary>
    /// 用于滑铲加速
    /// </summary>
    public float AccelerationMoveScale = 2f;
    public float slipTimeScale = 3.0f;
    public float stageTweenSpeed = 15f;

    protected override void OnEnable()
    {
        SingleBehaviour<Cat>.main.StartFixedTimeScale(slipTimeScale);

        // Effects are cleared before the slide starts, so any active item effect ends on entry.
        player.RemoveAllEffect();

        player.motion.enabledHorizontalMove = true;
        player.motion.AccelerationMoveScale = AccelerationMoveScale;
        player.animCtrl.state = AnimStateID.Slip;
        CameraCtrl.main.PushMode(CameraMode.Slip);
        SingleBehaviour<Cat>.main.stageCtrl.SetTweenSpeed(stageTweenSpeed);
        player.motion.controlMask = ControlMask.onlyHorizontal;
    }

    protected override void OnDisable()
    {
        SingleBehaviour<Cat>.main.stageCtrl.ResetTweenSpeed();
        SingleBehaviour<Cat>.main.StopFixedTimeScale();
        player.motion.enabledHorizontalMove = false;
        player.animCtrl.state = AnimStateID.Run;
        // Sets control to all rather than to the mask in use before the slide.
        player.motion.controlMask = ControlMask.all;
        CameraCtrl.main.PopMode();
    }
}
