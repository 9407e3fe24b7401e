/*
 * Main-menu HUD: shows the best score and current scene name, badge objects for shop, treasure,
 * mail and achievement rewards, and routes button clicks to other screens through UINavigation or
 * UIViewCtrl. Start sets every badge once. Update then rechecks mail and achievement rewards every
 * 31 frames and keeps the bouncing "new" marker on newMenuObj in step through NewMsg. OnLogonAward
 * acts only on first login: it logs in through an AutoLogin component and requests the logon-award
 * data when login succeeds.
 */
using UnityEngine;
using System.Collections;
using DataSource;


public class MainPropertyView : MonoBehaviour
{
    public UILabel scoreLabel;
    public UILabel sceneNameLabel;
    public GameObject popMenuObj;
    public UISprite indicateMenuSprite;
    public GameObject indicateShopObj;
    public GameObject indicateTreasureObj;
    public GameObject newMailObj;
    public GameObject newMenuObj;
    public GameObject topObj;
    public GameObject bottomObj;
    public GameObject startObj;
    public GameObject hasAchievementRewardObj;
    public GameObject systemnotice_prefeb;
    public GameObject systemnotice_root;
	
    /// <summary>
    /// Frame counter for the periodic mail and achievement check in Update.
    /// </summary>
    int nCountIndex = 0;
    void Awake()
    {
        // Registration is skipped when the user or its network object does not exist yet.
        if (null != User.main && null != User.main.net)
        {
           User.main.net.RegMessageCallback(RecvMsg);
        }

    }
    
    void Start()
    {
        PropertyUpdate();

        // A pending achievement reward also starts the "new" marker on the menu button.
        if (SingleBehaviour<AchieveMngr>.main.RewardCount > 0)
        {
            hasAchievementRewardObj.SetActive(true);
            NewMsg(true);
        }
        else
        {
            hasAchievementRewardObj.SetActive(false);
        }

        if (User.main.GetCanUpdateItemCount() > 0)
        {
            indicateShopObj.SetActive(true);
        }
        else
        {
            indicateShopObj.SetActive(false);
        }

        if (User.main.GetCanUpdateTreasureCount() > 0)
        {
            indicateTreasureObj.SetActive(true);
        }
        else
        {
            indicateTreasureObj.SetActive(false);
        }

		var mailCount = User.main.m_mailbox.GetMailCount();

		if (mailCount > 0)
        {
            newMailObj.SetActive(true);
        }
        else
        {
            newMailObj.SetActive(false);
        }

    }


	void Update ()
    {
        
        // Because of the post-increment, the test sees values 0 to 30, so the check runs on every
        // 31st frame and the counter restarts at 0.
        if (nCountIndex++ >= 30)
        {
            nCountIndex = 0;
            int nMailCount = User.main.m_mailbox.GetMailCount();
            // Mail takes priority: while any mail is waiting, the marker stays on and the
            // achievement badge is left as it was. Only with no mail does the achievement reward
            // count decide the marker.
            if (nMailCount > 0)
            {
                newMailObj.SetActive(true);
                NewMsg(true);
            }
            else
            {
                newMailObj.SetActive(false);
                if (SingleBehaviour<AchieveMngr>.main.RewardCount == 0)
                {
                    hasAchievementRewardObj.SetActive(false);
                    NewMsg(false);
                }
                else
                {
                    hasAchievementRewardObj.SetActive(true);
                    NewMsg(true);
                }
            }
        }
	}

    void OnDestroy()
    {
        if (null != User.main)
        {
            User.main.net.UnRegMessageCallback(RecvMsg);
        }        
    }

    void NewMsg(bool bNew)
    {
        // newMenuObj must carry a TweenPosition, since the result is used without a null check.
        TweenPosition tweenPosition = newMenuObj.GetComponent<TweenPosition>();
        if (bNew)
        {
            // While something is new, the marker plays a looping ease-out bounce. Switching the
            // style to Once and hiding the object stops it.
            tweenPosition.style = UITweener.Style.Loop;
            tweenPosition.method = UITweener.Method.EaseOut;
            newMenuObj.SetActive(true);
            tweenPosition.PlayForward();
        }
        else
        {
            tweenPosition.style = UITweener.Style.Once;
            newMenuObj.SetActive(false);
        }
    }

    void PropertyUpdate()
    {
        int nLevelExp = User.main.info.level;
        int nScore = User.main.info.BestScore;
        // The score is zero-padded to eight digits, e.g. 1234 becomes "00001234".
        scoreLabel.text = string.Format("{0:00000000}", nScore);

        LevelData levelData = CDataMngr.GetLevelDataByName(User.main.levelData.currentLevelName);
        // With no matching level, the warning is logged and the scene name label keeps its
        // previous text.
        if (null == levelData)
        {
            Debug.LogWarning("找不到关卡信息:\"" + User.main.levelData.currentLevelName + "\"。请检查关卡表。");
            return;
        }
       
        sceneNameLabel.text = null != levelData ? CDataMngr.GetString(levelData.nameIndex) : string.Empty;
        
    }

    void RecvMsg(int nMsgType, ArrayList args)
    {
        switch (nMsgType)
        {
            case (int)NetMsg.MsgType.GS2C_LOAD_LOGON_AWARD_RETURN:
                int nRst = (int)args[0];
                if (nRst != (int)NetMsg.MsgRst.MsgRst_OK)
                {
                }
                break;
            case (int)NetMsg.MsgType.GS2C_LOAD_MAIL_RETURN:
                break;
            case (int)NetMsg.MsgType.GS2C_APPLY_LOGON_AWARD_RETURN:

                break;
            default:
                break;
        }
    }

    public void OnStartRun()
    {
        // Hides the start button and plays the top and bottom bar tweens forward.
        // DisappearTweenFinished is the method that calls Game.ctrl.GameStart.
        startObj.SetActive(false);
        topObj.GetComponent<TweenPosition>().PlayForward();
        bottomObj.GetComponent<TweenPosition>().PlayForward();
    }

    public void OnEnterQuest()
    {
        UINavigation.main.Open("/Quest");
    }

    public void OnShopClicked()
    {
        UINavigation.main.Open("/shop");
    }

    public void OnPackageClicked()
    {
        // The package view is shown on the top UI layer directly, instead of through UINavigation.
        UIViewCtrl.GetLayer(UIViewLayerId.Top).Show(UIViewId.UIPackage);
    }

    public void OnTreasureClicked()
    {
        UINavigation.main.Open("/treasure");
    }

    public void OnPVPClicked()
    {
        UINavigation.main.Open("/pvp");
    }

    public void OnEnterSceneChange()
    {
        UINavigation.main.Open("/SceneChange");
    }

    public void OnEnterSetting()
    {
        UINavigation.main.Open("/Setting");
    }

    public void OnEnterMail() {
        UINavigation.main.Open("/mail");
    }

    public void OnLogonAward()
    {
        // FirstLogin is cleared right away, before the login callback runs, so later calls do
        // nothing even if this login fails.
        if (UserLogin.main.FirstLogin)
        {
            // An existing AutoLogin component is reused, or one is added.
            AutoLogin autoLogin = gameObject.GetComponent<AutoLogin>();
            if (null == autoLogin)
            {
                autoLogin = gameObject.AddComponent<AutoLogin>();
            }
            // The loading overlay is tied to the logon-award load reply.
            UIAssetLoading.main.StartLoading(UIAssetLoading.LoadingType.NetMsgLoading, NetMsg.MsgType.GS2C_LOAD_LOGON_AWARD_RETURN);
            autoLogin.Login(LoginCallback);
            UserLogin.main.FirstLogin = false;
        }
        
    }


    void LoginCallback(bool bLogin)
    {
        if (bLogin)
        {
            User.main.LoadLogonAward();
        }
    }

    public void OnMenuClick()
    {
        TweenPosition tweenPosition = popMenuObj.GetComponent<TweenPosition>();
        tweenPosition.Toggle();
    }

    public void MenuTweenFinished()
    {
        TweenPosition tweenPosition = popMenuObj.GetComponent<TweenPosition>();
        // Forward means the menu has opened: the indicator sprite flips 180° about X, and it
        // returns to 0° when the menu closes.
        if (tweenPosition.direction == AnimationOrTween.Direction.Forward)
        {
            indicateMenuSprite.transform.localRotation = Quaternion.Euler(180f, 0f, 0f);
        }
        else
        {
            indicateMenuSprite.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
        }
    }

    public void DisappearTweenFinished()
    {
        Game.ctrl.GameStart();
    }

    public void OnEnterAchievement()
    {
        UINavigation.main.Open("/Achievement");
    }

    public void OnSystemnoticeClose() 
    {
        ShowNextSystemNotice();
    }

    public void ShowNextSystemNotice() 
    {
        // Pushes the system notice view onto the top layer's stack.
        UIViewCtrl.GetLayer(UIViewLayerId.Top).stack.Push(UIViewId.UISystemNotice,true);
    }

    /// <summary>
    /// Clones the prefab under root and resets its local position, rotation and scale to identity.
    /// If the clone is null, it logs a message and returns null.
    /// </summary>
    GameObject instance(GameObject root, GameObject prefeb)
    {
        GameObject ret_ob = null;
        ret_ob = (GameObject)Object.Instantiate(prefeb);
        if (ret_ob != null)
        {
            ret_ob.transform.parent = root.transform;
            ret_ob.transform.localPosition = new Vector3(0, 0, 0);
            ret_ob.transform.localRotation = new Quaternion(0, 0, 0, 1);
            ret_ob.transform.localScale = new Vector3(1, 1, 1);
        }
        else
        {
            Debug.Log("main ui :ob can not initialized");
        }

        return ret_ob;
    }
}
