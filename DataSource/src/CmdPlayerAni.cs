using UnityEngine;

public class CmdPlayerAni : CmdBase {
    public AnimStateID mode = AnimStateID.Die1;

	protected override void OnDo()
	{
		// Overwrites the player's animation state; the default is Die1.
		Player.main.animCtrl.state = mode;
    }
}
