/*
 * Shares a sprite's on-screen rectangle between UI elements through a static dictionary keyed by
 * UIGlobalMask. In Send mode, a mark writes its sprite's rectangle in screen coordinates each
 * frame. In Recv mode, it reads the rectangle for its key and resizes and moves its own sprite to
 * match, converting through its camera and the sprite's parent transform. It also runs in edit
 * mode, and UIMaskFrame reads the same store through GetRecvRect.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class UIMark : MonoBehaviour
{
    class GlobalMaskLibrary
    {
        /// <summary>
        /// Each value holds screen coordinates, with x and y for the top-left corner and z and w
        /// for the bottom-right. Being static, the store is shared by every mark.
        /// </summary>
        private static Dictionary<UIGlobalMask, Vector4> m_dict = new Dictionary<UIGlobalMask, Vector4>();
        public static bool Has(UIGlobalMask key)
        {
            return m_dict.ContainsKey(key);
        }

        public static Vector4 Get(UIGlobalMask key)
        {
            if (m_dict.ContainsKey(key))
                return m_dict[key];
            // Callers check Has first, so this fallback is not used by the code here.
            return Vector4.one;
        }

        public static void Set(UIGlobalMask key, Vector4 pos)
        {
            if (m_dict.ContainsKey(key))
            {
                m_dict[key] = pos;
            }
            else
            {
                m_dict.Add(key, pos);
            }
        }
    }
    public Camera uiCamera;
    public UISprite target;
    public SyncMode mode;
    public UIGlobalMask key;
    public enum SyncMode
    {
        None,
        Send,
        Recv,
    }

    public enum UIGlobalMask
    {
        Unknown,
        Mask1,
        Mask2,
        Mask3,
        Mask4,
        Mask5,
        Mask6,
    }

    void Start()
    {
        // Falls back to a camera found up the parent chain and a sprite on the same object.
        if (null == uiCamera)
        {
            uiCamera = AutoMountCamera(transform);
        }
        if (null == target)
        {
            target = GetComponent<UISprite>();
        }
    }

    public static Camera AutoMountCamera(Transform transform)
    {
        return transform.GetComponentUpward<Camera>();
    }

    public void Update()
    {
        // An Unknown key disables sharing. A receiver may see this frame's or the previous frame's
        // rectangle, depending on the order in which Update runs.
        if (key != UIGlobalMask.Unknown && target != null)
        {
            switch (mode)
            {
                case SyncMode.Send:
                    GlobalMaskLibrary.Set(key, GetGlobalPosition());
                    break;
                case SyncMode.Recv:
                    if (GlobalMaskLibrary.Has(key))
                    {
                        SetGlobalPosition(GlobalMaskLibrary.Get(key));
                    }
                    break;
                default:
                    //do nothing
                    break;
            }
        }
    }

    /// <summary>
    /// Lets components without a UIMark read a shared rectangle into their own parent space; when
    /// the key has no entry, it returns false with an empty rect.
    /// </summary>
    public static bool GetRecvRect(UIGlobalMask key, Camera cam, Transform parent, out Rect result)
    {
        if (GlobalMaskLibrary.Has(key))
        {
            result = ToLocal(cam, parent, GlobalMaskLibrary.Get(key));
            return true;
        }
        result = new Rect();
        return false;
    }

    public Vector4 GetGlobalPosition()
    {
        return ToGlobal(GetRect());
    }

    public void SetGlobalPosition(Vector4 pos)
    {
        SetRect(ToLocal(pos));
    }

    private Rect GetRect()
    {
        // x and y hold the sprite's local position, which ToGlobal treats as the sprite's center.
        return new Rect
        {
            x = target.transform.localPosition.x,
            y = target.transform.localPosition.y,
            width = target.width,
            height = target.height
        };
    }

    private void SetRect(Rect rect)
    {
        // Truncates toward zero, so 99.7 becomes 99.
        target.width = ToInt(rect.width);
        target.height = ToInt(rect.height);
        target.transform.localPosition = new Vector3(ToInt(rect.x), ToInt(rect.y));
    }

    private static int ToInt(float value)
    {
        return (int)value;
    }

    private Vector4 ToGlobal(Rect local)
    {
        Matrix4x4 localToWorldMatrix = target.transform.parent.localToWorldMatrix;
        // Local y points up, so the top-left corner is half the size left and up from the center.
        // A 100 by 40 sprite at (0,0) gives (-50,20) and (50,-20) before projecting to screen.
        Vector2 p1 = new Vector2(local.x - local.width / 2f, local.y + local.height / 2f);
        p1 = uiCamera.WorldToScreenPoint(localToWorldMatrix.MultiplyPoint(p1));

        Vector2 p2 = new Vector2(local.x + local.width / 2f, local.y - local.height / 2f);
        p2 = uiCamera.WorldToScreenPoint(localToWorldMatrix.MultiplyPoint(p2));
        return new Vector4(p1.x, p1.y, p2.x, p2.y);
    }

    private Rect ToLocal(Vector4 world)
    {
        return ToLocal(uiCamera, target.transform.parent, world);
    }

    private static Rect ToLocal(Camera cam, Transform parent, Vector4 world)
    {
        Matrix4x4 worldToLocalMatrix = parent.worldToLocalMatrix;
        Vector2 pTopLeft = new Vector2(world.x, world.y);
        // Screen corners go back through the camera to world space, then into the parent's local
        // space.
        pTopLeft = worldToLocalMatrix.MultiplyPoint(cam.ScreenToWorldPoint(pTopLeft));

        Vector2 pBottomRight = new Vector2(world.z, world.w);
        pBottomRight = worldToLocalMatrix.MultiplyPoint(cam.ScreenToWorldPoint(pBottomRight));

        var localRect = new Rect();
        // Inverse of ToGlobal: corners (-50,20) and (50,-20) give width 100, height 40 and center
        // (0,0).
        localRect.width = pBottomRight.x - pTopLeft.x;
        localRect.height = pTopLeft.y - pBottomRight.y;
        localRect.x = pTopLeft.x + localRect.width / 2f;
        localRect.y = pTopLeft.y - localRect.height / 2f;
        return localRect;
    }
}
