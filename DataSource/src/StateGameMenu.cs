/*
 * Entering the menu state clears the instance pool and starts an asynchronous game reset.
 */
using UnityEngine;

public class StateGameMenu : MonoBehaviour
{
    private void OnEnable()
    {
        InstancePool.Clear();
        Game.ResetGameAsync();
    }
}
