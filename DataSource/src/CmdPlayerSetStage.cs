/*
 * Writes the configured stage number to the main Cat's stage.
 */
using UnityEngine;

public class CmdPlayerSetStage : CmdBase
{
	public int stage;

	protected override void OnDo()
	{
		Cat.main.stage = this.stage;
	}
}
