/*
 * Sends message to the object found by name, skipping when none is found.
 */
using UnityEngine;

public class CmdSendMessage : CmdBase
{
	public string target;

	public string message;

	protected override void OnDo()
	{
		var go = GameObject.Find(target);
		if (null != go)
		{
			go.SendMessage(message);
		}
	}
}
