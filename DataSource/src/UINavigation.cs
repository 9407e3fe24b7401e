/*
 * Keeps a tree of UINavigationPage objects under root, with one current page whose views are
 * loaded as assets. Open resolves a path to a page and starts ChangePage. ChangePage may cover the
 * swap with a black fade, destroys the old page's views, loads the new page's views in order and
 * only then marks the page as current. Start opens the root page.
 */
using UnityEngine;
using System.Collections;

public class UINavigation : SingleBehaviour<UINavigation>
{
    private static UINavigation m_main = null;

    static public bool IsMainMenu
    {
        get
        {
            // With no instance, both this and IsOtherMenu report true.
            if (null == main)
            {
                return true;
            }
            else
            {
                // True while the game is in the menu state and the current page is the root page.
                return main.IsMenu && main.m_current == main.root;
            }
        }
    }

    /// <summary>
    /// True in the menu state on any page but the root; any exception while reading main is
    /// swallowed and treated as "in a menu".
    /// </summary>
    static public bool IsOtherMenu
    {
        get
        {
            try
            {
                if (null == main)
                {
                    return true;
                }
                else
                {
                    return main.IsMenu && main.m_current != main.root;
                }
            }
            catch
            {
                // 不在主菜单
                return true;
            }
        }
    }

    #region -- Exported field --
    [SerializeField]
    UINavigationPage root;

    #endregion

    #region -- Public property --

    public bool IsMenu
    {
        get
        {
            return Game.gameState == GameState.Menu;
        }
    }

    public void Open(string path)
    {
        UINavigationPage target = FindPage(path);
        Debug.Log(null != target ? target.ToString() : "Null");
        StartCoroutine(ChangePage(target));
    }
    #endregion

    #region -- Monobehaviour function --

    public int depth
    {
        get
        {
            // m_current must be root or below it; the loop follows parents until it reaches root,
            // so root gives 1 and a direct child of root gives 2.
            int layer = 0;
            // Stack layer from current to root
            for (var trans = m_current.transform; trans != root.transform; trans = trans.parent)
            {
                layer++;
            }
            return layer + 1;
        }
    }

    void Start()
    {
        Open("/");
    }
    #endregion

    #region -- Private function --
    /// <summary>
    /// 词法分析器
    /// </summary>
    /// <param name="path">Path.</param>
    UINavigationPage FindPage(string path)
    {
        // Accepted forms are "/" for root, ".." for the parent of the current page (root stays
        // root), "/a/b" searched from root, and a bare name or path searched under the current
        // page. A missing node, or one without a UINavigationPage, yields null.
        path = path.Trim();
        // start search string
        if (path == "/")
        {
            // root
            return root;
        }
        else
        {
            Transform childTrans;
            // complete search string
            // Relative path
            if (path == "..")
            {
                //返回上层
                if(m_current != root)
                    childTrans = m_current.transform.parent;
                else
                    childTrans = root.transform;
            }
            else if (path.StartsWith("/"))
            {
                path = path.Substring(1);
                // After the leading slash is stripped, "/a/b" becomes "a/b", which FindChild
                // follows as a path of child names.
                childTrans = root.transform.FindChild(path);
            }
            else   // 直接查找子节点
            {
                Debug.Log("???path=" + path);
                childTrans = m_current.transform.FindChild(path);
            }
            // Path searching
            if (null != childTrans)
            {
                return childTrans.gameObject.GetComponent<UINavigationPage>();
            }
            return null;
        }
    }

    public UINavigationPage m_current;
    ViewLoader currentLoader;

    IEnumerator ChangePage(UINavigationPage page)
    {
        //如果当前页面与跳转页面相同，则不跳转
        if (m_current != null && page.gameObject.name == m_current.gameObject.name)
        {
            Debug.Log(">>>>>>>>>>>>>>>>>>>>>>page.gameObject.name=" + page.gameObject.name + " m_current.gameObject.name=" + m_current.gameObject.name);
            yield break;
        }
        // Get current Loader
        var oriLoader = currentLoader;

        // Check whether this change needs fade animation
        bool fadeInOut = CheckFadeInOut(page);

        // Change page
        if (fadeInOut)
        {
            UIAssetLoading.main.OpenBlack();
        }
        if (null != oriLoader)
        {
            // The old views are destroyed before the new ones load, while the black cover, if any,
            // is up.
            oriLoader.Close();
            oriLoader = null;
        }
        currentLoader = new ViewLoader(transform, page.views);
        // m_current changes only after every view has loaded, so FindPage and depth keep using the
        // old page in the meantime.
        yield return StartCoroutine(currentLoader.Open());
        if (fadeInOut)
        {
            UIAssetLoading.main.CloseBlack();
        }
        // Mark current page
        m_current = page;
    }

    bool CheckFadeInOut(UINavigationPage page)
        {
        // Fades when the page being left is fadeOut or fadeInOut, or the page being entered is
        // fadeIn or fadeInOut. For example, fadeIn to None gives false, and None to fadeIn gives
        // true.
        bool answer = false;
        if (null != m_current)
        {
            answer = answer || m_current.persentMode == UINavigationPage.PersentMode.fadeOut || m_current.persentMode == UINavigationPage.PersentMode.fadeInOut;
        }
        answer = answer || page.persentMode == UINavigationPage.PersentMode.fadeIn || page.persentMode == UINavigationPage.PersentMode.fadeInOut;
        return answer;
    }
    #endregion

    #region -- Internal class --
    public class ViewLoader
    {
        Transform viewNode;
        public string[] views { get; private set; }

        public ViewLoader(Transform parent, string[] viewNames)
        {
            // Each loader owns a fresh View Node under the navigation object; Close destroys that
            // node and with it every view loaded into it.
            viewNode = new GameObject().transform;
            viewNode.name = "View Node";
            viewNode.parent = parent;
            MountUtility.Reset(viewNode);

            views = viewNames;
        }

        public void Close()
        {
            if (null != viewNode)
            {
                CreateUtility.Destroy(viewNode.gameObject);
                viewNode = null;
            }
        }

        public IEnumerator Open()
        {
            foreach (string viewName in views)
            {
                IAssetLoader loader = AssetBundleMngr.CreateByAlias(viewName);
                // Views load one after another, each coroutine hosted by the AssetBundleMngr
                // singleton because ViewLoader is not a MonoBehaviour.
                yield return SingleBehaviour<AssetBundleMngr>.main.StartCoroutine(loader.CreateTo(viewNode));
            }
        }
    }
    #endregion
}
