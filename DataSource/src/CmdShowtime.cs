/*
 * Plays the default clip of the first Animation found on this object or below.
 */
using UnityEngine;

//动画表演
public class CmdShowtime : CmdBase {

	protected override void OnDo() {
        var anim = gameObject.GetComponentInChildren<Animation>();
        if (null != anim)
        {
            anim.Play();
        }
	}
}
