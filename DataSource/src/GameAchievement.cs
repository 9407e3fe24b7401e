/*
 * Forwards gameplay and player-progress events to the shared AchieveMngr so that achievements of
 * the matching type are checked again. Start subscribes handlers to the static GameEvents, the
 * current User's event set, and the static SummeryView and PauseView events. OnDestroy removes the
 * same handlers, skipping the User ones when User.main no longer exists. During a run, Update also
 * polls the distance and collected-item achievements every CHECK_SPAN seconds, and the summary and
 * quit handlers check that same pair once more. Only item consumption and role unlocks pass extra
 * conditions to the manager.
 */
using UnityEngine;

public class GameAchievement : MonoBehaviour 
{   
    /// <summary>
    /// Seconds between the periodic distance and collection checks during a run.
    /// </summary>
    public const float      CHECK_SPAN      = 2.0f;

    /// <summary>
    /// Time.time of the last periodic check. Start sets it, so the first check comes CHECK_SPAN
    /// seconds after the component starts.
    /// </summary>
    private float           m_fLastTime     = 0.0f;
    private float           m_fLastDistance = 0.0f;
    private int             m_nLastScore    = 0;
    private int             m_nLastGold     = 0;
    
	// Use this for initialization
	void Start () 
    {
        m_fLastTime = Time.time;

        // These events outlive this object, so every handler added here is removed again in
        // OnDestroy.
        GameEvents.OnGameRising += OnGameRising;
        GameEvents.OnGameFail   += OnGameFailed;
        GameEvents.OnGameMapReset += OnGameMapReset;
        User.main.events.onSceneItemUpgrade += OnSceneItemUpgrade;
        User.main.events.onItemConsumed += OnItemConsumed;
        User.main.events.onTreasureUnlock += OnTreasureUnlock;
        User.main.events.onRoleUnlock     += OnRoleUnlock;
        User.main.events.onLvUp           += OnLvUp;

        SummeryView.OnSummary   += OnSummary;
        PauseView.OnRunQuit     += OnRunQuit;
	}

    void OnDestroy()
    {
        GameEvents.OnGameRising -= OnGameRising;
        GameEvents.OnGameFail -= OnGameFailed;
        GameEvents.OnGameMapReset -= OnGameMapReset;
        // User.main may already be gone when this object is destroyed, so its handlers are only
        // detached while it exists.
        if (null != User.main) {
            User.main.events.onSceneItemUpgrade -= OnSceneItemUpgrade;
            User.main.events.onItemConsumed -= OnItemConsumed;
            User.main.events.onTreasureUnlock -= OnTreasureUnlock;
            User.main.events.onRoleUnlock -= OnRoleUnlock;
            User.main.events.onLvUp -= OnLvUp;
        }

        SummeryView.OnSummary   -= OnSummary;
        PauseView.OnRunQuit     -= OnRunQuit;
    }

	// Update is called once per frame
	void Update () 
    {
        // The comparison is strictly greater than CHECK_SPAN. With 2.0, a check at 10.0 s is
        // followed by the next one in the first running frame after 12.0 s. Outside the Run state
        // m_fLastTime is not reset, so the first running frame after a long pause checks at once.
        if (Game.gameState == GameState.Run && Time.time - m_fLastTime > CHECK_SPAN)
        {
            SingleBehaviour<AchieveMngr>.main.CheckAndUpdateAchievement(DataSource.AchievementType.ACH_RUN_DISTANCE);
            SingleBehaviour<AchieveMngr>.main.CheckAndUpdateAchievement(DataSource.AchievementType.ACH_RUN_COLLECT_ITEM);
            m_fLastTime = Time.time;        
        }
    }

    void OnGameRising()
    {
        SingleBehaviour<AchieveMngr>.main.CheckAndUpdateAchievement(DataSource.AchievementType.ACH_RELIVE);
    }

    void OnSceneItemUpgrade(DataSource.Items.SceneItem sceneItem) {
        SingleBehaviour<AchieveMngr>.main.CheckAndUpdateAchievement(DataSource.AchievementType.ACH_ITEM_LVUP);
    }

    void OnItemConsumed(DataSource.Items.ItemPair itemPair) {
        // The consumed item's pid is the only condition, and its count is passed as the amount, so
        // one consumption can advance a cost-item achievement by several units.
        System.Collections.Generic.List<string> conditions = new System.Collections.Generic.List<string>();
        conditions.Add(itemPair.pid);
        SingleBehaviour<AchieveMngr>.main.CheckAndUpdateAchievement(DataSource.AchievementType.ACH_COST_ITEM, conditions, itemPair.count);
    }

    void OnGameFailed()
    {        
        SingleBehaviour<AchieveMngr>.main.CheckAndUpdateAchievement(DataSource.AchievementType.ACH_DEAD);
    }

    void OnTreasureUnlock(string strPid) {

        // Both the general unlock achievement and the unlock-count achievement are checked for
        // each unlock.
        SingleBehaviour<AchieveMngr>.main.CheckAndUpdateAchievement(DataSource.AchievementType.ACH_UNLOCK_TREASURE);

        SingleBehaviour<AchieveMngr>.main.CheckAndUpdateAchievement(DataSource.AchievementType.ACH_UNLOCK_TREASURE_COUNT);
    }

    void OnRoleUnlock(string strRoleId) {
        // The role id narrows the per-role achievement, while the count achievement below is
        // checked without conditions.
        System.Collections.Generic.List<string> conditions = new System.Collections.Generic.List<string>();
        conditions.Add(strRoleId);

        SingleBehaviour<AchieveMngr>.main.CheckAndUpdateAchievement(DataSource.AchievementType.ACH_UNLOCK_ROLE, conditions);

        SingleBehaviour<AchieveMngr>.main.CheckAndUpdateAchievement(DataSource.AchievementType.ACH_UNLOCK_ROLE_COUNT);
    }

    void OnSummary()
    {       
        // Checks distance and item progress again, covering any gained since the last periodic
        // check in Update.
        SingleBehaviour<AchieveMngr>.main.CheckAndUpdateAchievement(DataSource.AchievementType.ACH_RUN_DISTANCE);
        SingleBehaviour<AchieveMngr>.main.CheckAndUpdateAchievement(DataSource.AchievementType.ACH_RUN_COLLECT_ITEM);
    }

    void OnRunQuit()
    {
        SingleBehaviour<AchieveMngr>.main.CheckAndUpdateAchievement(DataSource.AchievementType.ACH_RUN_DISTANCE);
        SingleBehaviour<AchieveMngr>.main.CheckAndUpdateAchievement(DataSource.AchievementType.ACH_RUN_COLLECT_ITEM);
    }

    void OnGameMapReset()
    {
        // A map reset is what advances the run-count achievement.
        SingleBehaviour<AchieveMngr>.main.CheckAndUpdateAchievement(DataSource.AchievementType.ACH_RUN_COUNT);
    }

    void OnLvUp()
    {
        SingleBehaviour<AchieveMngr>.main.CheckAndUpdateAchievement(DataSource.AchievementType.ACH_LV_UP);
    }
}
