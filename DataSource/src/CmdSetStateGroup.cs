/*
 * Switches the target state group to the named state.
 */
using UnityEngine;

public class CmdSetStateGroup : CmdBase {
	public StateGroup target;
	public string state;

	protected override void OnDo()
	{
		target.state = state;
	}
}
