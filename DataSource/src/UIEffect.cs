/*
 * At Start, moves each renderer below this object to overrideLayer unless it is Layer.Unknown, and
 * sets each renderer's material render queue, 3200 by default.
 */
using UnityEngine;

public class UIEffect : MonoBehaviour
{
    public const int RenderQueueUIEffectLayer = 3200;

    public Layer overrideLayer = Layer.UI;

    public int renderQueue = RenderQueueUIEffectLayer;
    void Start()
    {
        Renderer[] renderers = GetComponentsInChildren<Renderer>();
        for (int i = 0; i < renderers.Length; i++)
        {
            if (overrideLayer != Layer.Unknown)
            {
                renderers[i].gameObject.layer = (int)overrideLayer;
            }
            renderers[i].material.renderQueue = renderQueue;
        }
    }
}
