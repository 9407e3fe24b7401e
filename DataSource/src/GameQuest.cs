/*
 * Routes gameplay and user events into quest checks. Start subscribes to game, user, summary and
 * pause events, and OnDestroy removes the same handlers. While the state is Run, Update re-checks
 * the three running-quest types every two seconds. Each handler maps its event to one or more
 * QuestManager checks, passing the item id and level or count where the event supplies them.
 */
using UnityEngine;
using DataSource;
using DataSource.Items;
using System.Collections.Generic;

public class GameQuest : MonoBehaviour {

    /// <summary>
    /// Seconds between the periodic running-quest checks.
    /// </summary>
    private const float CHECK_SPAN = 2f;

    private float m_fLastTime = 0f;

	// Use this for initialization
	void Start () {
        GameEvents.OnGameRising += OnGameRising;
        User.main.events.onLvUp += OnLvUp;
        User.main.events.onSceneItemUpgrade += OnSceneItemUpgrade;
        User.main.events.onItemConsumed += OnItemConsumed;
        SummeryView.OnSummary += OnSummary;
        PauseView.OnRunQuit += OnRunQuit;

        // Starts the interval from Start, so the first periodic check comes just over two seconds
        // later.
        m_fLastTime = Time.time;
	}

    void OnDestroy() {
        GameEvents.OnGameRising -= OnGameRising;
        // User.main may already be gone during teardown, so only the user-event handlers are
        // guarded.
        if (null != User.main) {
            User.main.events.onLvUp -= OnLvUp;
            User.main.events.onSceneItemUpgrade -= OnSceneItemUpgrade;
            User.main.events.onItemConsumed -= OnItemConsumed;
        }
        SummeryView.OnSummary -= OnSummary;
        PauseView.OnRunQuit -= OnRunQuit;
    }

    public int CheckInterval = 1;

	// Update is called once per frame
	void Update () {
        // Strictly greater than the span, and the timer restarts only when a check actually runs.
        if (Game.gameState == GameState.Run && (Time.time - m_fLastTime) > CHECK_SPAN)
        {
            QuestManager.main.CheckAndUpdateQuest(QuestLogicType.QUEST_RUNNING_RESULT);
            QuestManager.main.CheckAndUpdateQuest(QuestLogicType.QUEST_RUNNING_ROADBLOCK);
            QuestManager.main.CheckAndUpdateQuest(QuestLogicType.QUEST_RUNNING_ITEM);
            m_fLastTime = Time.time;
        }
	}

    void OnLvUp() {
        QuestManager.main.CheckAndUpdateQuest(QuestLogicType.QUEST_ROLE_LVUP);
    }

    void OnSceneItemUpgrade(SceneItem sceneItem) {
        List<string> oQuestParas = new List<string>();
        oQuestParas.Add(sceneItem.pid);
        // The upgraded item's pid is the quest parameter, and its new level is the value.
        QuestManager.main.CheckAndUpdateQuest(QuestLogicType.QUEST_ITEM_LVUP, oQuestParas, sceneItem.level);
    }

    void OnItemConsumed(ItemPair itemPair) {
        List<string> oQuestParas = new List<string>();
        oQuestParas.Add(itemPair.pid);
        QuestManager.main.CheckAndUpdateQuest(QuestLogicType.QUEST_COST, oQuestParas, itemPair.count);
    }

    void OnSummary() {
        QuestManager.main.CheckAndUpdateQuest(QuestLogicType.QUEST_RUNNING_RESULT);
        QuestManager.main.CheckAndUpdateQuest(QuestLogicType.QUEST_RUNNING_ROADBLOCK);
        // The end-of-run summary checks items with null parameters and a value of -1, unlike the
        // periodic and quit checks.
        QuestManager.main.CheckAndUpdateQuest(QuestLogicType.QUEST_RUNNING_ITEM, null, -1);
    }

    void OnRunQuit() {
        QuestManager.main.CheckAndUpdateQuest(QuestLogicType.QUEST_RUNNING_RESULT);
        QuestManager.main.CheckAndUpdateQuest(QuestLogicType.QUEST_RUNNING_ROADBLOCK);
        QuestManager.main.CheckAndUpdateQuest(QuestLogicType.QUEST_RUNNING_ITEM);
    }

    void OnGameRising() {
        QuestManager.main.CheckAndUpdateQuest(QuestLogicType.QUEST_RELIVE);
    }
}
