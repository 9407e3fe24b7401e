/*
 * Drives the settings share panel. On start it loads the share title, description and link
 * strings, subscribes to Share's static app-check event, and asks the scene's Share component
 * whether each app in Share.PACKAGE_NAME is available. Matching icons are enabled and tinted
 * white, or disabled and greyed. Each share button passes the cached strings to the matching Share
 * method. Later asynchronous results only toggle icon colliders, and the handler is removed in
 * OnDestroy because the event is static.
 */
using UnityEngine;

public class SettingShareInfo : MonoBehaviour
{
    /// <summary>
    /// Indexed in step with Share.PACKAGE_NAME, so entry i must be the icon for package i and the
    /// array needs at least as many entries as that list.
    /// </summary>
    public  UISprite[]                 ArrAppIconSprite;
    
    #region 私有成员变量
    private Share                   m_share = null;
    string SNAPSHOT_PATH = string.Empty;

    private string m_title = string.Empty;
    private string m_desc = string.Empty;
    private string m_targetUrl = string.Empty;
    #endregion

    void Start()
    {
        Share.OnShareAppCheckResult += OnShareAppCheckResult;
        SNAPSHOT_PATH = Application.streamingAssetsPath + "/share.png";

        m_title = DataSource.CDataMngr.GetString("Share_Title_GameRecommend");
        m_desc = DataSource.CDataMngr.GetString("Share_Info_GameRecommend");
        m_targetUrl = DataSource.CDataMngr.GetString("Share_Url");

        // With no Share in the scene the probe loop is skipped and the icons keep the state they
        // were authored with.
        if (null != ShareCtrl)
        {
            //验证应用是否安装
            for (int i = 0; i < Share.PACKAGE_NAME.Length; i++)
            {
                int result = ShareCtrl.CheckAppIsAviliable(Share.PACKAGE_NAME[i]);
                Debug.Log("app result=" + result.ToString());
                // Only 1 counts as available; 0, which is returned for an empty package name, or
                // any other value greys the icon and blocks clicks.
                if (1 == result)
                {
                    ArrAppIconSprite[i].GetComponent<BoxCollider>().enabled = true;
                    ArrAppIconSprite[i].color = new Color(1, 1, 1);
                }
                else
                {
                    ArrAppIconSprite[i].GetComponent<BoxCollider>().enabled = false;
                    ArrAppIconSprite[i].color = new Color(0.5f, 0.5f, 0.5f);
                }
            }

        }
    }

    void OnDestroy()
    {
        Share.OnShareAppCheckResult -= OnShareAppCheckResult;
    }

    #region 自定义函数
    
    
    /// <summary>
    /// Searches the scene on each access until a Share is found, then reuses the cached one; share
    /// buttons need a Share present.
    /// </summary>
    private Share ShareCtrl
    {
        get
        {
            if (null == m_share)
            {
                m_share = FindObjectOfType(typeof(Share)) as Share;
            }
            return m_share;
        }
    }
    #endregion

    public void Close()
    {
        SingleBehaviour<UINavigation>.main.Open("..");
    }

    public void ShareToRenRen()
    {
        ShareCtrl.ShareToRenRen(m_title, m_desc, m_targetUrl);
    }

    public void ShareToSinaWeibo()
    {
        ShareCtrl.ShareToSinaWeibo(m_title, m_desc, m_targetUrl);
    }

    public void ShareToWeiXin()
    {
        // The WeiXin button here uses the webpage variant of the friends-circle share.
        ShareCtrl.ShareToFriendsCircleWebpage(m_title, m_desc, m_targetUrl);
    }
    
    public void ShareToTencentWeibo()
    {
        ShareCtrl.ShareToTencentWeibo(m_title, m_desc, m_targetUrl);
    }

    public void ShareToQQZone()
    {
        ShareCtrl.ShareToQQZone(m_title, m_desc, m_targetUrl);
    }

    public void ShareToYiXin()
    {
        ShareCtrl.ShareToYiXinWebPage(m_title, m_desc, m_targetUrl);
    }
    

    void OnShareAppCheckResult(string strPackageName, string strResult)
    {
        for (int i = 0; i < Share.PACKAGE_NAME.Length; i++)
        {
            if(strPackageName == Share.PACKAGE_NAME[i])
            {
                // Only the exact string "true" enables the collider; the tint is not changed, so a
                // greyed icon stays grey even when re-enabled.
                if(strResult =="true")
                {
                    ArrAppIconSprite[i].GetComponent<BoxCollider>().enabled = true;
                }
                else
                {
                    ArrAppIconSprite[i].GetComponent<BoxCollider>().enabled = false;
                }
            }
        }
    }
}
