/*
 * Gives static access to three UI layers held on one UIViewCtrl found in the scene and cached on
 * first use.
 */
using UnityEngine;

public class UIViewCtrl : MonoBehaviour {
    #region static
    public static UIViewLayer GetLayer(UIViewLayerId layer)
    {
        switch (layer)
        {
            // Any id other than Top or Bottom, including Main, returns the main layer.
            case UIViewLayerId.Top: return topLayer;
            case UIViewLayerId.Bottom: return bottomLayer;
            case UIViewLayerId.Main:
            default: return mainLayer;
        }
    }
    /// <summary>
    /// Each accessor reads a serialized field of the cached instance, so a UIViewCtrl must exist in
    /// the scene.
    /// </summary>
    public static UIViewLayer mainLayer {
        get { return main.m_mainLayer; }
    }
    public static UIViewLayer topLayer {
        get { return main.m_topLayer; }
    }
    public static UIViewLayer bottomLayer {
        get { return main.m_bottomLayer; }
    }
    private static UIViewCtrl main {
        get {
            if (null == m_viewCtrl) {
                m_viewCtrl = FindObjectOfType<UIViewCtrl>();
            }
            return m_viewCtrl;
        }
    }
    private static UIViewCtrl m_viewCtrl = null;
    #endregion
    #region private
    [SerializeField]
    public UIViewLayer m_mainLayer;
    [SerializeField]
    public UIViewLayer m_topLayer;
    [SerializeField]
    public UIViewLayer m_bottomLayer;
    #endregion
}
