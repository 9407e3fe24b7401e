/*
 * Runs one challenge at a time on a named level. Start maps the name to a LevelID and asks
 * BundleConfigCtrl whether that level is available; if not, it stores the name and shows a NO_MAP
 * message. Otherwise it remembers the player's current level and subscribes to level changes. It
 * then either starts the game at once or switches level and lets OnLevelChanged start it. End must
 * follow a successful Start: it unsubscribes, clears the flag and switches back to the saved
 * level.
 */
using UnityEngine;

public class CompetitionCtrl : Single<CompetitionCtrl>
{
    /// <summary>
    /// True only between a successful Start and its End; both methods check it to reject calls in
    /// the wrong order.
    /// </summary>
    private bool m_bCompetition;
    /// <summary>
    /// The player's level before the challenge, which End restores.
    /// </summary>
    private string m_strSaveLevel;
    // 选择场景
    LocalData m_selectScene = new LocalData(ENUM_UI_PARAM.E_UI_SELECTSCENE);


    /// <summary>
    /// Subscribed only for the duration of a challenge, so switching level then starts the run
    /// automatically.
    /// </summary>
    private void OnLevelChanged()
    {
        if (isCompetition)
        {
            Game.ctrl.GameStart();
        }        
    }

    public void Start(string strLevelName)
    {
        if (true == m_bCompetition)
        {
            Debug.LogError("挑战已开始，不能再次挑战！");
            return;
        }

        LevelID eLevelId;
        try
        {
            eLevelId = (LevelID)System.Enum.Parse(typeof(LevelID), strLevelName);
        }
        catch (System.Exception)
        {
            // An unparseable name only changes the availability check to LevelDefault; the
            // original string is still used for switching level.
            eLevelId = LevelID.LevelDefault;
        }

        BundleConfigCtrl map = new BundleConfigCtrl();
        bool bExist = map.GetLevel(eLevelId);
        if (!bExist)
        {
            // On a missing map nothing else changes and the flag stays false, so Start can be
            // called again later.
            m_selectScene.SetString(strLevelName);
            PopWindowMngr.main.ShowComMessage(UIViewId.UICommonMsg,UICommonMsg.UICommonMsgType.NO_MAP);
            return ;
        }

        Debug.LogError("挑战开始！" + strLevelName);

        SingleBehaviour<LevelMngr>.main.onLevelChanged += OnLevelChanged;
        m_bCompetition = true;
        m_strSaveLevel = User.main.levelData.currentLevelName;
        Debug.Log("CompetitionStart():"+ m_strSaveLevel);

        string levelName;
        // The literal string "null" means replay the level the player is already on.
        if ("null" == strLevelName)
        {
            levelName = m_strSaveLevel;
        }
        else
        {
            levelName = strLevelName;
        }

        // When the target is already current, no level change will happen, so the run is started
        // directly rather than through OnLevelChanged.
        if (User.main.levelData.currentLevelName == levelName)
        {
            Game.ctrl.GameStart();
        }
        else
        {
            SingleBehaviour<LevelMngr>.main.SetLevelByName(levelName);
        }
    }


    public void End()
    {
        if (false == m_bCompetition)
        {
            Debug.LogError("挑战未开始，不能结束挑战！");
            return;
        }

        SingleBehaviour<LevelMngr>.main.onLevelChanged -= OnLevelChanged;
        Debug.Log("CompetitionEnd():" + m_strSaveLevel);
        m_bCompetition = false;
        // The handler was removed first, so switching back does not start another run.
        SingleBehaviour<LevelMngr>.main.SetLevelByName(m_strSaveLevel);
        Debug.LogError("挑战结束！" + m_strSaveLevel);
    }
	
    public bool isCompetition
    {
        get { return m_bCompetition; }
    }
}
