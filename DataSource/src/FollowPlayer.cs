/*
 * Snaps this object onto the main player's position each frame while the game state is Run and a
 * player exists.
 */
using UnityEngine;

public class FollowPlayer : MonoBehaviourEx 
{
	void Update()
    {
        if(Game.gameState == GameState.Run)
        {
            Player player = Player.main;
            if (null != player)
            {
                transform.position = player.transform.position;
            }
        }
	}
}
