/*
 * Starts the game through the static Game entry point when run.
 */
using UnityEngine;

public class CmdGameStart : CmdBase
{
    protected override void OnDo()
    {
        Game.StartGame();
    }
}
