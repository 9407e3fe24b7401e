/*
 * When CmdBase runs OnDo, this command starts an iTween rotation on target, or on its own
 * GameObject when target is null. Mode picks the call: RotateAdd treats value as an amount to add,
 * while RotateFrom and RotateTo treat it as a rotation. The duration can be scaled by the game's
 * motion time scale.
 */
using UnityEngine;

public class CmdTweenRotate : CmdBase
{
    public enum Mode
    {
		From,
		To,
        Add,
	}

    public GameObject target = null;
    public Mode mode = Mode.Add;
    public bool useGameTime = true;
    public float time = 1.0f;
    public iTween.LoopType loopType = iTween.LoopType.none;
    public iTween.EaseType easeType;
    public Vector3 value;

    protected float realTime
    {
        get
        {
            // With useGameTime set, time is divided by the motion time scale. For example, a time
            // of 1 with a scale of 2 gives a 0.5 second tween.
            return useGameTime ? time / CalcTimeScale.currentMotionTimeScale : time;
        }
    }
	
	protected override void OnDo()
	{
        // Unity's overloaded != treats a destroyed target as null, so the command then falls back
        // to this object.
        GameObject targetObject = target != null?target:gameObject;
        switch(mode)
        {
            case Mode.Add:
                iTween.RotateAdd(targetObject,
                    iTween.Hash("amount", value,
                    "time",realTime,
                    "looptype",loopType,
                    "easetype",easeType));
                break;

            case Mode.From:
                iTween.RotateFrom(targetObject,
                    iTween.Hash("rotation", value,
                    "time", realTime,
                    "looptype", loopType,
                    "easetype", easeType));
                break;

            case Mode.To:
                iTween.RotateTo(targetObject,
                    iTween.Hash("rotation", value,
                    "time", realTime,
                    "looptype", loopType,
                    "easetype", easeType));
                break;
        }
	}
}
