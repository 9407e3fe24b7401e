/*
 * Starts a timed player buff that adds speed and time-scale boosts on begin and subtracts the same
 * amounts on end, optionally playing an action first.
 */
using UnityEngine;

public class CmdPlayerRush : CmdBase
{
    public const string defaultPlayerRushBuffId = "Rush";

    //time
    public float time = 1f;

    //buff id
    public string buffId = defaultPlayerRushBuffId;
    
    public float forwardSpeed = 0f;
    public float upwardSpeed = 0f;
    public float timeScale = 0f;
    public bool enableOverrideTimeScale = false;
    public float overrideTimeScale;
    public AnimActionID playerAction = AnimActionID.None;

    protected override void OnDo()
    {
        if (AnimActionID.None != playerAction) Player.main.animCtrl.PlayAction(playerAction);

        // The callbacks read this component's fields when they run, so changing the fields
        // mid-buff makes the end not cancel the begin.
        PlayerBuff.Add(time
            , () => {
                // Additive, so boosts from other sources combine with this one and remain after it
                // ends.
                PlayerMotionOption.plusForwardSpeed += forwardSpeed;
                PlayerMotionOption.plusUpwardSpeed += upwardSpeed;
                PlayerMotionOption.plusTimeScale += timeScale;
                PlayerMotionOption.enableOverrideTimeScale = enableOverrideTimeScale;
                PlayerMotionOption.overrideTimeScale = overrideTimeScale;
            }
            , () => {
                PlayerMotionOption.plusForwardSpeed -= forwardSpeed;
                PlayerMotionOption.plusUpwardSpeed -= upwardSpeed;
                PlayerMotionOption.plusTimeScale -= timeScale;
                // Clears the override flag only if this buff may have set it; overrideTimeScale is
                // reset to negative infinity in every case.
                if (enableOverrideTimeScale) 
                {
                    PlayerMotionOption.enableOverrideTimeScale = false;
                }
                PlayerMotionOption.overrideTimeScale = float.NegativeInfinity;
            }
        , buffId, true);
    }
}
