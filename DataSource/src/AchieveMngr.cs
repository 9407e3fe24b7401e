/*
 * Tracks achievement progress for the current user and counts achievements that are complete but
 * not yet claimed. Awake and Start, or Init, group the configured IDs from CDataMngr by logic type
 * and count unclaimed rewards from the states in User.main.AchieveContainer. Game code reports an
 * event through CheckAndUpdateAchievement. That method walks the unfinished achievements of the
 * event's type and filters them by condition. It then gets each achievement's contribution from
 * GetValueByType and writes the new progress and state back to the container. SortedList reorders
 * the full ID list by state on each read.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DataSource;

public class AchieveMngr : SingleBehaviour<AchieveMngr>
{
    /// <summary>
    /// Sort ranks used by ListSort, which puts higher values first: unclaimed rewards on top, then
    /// unfinished, then not started, and claimed ones last.
    /// </summary>
    private const int PRIORITY_COMPLETE_GAIN_REWARD       = 0; //已经领过奖励
    private const int PRIORITY_NOT_START                  = 1; //未开始的
    private const int PRIORITY_NOT_COMPLETE               = 2; //未完成
    private const int PRIORITY_COMPLETE_NOT_GAIN_REWARD   = 3; //完成了但是没有领取奖励

    bool       m_bCanGainReward = false;
    /// <summary>
    /// Number of achievements in the complete-not-claimed state. It is recounted from saved states
    /// at start, rises by one each time CheckAndUpdateAchievement completes one, and can be set
    /// from outside through RewardCount.
    /// </summary>
    private int m_nRewardCount  = 0;

    /// <summary>
    /// Achievement IDs grouped by logic type, so an event only visits achievements of its own type.
    /// </summary>
    Dictionary<AchievementType, List<string> > m_dictAchieve = new Dictionary<AchievementType, List<string> >();
    /// <summary>
    /// Every configured ID in configuration order until SortedList sorts this same list in place.
    /// </summary>
    List<string>                               m_listAchieve = new List<string>();
    /// <summary>
    /// Raised with the achievement ID each time CheckAndUpdateAchievement moves an achievement to
    /// the complete-not-claimed state.
    /// </summary>
    public static event System.Action<string, AchievementState> OnAchievementCompleted;
    // ========================================================================
    // MonoBehaviour functions
    // ========================================================================
    void Awake()
    {
        foreach (string s in CDataMngr.AchievementList)
        {
            AchievementData data = CDataMngr.GetAchievementByID(s);
            AchievementType type = data.m_strLogicType;
            // A type's list is created the first time an achievement of that type is seen.
            if (!m_dictAchieve.ContainsKey(type))
                m_dictAchieve.Add(type, new List<string>());
            m_dictAchieve[type].Add(s);

            m_listAchieve.Add(s);
        }
    }

    void Start()
    {
        foreach (string strID in CDataMngr.AchievementList)
        {
            // Needs User.main and its stored achievement states to be available by Start.
            AchievementState state = User.main.AchieveContainer.GetStateByID(strID);
            if (state == AchievementState.E_STATE_COMPLETE_NOT_GAIN_REWARD)
                m_nRewardCount++;
        }
    }

    public void Init()
    {
        // Clearing first keeps repeated calls from appending IDs twice or adding to the old reward
        // count; the rest repeats what Awake and Start do.
        m_dictAchieve.Clear();
        m_listAchieve.Clear();
        m_nRewardCount = 0;

        foreach (string s in CDataMngr.AchievementList)
        {
            AchievementData data = CDataMngr.GetAchievementByID(s);
            AchievementType type = data.m_strLogicType;
            if (!m_dictAchieve.ContainsKey(type))
                m_dictAchieve.Add(type, new List<string>());
            m_dictAchieve[type].Add(s);

            m_listAchieve.Add(s);
        }

        foreach (string strID in CDataMngr.AchievementList)
        {
            AchievementState state = User.main.AchieveContainer.GetStateByID(strID);
            if (state == AchievementState.E_STATE_COMPLETE_NOT_GAIN_REWARD)
                m_nRewardCount++;
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    public List<string> SortedList
    {
        get
        {
            // Sorts on every read and returns the field itself, so the caller holds the live list
            // that the next read reorders again.
            ListSort();
            return m_listAchieve;
        }
    }

    // ========================================================================
    // class functions
    // ========================================================================
    public bool CheckAndUpdateAchievement(AchievementType type, List<string> listCondition = null, int nValue = -1)
    {
        // Returns false only when no configured achievement has this type, and true otherwise,
        // whether or not anything changed. nValue is passed to GetValueByType, where only
        // ACH_COST_ITEM uses it.
        if (!m_dictAchieve.ContainsKey(type))
        {
            return false;
        }

        List<string> listAchievementID = m_dictAchieve[type];
        if (listAchievementID != null)
        {
            // find specify achievement to update
            foreach (string strID in listAchievementID)
            {
                // if complete continue
                AchievementData data   = CDataMngr.GetAchievementByID(strID);
                AchievementState state = User.main.AchieveContainer.GetStateByID(strID);
                // Completed achievements, claimed or not, are left as they are.
                if (state == AchievementState.E_STATE_COMPLETE_GAIN_REWARD
                    || state == AchievementState.E_STATE_COMPLETE_NOT_GAIN_REWARD)
                    continue;

                if (listCondition != null)
                {
                    // Each given condition must equal the entry at the same index of the
                    // achievement's m_listCondition1. For example, with [sceneA] given, an
                    // achievement with [sceneA, item1] passes and one with [sceneB, item1] is
                    // skipped. A null listCondition lets every achievement of the type through.
                    bool bContinue = true;
                    for (int i = 0; i < listCondition.Count; ++ i)
                    {
                        if (listCondition[i] == data.m_listCondition1[i])
                            continue;
                        bContinue = false;
                        break;
                    }

                    if (!bContinue)
                        continue;
                }

                // Stored progress; only the cumulative branch below adds to it.
                int nCurValue = User.main.AchieveContainer.GetValueByID(strID);
                if (data != null)
                {
                    // The event's contribution for this achievement, which is 0 when its scene or
                    // type does not apply.
                    int nValue1 = GetValueByType(data, nValue);

                    // NORMAL tests the fresh value alone against the target m_nCondition2 and
                    // saves nothing below it. Other complete types add the fresh value to stored
                    // progress. For example, with target 10, stored 6 and fresh 5, NORMAL stays
                    // incomplete while the cumulative path completes with 11.
                    if (data.m_strCompleteType == CompleteType.NORMAL)
                    {
                        if (nValue1 >= data.m_nCondition2)
                        {
                            // Reaching the target marks the achievement complete-not-claimed with
                            // the value that reached it. The task is then reported to the channel
                            // SDK when the configured channel is channel360, listeners are
                            // notified, and the reward count rises by one.
                            User.main.AchieveContainer.UpdateAchievement(strID, nValue1,
                                                                         AchievementState.E_STATE_COMPLETE_NOT_GAIN_REWARD);
                            if (CDataMngr.GetConfig().ChannelName == ChannelName.channel360)
                            {
                                Qihoo360SDK.FinishTask("achieve_" + strID);
                            }
                            if(OnAchievementCompleted != null)
                            {
                                OnAchievementCompleted(strID,AchievementState.E_STATE_COMPLETE_NOT_GAIN_REWARD);
                            }
                            m_nRewardCount++;
                        }
                    }
                    else
                    {
                        // Below the target, the sum is stored as not complete, except that during
                        // a run the distance and item-collect types skip this write.
                        if ((nCurValue + nValue1) >= data.m_nCondition2)
                        {
                            User.main.AchieveContainer.UpdateAchievement(strID, nCurValue + nValue1,
                                                                         AchievementState.E_STATE_COMPLETE_NOT_GAIN_REWARD);
                            if (CDataMngr.GetConfig().ChannelName == ChannelName.channel360)
                            {
                                Qihoo360SDK.FinishTask("achieve_" + strID);
                            }
                            if (OnAchievementCompleted != null)
                            {
                                OnAchievementCompleted(strID, AchievementState.E_STATE_COMPLETE_NOT_GAIN_REWARD);
                            }
                            m_nRewardCount++;
                        }
                        else
                        {                           
                            //  当主角既冲刺又在收集道具时，若当前道具收集不达标则会产生错误数据
                            if (!(Game.gameState == GameState.Run && (type == AchievementType.ACH_RUN_DISTANCE || type == AchievementType.ACH_RUN_COLLECT_ITEM)))
                                User.main.AchieveContainer.UpdateAchievement(strID, (nCurValue + nValue1),
                                                                             AchievementState.E_STATE_NOT_COMPLETE);
                        }
                    }
                }
            }
        }

        return true;
    }

    public int RewardCount
    {
        get { return m_nRewardCount; }
        set { m_nRewardCount = value; }
    }

    // ========================================================================
    // private
    // ========================================================================
    int GetValueByType(AchievementData data, int nValue = -1)
    {
        // Returns how much one event adds for this achievement; unhandled types and scene
        // mismatches give 0.
        int nDeltaValue = 0;
        switch (data.m_strLogicType)
        {
            case AchievementType.ACH_RUN_COUNT:
            case AchievementType.ACH_RELIVE:
            case AchievementType.ACH_DEAD:
            {
                // Counting types add 1 per event, but only when entry 0 names the current level or
                // the all-scenes marker; an empty condition list gives 0.
                if (data.m_listCondition1.Count < 1) break;

                if (User.main.levelData.currentLevelName != data.m_listCondition1[0]
                    && data.m_listCondition1[0] != QuestParameters.QUEST_ALL_SCENES.ToString())
                {
                    break;// not current scene
                }

                nDeltaValue = 1;
            }
                break;
            case AchievementType.ACH_RUN_COLLECT_ITEM:
            {
                // Needs a scene in entry 0 and an item pid in entry 1.
                if (data.m_listCondition1.Count < 2) break;

                if (User.main.levelData.currentLevelName != data.m_listCondition1[0]
                    && data.m_listCondition1[0] != QuestParameters.QUEST_ALL_SCENES.ToString())
                {
                    break;//not current scene
                }

                // The all-items marker sums the bag counts of every scene item pid, so counts 3
                // and 4 give 7; otherwise only the named pid is counted.
                if (data.m_listCondition1[1] == QuestParameters.QUEST_ALL_SCENEITEM.ToString())
                {
                    string[] pids = CDataMngr.GetAllSceneItemPid();
                    nDeltaValue   = 0;
                    foreach (string pid in pids)
                    {
                        nDeltaValue += Game.main.sceneItemBag.Count(pid);
                    }
                }
                else
                    nDeltaValue = Game.main.sceneItemBag.Count(data.m_listCondition1[1]);
            }
                break;
            case AchievementType.ACH_RUN_DISTANCE:
            {
                if (data.m_listCondition1.Count < 1) break;

                if (User.main.levelData.currentLevelName != data.m_listCondition1[0]
                    && data.m_listCondition1[0] != QuestParameters.QUEST_ALL_SCENES.ToString())
                {
                    break;// not current scene
                }

                // Uses the whole odometer reading, truncated toward zero, so 152.8 gives 152.
                nDeltaValue = (int)Odometer.value;
            }
                break;
            case AchievementType.ACH_COST_ITEM:
                // Only this type uses the caller's value.
                nDeltaValue = nValue;
                break;
            case AchievementType.ACH_ITEM_LVUP:
                // Counts scene items whose level is at least entry 0 and returns only the rise
                // over stored progress, never below 0. The cumulative add then leaves stored
                // progress equal to that count: 5 qualifying items with 3 stored give 2, and
                // stored progress becomes 5.
                int nCurValue = User.main.AchieveContainer.GetValueByID(data.m_strID);
                int nItemCount = 0;
                string[] nItemPids = CDataMngr.GetAllSceneItemPid();
                foreach(string nItemPid in nItemPids)
                {
                    DataSource.Items.Item nItem = User.main.itemMngr.Get(nItemPid);
                    if(nItem != null && nItem.level >= int.Parse(data.m_listCondition1[0]))
                    {
                        nItemCount++;
                    }
                }
                nDeltaValue = Mathf.Max(0, nItemCount - nCurValue);
                break;
            case AchievementType.ACH_UNLOCK_ROLE:
            case AchievementType.ACH_UNLOCK_TREASURE:
            case AchievementType.ACH_UNLOCK_TREASURE_COUNT:
                // Each unlock event counts once.
                nDeltaValue = 1;
                break;
            case AchievementType.ACH_UNLOCK_ROLE_COUNT:
                // Valid roles minus stored progress, so the cumulative add stores the current role
                // count; this difference is not clamped at 0.
                int nCount = 0;
                foreach(Role role in User.main.roles)
                {
                    if(role.valid)
                    {
                        nCount++;
                    }
                }
                int nCurRoleCount = User.main.AchieveContainer.GetValueByID(data.m_strID);
                nDeltaValue = nCount - nCurRoleCount;
                Debug.Log("unlock role count=" + nCount +" nCurValue="+nCurRoleCount);
                break;
            case AchievementType.ACH_LV_UP:
                int nOldValue = User.main.AchieveContainer.GetValueByID(data.m_strID);
                // Same difference approach with the player level: stored 4 and level 7 give 3,
                // which brings stored progress to 7.
                nDeltaValue = User.main.info.level - nOldValue;
                break;
            case AchievementType.ACH_BEGIN_USE_ITEM:
                nDeltaValue = 1;
                break;
            default:
                break;
        }

        return nDeltaValue;
    }

    private int AchievementStateToPriority(AchievementState state)
    {
        // States outside the four listed map to -1 and so sort after all of them.
        int priority = -1;
        if (state == AchievementState.E_STATE_COMPLETE_GAIN_REWARD)
        {
            priority = PRIORITY_COMPLETE_GAIN_REWARD;
        }
        else if (state == AchievementState.E_STATE_NOT_START)
        {
            priority = PRIORITY_NOT_START;
        }
        else if (state == AchievementState.E_STATE_NOT_COMPLETE)
        {
            priority = PRIORITY_NOT_COMPLETE;
        }
        else if (state == AchievementState.E_STATE_COMPLETE_NOT_GAIN_REWARD)
        {
            priority = PRIORITY_COMPLETE_NOT_GAIN_REWARD; ;
        }

        return priority;
    }

    private void ListSort()
    {  
        // p2.CompareTo(p1) gives descending priority. List.Sort is not stable, so achievements
        // that share a state can come out in any order.
        m_listAchieve.Sort(delegate(string strID1, string strID2)
        {
            var type1 = strID1.GetType();
            var type2 = strID2.GetType();

            AchievementState state1 = User.main.AchieveContainer.GetStateByID(strID1);
            AchievementState state2 = User.main.AchieveContainer.GetStateByID(strID2);

            var p1 = AchievementStateToPriority(state1);
            var p2 = AchievementStateToPriority(state2);

            return p2.CompareTo(p1);
        });
    }

}
