/*
 * A RobotCrash where each destroyed target takes hitConsumeTime seconds off the linked effect, and
 * its own destruction starts player invisibility.
 */
using UnityEngine;

public class ShieldLogic : RobotCrash
{
    public PlayerEffect playerEffect;
    public float invisibleTime;
    public float hitConsumeTime = 7;

    void OnDestroy()
    {
        Player.main.StartInvisible(invisibleTime);
    }

    protected override void OnDestroyTarget(Collider collider)
    {
        base.OnDestroyTarget(collider);
        playerEffect.time -= hitConsumeTime;
    }
}
