/*
 * Loads the named scene through SceneLauncher, passing null as the second argument.
 */
using UnityEngine;

public class CmdLoadScene : CmdBase {
	public string sceneName;

	protected override void OnDo() {
		SceneLauncher.Load(sceneName, null);
	}
}
