// Stand-in for NGUI's helper classes NGUITools and NGUIMath, written from how the game calls them:
// the UI sound volume, the camera that draws a layer, and the bounds of the widgets under a
// transform (each widget a width x height rectangle centred on its transform).
using UnityEngine;

public static class NGUITools
{
    /// <summary>Volume of UI sounds, 0 to 1.</summary>
    public static float soundVolume = 1f;

    /// <summary>The first camera whose culling mask includes the layer, or null.</summary>
    public static Camera FindCameraForLayer(int layer)
    {
        int mask = 1 << layer;
        foreach (Camera camera in Object.FindObjectsOfType<Camera>())
        {
            if ((camera.cullingMask & mask) != 0)
            {
                return camera;
            }
        }
        return null;
    }
}

public static class NGUIMath
{
    /// <summary>Box around every widget under root (root included), in root's local space.</summary>
    public static Bounds CalculateRelativeWidgetBounds(Transform root)
    {
        UIWidget[] widgets = root.GetComponentsInChildren<UIWidget>();
        if (widgets.Length == 0)
        {
            return new Bounds(Vector3.zero, Vector3.zero);
        }
        Matrix4x4 toRoot = root.worldToLocalMatrix;
        Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
        Vector3 max = new Vector3(float.MinValue, float.MinValue, float.MinValue);
        foreach (UIWidget widget in widgets)
        {
            Matrix4x4 toWorld = widget.transform.localToWorldMatrix;
            float halfWidth = widget.width * 0.5f;
            float halfHeight = widget.height * 0.5f;
            for (int corner = 0; corner < 4; ++corner)
            {
                Vector3 local = new Vector3(corner < 2 ? -halfWidth : halfWidth, corner % 2 == 0 ? -halfHeight : halfHeight, 0f);
                Vector3 p = toRoot.MultiplyPoint(toWorld.MultiplyPoint(local));
                min = new Vector3(Mathf.Min(min.x, p.x), Mathf.Min(min.y, p.y), Mathf.Min(min.z, p.z));
                max = new Vector3(Mathf.Max(max.x, p.x), Mathf.Max(max.y, p.y), Mathf.Max(max.z, p.z));
            }
        }
        return new Bounds((min + max) * 0.5f, max - min);
    }
}
