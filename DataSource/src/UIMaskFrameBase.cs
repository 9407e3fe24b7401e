/*
 * Each frame, scales the mask transform to half of frameSize and sizes the frame sprite to
 * frameSize plus frameEdgeSize, truncated to whole pixels.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UIMaskFrameBase : MonoBehaviour
{
    public Transform mask;
    public UISprite frame;
    public Vector2 frameSize;
    public Vector2 frameEdgeSize;
    protected virtual void Update()
    {
        mask.localScale = frameSize / 2f;
        var imageSize = frameSize + frameEdgeSize;
        frame.SetDimensions((int)imageSize.x, (int)imageSize.y);
    }
}
