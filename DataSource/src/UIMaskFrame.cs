/*
 * Sizes and places a mask frame to match the rectangle a UIMark sender publishes under uiMarkKey,
 * converted into this object's parent space. extendSize offsets only the position, and the base
 * Update then applies the size.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UIMaskFrame : UIMaskFrameBase
{
    public UIMark.UIGlobalMask uiMarkKey;
    public Camera uiCamera;
    public Vector2 extendSize = Vector2.zero;

    void Start()
    {
        if (null == uiCamera)
        {
            uiCamera = UIMark.AutoMountCamera(transform);
        }
    }

    protected override void Update()
    {
        Rect rect;
        if (uiMarkKey != UIMark.UIGlobalMask.Unknown
            && null != uiCamera
            && UIMark.GetRecvRect(uiMarkKey, uiCamera, transform.parent, out rect))
        {
            this.frameSize.x = rect.width;
            this.frameSize.y = rect.height;
            transform.localPosition = new Vector2(rect.x + extendSize.x, rect.y + extendSize.y);
        }

        // Runs even when no rectangle was received, reapplying the last frameSize.
        base.Update();
    }
}
