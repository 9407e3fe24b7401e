/*
 * Shared background view with a back button and a pop-out shortcut menu. Start builds eight menu
 * entries from a prefab under menuParent and binds every child UIAnchor and UIStretch to the UI
 * camera for this layer, retrying from Update while no camera is found. The mask's active state
 * marks the menu as open: ShowMenu activates it and plays the tween forward, HideMenu plays the
 * tween in reverse, and MenuAniFinished deactivates the mask and the list only when the reverse
 * run ends.
 */
using System.Collections.Generic;
using UnityEngine;

public class CommonBgView : MonoBehaviour
{
    /// <summary>
    /// Number of shortcut entries built; each entry receives its index, 0 to 7, through SetInfo.
    /// </summary>
    private const int MAX_MENU_COUNT = 8;

    public GameObject menuPrefab;
    public GameObject menuParent;
    public GameObject menuList;
    public GameObject mask;

    private List<GameObject> m_listMenu = new List<GameObject>();
    private Camera uiCamera;

    void Start ()
    {
        LoadData();
        SetCamera();
    }

    void Update()
    {
        // Retried every frame until a camera for this layer is found, because the anchors and
        // stretches need it.
        if (uiCamera == null)
        {
            SetCamera();
        }
    }

    void OnDestroy ()
    {
        for (int i = 0; i < m_listMenu.Count; ++i)
        {
            // Destroy is deferred and only valid in play mode, so DestroyImmediate is used in the
            // editor.
            if (Application.isPlaying)
                Destroy(m_listMenu[i]);
            else
                DestroyImmediate(m_listMenu[i]);
        }

        m_listMenu.Clear();
    }

    void SetCamera()
    {
        uiCamera = NGUITools.FindCameraForLayer(gameObject.layer);
        UIAnchor[] anchor = gameObject.GetComponentsInChildren<UIAnchor>();
        UIStretch[] stretch = gameObject.GetComponentsInChildren<UIStretch>();

        foreach (UIAnchor a in anchor)
        {
            a.uiCamera = uiCamera;
            a.enabled = true;
        }

        foreach (UIStretch s in stretch)
        {
            s.uiCamera = uiCamera;
            s.enabled = true;
        }
    }

    void LoadData()
    {
        for (int i = 0; i < MAX_MENU_COUNT; ++i)
        {
            GameObject ins = Instantiate(menuPrefab) as GameObject;
            // The local transform is reset after parenting, so each entry sits at the parent's
            // origin with unit scale.
            ins.transform.parent = menuParent.transform;
            ins.transform.localPosition = Vector3.zero;
            ins.transform.localRotation = Quaternion.identity;
            ins.transform.localScale = Vector3.one;

            m_listMenu.Add(ins);

            ins.GetComponent<ShortcutMenuUnit>().SetInfo(i);
        }
    }

    void ShowMenu()
    {
        mask.SetActive(true);
        menuList.SetActive(true);
        menuList.GetComponent<TweenPosition>().PlayForward();
    }

    void HideMenu()
    {
        menuList.GetComponent<TweenPosition>().PlayReverse();

        // Entries are reset while the reverse tween plays; the mask and the list stay active until
        // MenuAniFinished.
        foreach (GameObject g in m_listMenu)
        {
            g.GetComponent<ShortcutMenuUnit>().ResetState();
        }
    }

    //返回按钮点击回调
    public void OnBackClick()
    {
        // A depth above 2 steps up one level, a depth of 2 exits to the main menu, and a depth of
        // 1 or less does nothing.
        if (SingleBehaviour<UINavigation>.main.depth > 2)
        {
            SingleBehaviour<UINavigation>.main.Open("..");
        }
        else if (SingleBehaviour<UINavigation>.main.depth > 1)
        {
            Game.ctrl.ExitToMenu();
        }
    }

    public void OnMenuClick()
    {
        // While the closing tween runs the mask is still active, so a click then hides the menu
        // again instead of reopening it.
        if (mask.activeInHierarchy)
        {
            HideMenu();
        }
        else
        {
            ShowMenu();
        }
    }

    public void MenuAniFinished()
    {
        // Called at the end of both directions; only the end of a reverse run deactivates the mask
        // and the list.
        if (menuList.GetComponent<TweenPosition>().direction == AnimationOrTween.Direction.Reverse)
        {
            mask.SetActive(false);
            menuList.SetActive(false);
        }
    }
}
