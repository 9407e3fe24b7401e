using UnityEngine;

public class CmdPlayerControl : CmdBase {
    public ControlMask enable = ControlMask.all;

    protected override void OnDo()
    {
        // Replaces the whole control mask; the default enables everything.
        Player.main.motion.controlMask = enable;
    }
}
