/*
 * Resumes a paused game through the game controller when run.
 */
using UnityEngine;

public class CmdGameResume : CmdBase
{
    protected override void OnDo()
    {
        Game.ctrl.GameResume();
    }
}
