/*
 * Shows guide views by cloning prefabs under the single GuideViewCtrl found in the scene, which is
 * looked up on first use and cached in a static. LoadView clears earlier views first, so only the
 * latest set remains. Update's inspector toggles run one load of debugPrefab or one clear and then
 * reset themselves.
 */
using UnityEngine;

public class GuideViewCtrl : MonoBehaviour
{
    public GameObject[] debugPrefab;
    public bool debugLoad;
    public bool debugClear;
    private static GuideViewCtrl m_main;
    private Transform m_viewRoot;
    public void Update()
    {
        if (debugLoad)
        {
            debugLoad = !debugLoad;
            LoadView(debugPrefab);
        }
        if (debugClear)
        {
            debugClear = !debugClear;
            ClearView();
        }
    }

    public static void LoadView(params GameObject[] viewPrefabs)
    {
        ClearView();
        Transform tf = main.transform;
        for (int i = 0; i < viewPrefabs.Length; i++)
        {
            CreateUtility.CloneTo(viewPrefabs[i], tf);
        }
    }

    public static void ClearView()
    {
        ExtendTransformClear.Clear(main.transform);
    }

    public static GuideViewCtrl main
    {
        get
        {
            if (null == m_main)
            {
                m_main = GameObject.FindObjectOfType<GuideViewCtrl>();
            }
            return m_main;
        }
    }
}
