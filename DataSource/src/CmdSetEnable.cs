/*
 * Enables or disables the target behaviour according to targetEnabled.
 */
using UnityEngine;

public class CmdSetEnable : CmdBase {
	public Behaviour target;
	public bool targetEnabled = true;

    protected override void OnDo()
    {
        target.enabled = targetEnabled;
    }
}
