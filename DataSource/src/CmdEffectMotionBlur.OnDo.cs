using UnityEngine;

/// <summary>
/// The blur's run: it lasts time seconds from OnDo; drawing it (shader, blurAmount, extraBlur) is
/// the camera's part.
/// </summary>
public partial class CmdEffectMotionBlur
{
    public bool isBlurring { get; private set; }

    protected override void OnDo()
    {
        isBlurring = true;
        this.WaitCall(() => isBlurring = false, time);
    }
}
