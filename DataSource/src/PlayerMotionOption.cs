/*
 * Static movement tweaks read by CalcTimeScale: an enabled override replaces the motion scale,
 * plusTimeScale is added otherwise, and Clear restores all defaults.
 */
using UnityEngine;

public static class PlayerMotionOption
{
    public static float plusTimeScale;
    public static float plusForwardSpeed;
    public static float plusUpwardSpeed;

    public static bool enableOverrideTimeScale;
    public static float overrideTimeScale = float.NegativeInfinity;


    public static void Clear()
    {
        plusTimeScale = 0;
        plusUpwardSpeed = 0;
        plusForwardSpeed = 0;

        enableOverrideTimeScale = false;
        overrideTimeScale = float.NegativeInfinity;
    }
}
