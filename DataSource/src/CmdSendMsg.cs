/*
 * Calls funcName on the target object through SendMessage.
 */
using UnityEngine;

public class CmdSendMsg : CmdBase {
	public GameObject target;
	public string funcName;

	protected override void OnDo()
	{
		target.SendMessage(funcName);
	}
}
