/*
 * Tweens this object's scale to the target over time seconds using iTween.
 */
using UnityEngine;

public class CmdScaleTo : CmdBase {
	public float time;
	
	public Vector3 scale;

    protected override void OnDo()
    {
        iTween.ScaleTo(gameObject, scale, time);
    }
}
