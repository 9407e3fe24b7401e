using UnityEngine;

public class CmdTell : CmdBase
{
	public TellID id;

	protected override void OnDo()
	{
		// Sends the tell id through EventTell.
		EventTell.NotifyTell(id);
	}
}
