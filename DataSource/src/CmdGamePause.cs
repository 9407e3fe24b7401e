/*
 * Pauses the game through the game controller when run.
 */
using UnityEngine;

public class CmdGamePause : CmdBase
{
    protected override void OnDo()
    {
        Game.ctrl.GamePause();
    }
}
