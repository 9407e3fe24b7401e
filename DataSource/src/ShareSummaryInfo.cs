/*
 * Fills the post-run share panel. It shows the run's score as digit sprites and the odometer
 * distance, then probes app availability with the same icon colouring as the settings share panel.
 * Share clicks are forwarded with the "GamePoint" title and description strings. Unlike the
 * settings panel, WeiXin and YiXin use the non-webpage share calls, and an asynchronous "true"
 * result also restores the white tint. The static event subscription made in Start is removed in
 * OnDestroy.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShareSummaryInfo : MonoBehaviour
{
    public UISprite[]                 ArrScoreSprite;
    public UILabel                  DistanceLabel;
    public GameObject               Anchor;
    public  UISprite[]                 ArrAppIconSprite;

    #region 私有成员变量
    private Share                   m_share = null;
    string SNAPSHOT_PATH = string.Empty;

    /// <summary>
    /// Indexed by digit value, so digit 7 maps to "s7".
    /// </summary>
    private string[] SCORE_NAME = new string[] { "s0", "s1", "s2", "s3", "s4", "s5", "s6", "s7", "s8", "s9" };

    private string m_title = string.Empty;
    private string m_desc = string.Empty;
    private string m_targetUrl = string.Empty;
    #endregion

    void Start()
    {
        Share.OnShareAppCheckResult += OnShareAppCheckResult;
        SNAPSHOT_PATH = Application.persistentDataPath + "/share.png";
        SetInfo();

        m_title = DataSource.CDataMngr.GetString("Share_Title_GamePoint");
        m_desc = DataSource.CDataMngr.GetString("Share_Info_GamePoint");
        m_targetUrl = DataSource.CDataMngr.GetString("Share_Url");
    }

    void OnDestroy()
    {
        Share.OnShareAppCheckResult -= OnShareAppCheckResult;
    }

    void Update()
    {
    }

    #region 自定义函数
    private void SetInfo()
    {
        string strScore = SingleBehaviour<Game>.main.summaryInfo.score.ToString();
        // A score of 3051 gives sprites 0 to 3 the names s3, s0, s5 and s1; digits beyond the
        // array are dropped, and sprites past the digit count are left as they were. A minus sign
        // would make int.Parse throw.
        for (int i = 0; i < strScore.Length && i < ArrScoreSprite.Length; ++i)
        {
            char chScore = strScore[i];
            ArrScoreSprite[i].gameObject.SetActive(true);
            ArrScoreSprite[i].spriteName = SCORE_NAME[int.Parse(char.ToString(chScore))];
            ArrScoreSprite[i].MakePixelPerfect();
        }

        UIGrid grid = gameObject.GetComponent<UIGrid>();
        if (null != grid)
        {
            // Re-lays out the grid after the digit sprites are activated and resized, so the
            // number is laid out by its visible digits.
            grid.Reposition();
        }

        // The cast truncates toward zero, so 123.9 shows as "123".
        DistanceLabel.text = ((int)Odometer.value).ToString();

        if (null != ShareCtrl)
        {
            //验证应用是否安装
            for (int i = 0; i < Share.PACKAGE_NAME.Length; i++)
            {
                int result = ShareCtrl.CheckAppIsAviliable(Share.PACKAGE_NAME[i]);
                Debug.Log("app result=" + result.ToString());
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

    private IEnumerator CheckApp()
    {
        yield return null;

        if (null != ShareCtrl)
        {
            for (int i = 0; i < Share.PACKAGE_NAME.Length; i++)
            {
                ShareCtrl.CheckAppIsAviliable(Share.PACKAGE_NAME[i]);
            }
        }
    }
  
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
        ShareCtrl.ShareToFriendsCircle(m_title, m_desc, m_targetUrl);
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
        ShareCtrl.ShareToYiXin(m_title, m_desc, m_targetUrl);
    }

    void OnShareAppCheckResult(string strPackageName, string strResult)
    {
        for (int i = 0; i < Share.PACKAGE_NAME.Length; i++)
        {
            if (strPackageName == Share.PACKAGE_NAME[i])
            {
                if (strResult == "true")
                {
                    ArrAppIconSprite[i].color = new Color(1, 1, 1);
                    ArrAppIconSprite[i].GetComponent<BoxCollider>().enabled = true;
                }
                else
                {
                    ArrAppIconSprite[i].GetComponent<BoxCollider>().enabled = false;
                }
                // Stops at the first matching package, since each name appears once in the list.
                return;
            }
        }
    }
}
