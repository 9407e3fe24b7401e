/*
 * Turns each drag gesture into a single directional input. The first OnDrag after a release sorts
 * the drag by the sign of x and the slope y/x, then raises the matching InputControl event. If the
 * guide is waiting on that exact move and has no record of it yet, the handler also completes the
 * guide step and moves the player directly. OnDragEnd re-arms the handler and snaps dragTarget
 * back to its local origin.
 */
using UnityEngine;
using DataSource;

public class TestHand : MonoBehaviour
{
    public CmdGuideNext passGuideMoveLeft;
    public CmdGuideNext passGuideMoveRight;
    public CmdGuideNext passGuideMoveJump;
    public CmdGuideNext passGuideMoveWallow;
    public GameObject dragTarget;
    /// <summary>
    /// Set on the first OnDrag and cleared only in OnDragEnd, so each drag produces at most one
    /// direction, even when the free-move check returns early.
    /// </summary>
    private bool bPressed;

    private void OnDrag(Vector2 delta)
    {
        if (bPressed) return;
        bPressed = true;
        float k = 1.0f;
        // When x is exactly 0 the slope falls back to y itself: (0, 5) gives k = 5 and counts as
        // up, while (0, 0.5) gives k = 0.5 and matches no branch.
        if (delta.x != 0)
        {
            k = delta.y / delta.x;
        }
        else
        {
            k = delta.y / 1.0f;
        }
		if (Player.main != null && Player.main.isFreeMove) {
			return;
		}

        float x = delta.x;
        float y = delta.y;
        // A slope below 0.9999 in magnitude counts as horizontal: (-3, 1) gives k = -0.33 and goes
        // left.
        if ((x < 0 && k > -0.9999 && k <= 0) || (x < 0 && k < 0.9999 && k >= 0))
        {
            InputControl.Raise(InputControl.onLeft);
            if (!GuideCtrl.HasRecord(GuideID.MoveLeft) && GuideCtrl.currentID == GuideID.MoveLeft)
            {
                passGuideMoveLeft.Do();
                Player.main.motion.MoveLeft();
            }
        }
        else if ((x < 0 && k <= -0.9999) || (x >= 0 && k >= 0.9999))
        {
            InputControl.Raise(InputControl.onUp);
            if (!GuideCtrl.HasRecord(GuideID.MoveJump) && GuideCtrl.currentID == GuideID.MoveJump)
            {
                passGuideMoveJump.Do();
                Player.main.motion.Jump();
                Player.main.animCtrl.Trigger(AnimStateID.Jump1);
            }
        }
        else if ((x > 0 && k < 0.9999 && k >= 0) || (x > 0 && k > -0.9999 && k <= 0))
        {
            InputControl.Raise(InputControl.onRight);
            if (!GuideCtrl.HasRecord(GuideID.MoveRight) && GuideCtrl.currentID == GuideID.MoveRight)
            {
                passGuideMoveRight.Do();
                Player.main.motion.MoveRight();
            }
        }
        else if ((x < 0 && k >= 0.9999) || (x >= 0 && k <= -0.9999))
        {
            InputControl.Raise(InputControl.onDown);
            if (!GuideCtrl.HasRecord(GuideID.MoveWallow) && GuideCtrl.currentID == GuideID.MoveWallow)
            {
                passGuideMoveWallow.Do();
                Player.main.motion.Wallow();
                Player.main.animCtrl.Trigger(AnimStateID.Wallow);
            }
        }
    }   

    private void OnDragEnd(Vector2 delta)
    {
        dragTarget.transform.localPosition = new Vector3(0, 0, 0);
        bPressed = false;
    }
}
