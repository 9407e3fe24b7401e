using UnityEngine;

public class CmdTrace : CmdBase {

	public string text = string.Empty;

	protected override void OnDo() {
		// Logs text to the Unity console.
		Debug.Log(text);
	}
}
