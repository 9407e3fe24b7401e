/*
 * Finds the scene's LevelMngr and selects a level by name.
 */
using UnityEngine;

public class CmdSetLevel : CmdBase {
	public string levelName;

	protected override void OnDo()
	{
		FindObjectOfType<LevelMngr>().SetLevelByName(levelName);
	}
}
