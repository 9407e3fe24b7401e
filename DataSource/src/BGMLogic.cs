/*
 * Each frame sets BGMMngr's track from the game state: main UI music in Menu and Finish, the
 * current level's track otherwise.
 */
using UnityEngine;

public class BGMLogic : MonoBehaviour
{
    void Update()
    {
        switch (Game.gameState)
        {
            case GameState.Menu:
            case GameState.Finish:
                BGMMngr.main.index = BGMIndex.MainUI;
                break; ;
            default:
                BGMMngr.main.index = BGMMngr.currentLevelBGM;
                break;
        }
    }
}
