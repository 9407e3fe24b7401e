/*
 * Raises events on the target object; an unset target throws.
 */
using UnityEngine;

public class CmdCall : CmdBase {
    public GameObject target;

	protected override void OnDo() {
		if(null == target) { throw new System.NullReferenceException("CmdCall.target"); }

		EventBase.RaiseEvent(target);
	}
}
