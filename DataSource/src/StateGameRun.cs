/*
 * Entering the run state starts a standing player running; a player in any other state is left
 * unchanged.
 */
using UnityEngine;

public class StateGameRun : MonoBehaviour {

    private void OnEnable()
    {
        Debug.Log("[GameState]Enable Run");
        
        if (Player.main.state == RoleState.Stand)
            Player.main.state = RoleState.Run;
    }

    private void OnDisable()
    {
        Debug.Log("[GameState]Disable Run");
    }
}
