/*
 * Plays target's Animation, or this object's own; an empty aniName plays the default clip.
 */
using UnityEngine;

public class CmdPlayAni : CmdBase {
    public string aniName;

	public Animation target;

	protected override void OnDo() {
        var anim = target ? target : animation;
        if (string.IsNullOrEmpty(aniName)) {
			anim.Play();
		} else {
			anim.Play(aniName);
		}
	}
}
