/*
 * Failure state. Enabling it marks the animation controller dead, stops motion, plays the default
 * death animation unless a death animation is already playing, reports the game failure, forces a
 * landing, pushes the death camera and destroys every player effect. Disabling it restores the
 * life flag and pops the camera.
 */
using UnityEngine;

public class PlayerStateFail : PlayerStateBase
{
    public AnimStateID defaultDeadAnim = AnimStateID.Die1;
    public CameraMode cameraDeadAnim = CameraMode.Dead1;

    protected override void OnEnable()
    {
        player.animCtrl.m_isLife = false;
        
        player.motion.enabled = false;

        if (!player.animCtrl.IsDeadState)
        {
            player.animCtrl.state = defaultDeadAnim;
        }

        Game.ctrl.GameFail();

        player.motion.ForceLand();

        CameraCtrl.main.PushMode(cameraDeadAnim);
        
        PlayerEffect[] effects = player.GetComponentsInChildren<PlayerEffect>();
        foreach (PlayerEffect e in effects)
        {
            CreateUtility.Destroy(e.gameObject);
        }
    }

    protected override void OnDisable()
    {
        player.animCtrl.m_isLife = true;
        // Pops the camera mode that OnEnable pushed.
        CameraCtrl.main.PopMode();
    }
}
