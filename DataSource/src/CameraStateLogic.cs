/*
 * Keeps the target camera off in the menu and on in every other game state.
 */
using UnityEngine;

public class CameraStateLogic : MonoBehaviour
{
    public Camera target;

    void Update()
    {
        target.enabled = Game.gameState != GameState.Menu;
    }
}
