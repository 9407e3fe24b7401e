/*
 * Reuses the tween settings of CmdTweenRotate to move the target, or this object, with iTween in
 * add, from or to mode.
 */
using UnityEngine;

public class CmdTweenMove : CmdTweenRotate
{
    protected override void OnDo()
    {
        var target = (this.target != null) ? this.target : gameObject;
        switch (mode)
        {
            case Mode.Add:
                // Add moves by value as an offset; From starts at value and returns; To ends at
                // value.
                iTween.MoveAdd(target, iTween.Hash("amount", value, "time", realTime, "looptype", loopType, "easetype", easeType));
                break;
            case Mode.From:
                iTween.MoveFrom(target, iTween.Hash("position", value, "time", realTime, "looptype", loopType, "easetype", easeType));
                break;
            case Mode.To:
                iTween.MoveTo(target, iTween.Hash("position", value, "time", realTime, "looptype", loopType, "easetype", easeType));
                break;
        }
    }
}
