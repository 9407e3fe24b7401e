/*
 * Enters the configured map through the street manager when run.
 */
using UnityEngine;
using static Level;

public class CmdEnterMap : CmdBase {
	public MapSource map;

	protected override void OnDo()
	{
		StreetMngr.Enter(map);
	}
}
