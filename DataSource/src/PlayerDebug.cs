/*
 * Keyboard shortcuts for testing the main Player. P sends "Do" to shieldCmd, and U, S, R and T
 * toggle role states. The move, jump and wallow keys, remappable in the inspector, forward input
 * to Player.main.motion.
 */
using UnityEngine;

public class PlayerDebug : MonoBehaviour
{
    public GameObject shieldCmd;

    public KeyCode leftMove  = KeyCode.LeftArrow;
    public KeyCode rightMove = KeyCode.RightArrow;
    public KeyCode jump      = KeyCode.UpArrow;
    public KeyCode wallow    = KeyCode.DownArrow;

    public KeyCode addShield = KeyCode.P;

	void Update()
    {
        if( Input.GetKeyDown( addShield ) )
        {
            // SendMessage calls Do on every script attached to shieldCmd.
            shieldCmd.SendMessage( "Do" );
        }

		if( Input.GetKeyDown( KeyCode.U ) )
		{
 			if( RoleState.Run == Player.main.state )
			 {
				Player.main.state = RoleState.Fly;
			 }
			 else
			 {
				// From any state other than Run, U asks a PlayerStateFly under the player to
				// SafeExit instead of setting the state; without one, nothing happens.
				PlayerStateFly flyState = Player.main.GetComponentInChildren<PlayerStateFly>();

				if( null != flyState  )
					flyState.SafeExit();
			 }
		}

		// S, R and T each switch Run to their own state and any other state back to Run. The
		// checks run in order, so pressing U and S in the same frame ends in Run.
		if( Input.GetKeyDown( KeyCode.S ) )
		{
			if( Player.main.state == RoleState.Run )
			{
				Player.main.state = RoleState.StartFly;
			}
			else
			{
				Player.main.state = RoleState.Run;
			}
		}

		if( Input.GetKeyDown( KeyCode.R ) )
		{
			if( Player.main.state == RoleState.Run )
			{
				Player.main.state = RoleState.RisingFly;
			}
			else
			{
				Player.main.state = RoleState.Run;
			}
		}

		if( Input.GetKeyDown( KeyCode.T ) )
		{
			if( Player.main.state == RoleState.Run )
			{
				Player.main.state = RoleState.Robot;
			}
			else
			{
				Player.main.state = RoleState.Run;
			}
		}

		if( Input.GetKeyDown( leftMove ) )
		{
			Player.main.motion.InputMoveLeft();
		}

		if( Input.GetKeyDown( rightMove ) )
		{
			Player.main.motion.InputMoveRight();
		}

		if( Input.GetKeyDown( jump ) )
		{
			Player.main.motion.InputJump();
		}

		if( Input.GetKeyDown( wallow ) )
		{
			Player.main.motion.InputWallow();
		}
	}
}
