/*
 * Uses the collider hit recorded by EventTouch to start a TweenMoveToTarget, moving either this
 * side toward the hit or the hit toward this.
 */
using UnityEngine;

public class CmdTweenMoveToHit : CmdBase {
	public bool swap;
	public float time;
	public GameObject target;

    public bool useGameTime = true;

	protected override void OnDo()
	{
		var coll = GetComponent<EventTouch>().hit;
		if(null != coll)
		{
			// With swap set, the target, or the hit object, moves toward this transform.
			if(swap)
            {
                var t = (target != null) ? target : coll.gameObject;
				var tmt = t.AddComponent<TweenMoveToTarget>();
				tmt.target = transform;
				tmt.time = time;
			}
			else
            {
                var t = (target != null) ? target : gameObject;
				var tmt = t.AddComponent<TweenMoveToTarget>();
				tmt.target = coll.transform;
				tmt.time = time;
			}
		}
	}
}
