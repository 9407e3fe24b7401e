/*
 * Calls SafeExit on the assigned fly state of the player.
 */
using UnityEngine;

public class CmdEnableSafeFly : CmdBase{
	public PlayerStateFly target;

	protected override void OnDo()
	{
		target.SafeExit();
	}
}
