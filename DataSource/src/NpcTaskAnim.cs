/*
 * Starts the base hold timer, then plays the configured action on the NPC's animator.
 */
using UnityEngine;

public class NpcTaskAnim : NpcTask
{
    public AnimActionID act;

    protected override void OnEnable()
    {
        base.OnEnable();
        npc.animCtrl.PlayAction(act);
    }
}
