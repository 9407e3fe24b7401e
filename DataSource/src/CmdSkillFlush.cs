/*
 * Flushes the user's skill controller held by the item manager.
 */
using UnityEngine;

public class CmdSkillFlush : CmdBase {
	protected override void OnDo()
    {
        User.main.itemMngr.skillCtrl.Flush();
	}
}
