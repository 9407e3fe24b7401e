/*
 * Leaves the game for the menu through the game controller.
 */
using UnityEngine;

public class CmdGameMenu : CmdBase
{
    protected override void OnDo()
    {
        Game.ctrl.ExitToMenu();
    }
}
