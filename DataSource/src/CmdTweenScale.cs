/*
 * Reuses every setting and realTime from CmdTweenRotate, but OnDo scales the object instead of
 * rotating it. Add passes value as an amount to add, while From and To pass it as the scale to
 * animate from or to.
 */
using UnityEngine;

public class CmdTweenScale : CmdTweenRotate
{
	protected override void OnDo()
	{
        GameObject targetObject = target != null ? target : gameObject;
        switch (mode)
        {
            case Mode.Add:
                // ScaleAdd adds value to the current scale over realTime seconds.
                iTween.ScaleAdd(targetObject,
                    iTween.Hash("amount", value,
                    "time", realTime,
                    "looptype", loopType,
                    "easetype", easeType));
                break;

            case Mode.From:
                iTween.ScaleFrom(targetObject,
                    iTween.Hash("scale", value,
                    "time", realTime,
                    "looptype", loopType,
                    "easetype", easeType));
                break;

            case Mode.To:
                iTween.ScaleTo(targetObject,
                    iTween.Hash("scale", value,
                    "time", realTime,
                    "looptype", loopType,
                    "easetype", easeType));
                break;
        }
	}
}
