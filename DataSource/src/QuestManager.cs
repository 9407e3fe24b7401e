/*
 * Keeps up to four active quests for the player, advances their progress from game events and
 * hands out replacements. Start or Init loads saved quests into m_arrCurQuest and the Candidate
 * pool's in-use set, then fills empty slots from the pool. CheckAndUpdateQuest matches each active
 * quest by logic type and conditions, reads a value through GetQuestValueByType and marks it done
 * through CompleteQuest. Rewards go out through SubmitCompletedData, whose server reply RecvMsg
 * turns into experience, and GetNewQuest swaps a finished quest for a new draw. The questList
 * getter rebuilds m_arrCurQuest in place, reordering the indices other methods use.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


public class QuestManager : MonoBehaviour {
	private const int SHOW_QUEST_COUNT = 4;
	
	public static QuestManager main {
		get {
			if(m_questManager == null)
				m_questManager = FindObjectOfType<QuestManager>();
			return m_questManager;
		}
	}
	private static QuestManager m_questManager = null;

	public static event Action<int, string, int, bool> OnQuestCompleted;	// (result,questId, num, bIsvip)
	public static event Action<int> OnQuestExpAdd;		
	public static event Action<int> OnQuestExpReset;	
	
	#region public method

	/// <summary>
	/// 检查，更新任务。
	/// </summary>
	/// <param name="type">Type.任务类型</param>
	/// <param name="listCondition">List condition.问题的逻辑类型</param>
	/// <param name="nValue">N value.逻辑类型参数</param>
	public void CheckAndUpdateQuest(DataSource.QuestLogicType type, List<string> listCondition = null, int nValue = -1)
	{
		// Only the first SHOW_QUEST_COUNT entries of m_arrCurQuest are checked, in their current
		// order, which the questList getter may have rearranged.
		for(int i=0; i<SHOW_QUEST_COUNT && i<m_arrCurQuest.Count; i++)
		{
			DataSource.Quest q = User.main.questContainer.GetQuest(m_arrCurQuest[i]);

			if(q == null || q.Completed == true)
				continue;

			DataSource.QuestData qd = DataSource.CDataMngr.GetQuestData(q.QuestID);
			if(qd == null)
			{
				Debug.Log("can't find quest,id="+m_arrCurQuest[i]);
				continue;
			}
			else
			{
				if(type != qd.m_strLogicType)
					continue;
			}

			//需要满足的特征是否满足。
			bool bIsMeet = true;
			if(listCondition != null)
			{
				for(int idx = 0; idx < listCondition.Count; ++idx)
				{
					// Conditions are compared by position and only as many as the caller passed,
					// so ["Level01"] matches a quest whose conditions are ["Level01", "Jump"]; a
					// null list skips the check.
					if(listCondition[idx] != qd.m_listCondition1[idx])
					{
						bIsMeet = false;
						break;
					}
				}
			}
			
			if(bIsMeet == false)
				continue;

			//满足逻辑的参数值。
			int  nCurValue  = GetQuestValueByType(type, qd.m_listCondition1, nValue);
		
			
			// NORMAL quests judge one reading on its own: with m_nCondition2 = 500, a reading of
			// 520 completes the quest and 480 leaves it untouched, with nothing stored.
			if(qd.m_strCompleteType == DataSource.CompleteType.NORMAL)
			{
				//判断任务是否完成（瞬时。）
				if(nCurValue >= qd.m_nCondition2)
				{
					CompleteQuest(qd);
					// Submitted right away only in state None, which the game never enters; so
					// completion is only marked, and SubmitCompletedQuest sends it later, once.
					if(Game.gameState == GameState.None)
						SubmitCompletedData(qd.m_strQuestID);				
				}
			}
			else if(qd.m_strCompleteType == DataSource.CompleteType.ACCUMULATE)
			{
				// ACCUMULATE quests add the reading to the stored CurValue: 300 stored plus 250
				// reaches a target of 500 and completes, while 300 plus 150 only stores the
				// reading.
				int nSaveValue = User.main.questContainer.GetQuest(qd.m_strQuestID).CurValue;

				//判断任务是否完成（累加型。）
				if(nSaveValue + nCurValue >= qd.m_nCondition2)
				{
					User.main.questContainer.UpdateQuestValue(qd.m_strQuestID, nCurValue);
					CompleteQuest(qd);
					if(Game.gameState == GameState.None)
						SubmitCompletedData(qd.m_strQuestID);
				}
				else
				{
					// During a run, running-type readings that fall short are not stored, so a
					// partial run value is not written to the quest mid-run.
					if(Game.gameState == GameState.Run && 
					   (type == DataSource.QuestLogicType.QUEST_RUNNING_RESULT || 
					    type == DataSource.QuestLogicType.QUEST_RUNNING_ITEM ||
					    type == DataSource.QuestLogicType.QUEST_RUNNING_ROADBLOCK))
						continue;
					
					User.main.questContainer.UpdateQuestValue(qd.m_strQuestID, nCurValue);
				}
			}			
		}
	}

	/// <summary>
	/// 任务完成的结果。
	/// </summary>
	enum CompleteResult
	{
		COMPLETE_OK,
		COMPLETE_MONEY_NOT_ENOUGH,
	};
	/// <summary>
	/// Vips the complete quest.完成任务
	/// </summary>
	/// <returns><c>0</c> 成功<c>1 is not</c> 任务默 <c>2 is not</c> 钱不够.</returns>
	/// <param name="strQuestID">String quest I.任务ID</param>
	public int VipCompleteQuest(string strQuestID)
	{
		// An unknown quest id returns 1, the value of COMPLETE_MONEY_NOT_ENOUGH, without raising
		// any event; a failed charge raises OnQuestCompleted with result 1 and returns 2.
		DataSource.QuestData qd = DataSource.CDataMngr.GetQuestData(strQuestID);
		if(qd == null) return (int)CompleteResult.COMPLETE_MONEY_NOT_ENOUGH;
		//扣钱。
		
		int nRet = User.main.CompleteQuestCost(qd.vipCostConsume);
		if(nRet != (int)UserMgr.New_User_Error.ERROR_NEW_USER_OK)
		{
			if(OnQuestCompleted != null)
				OnQuestCompleted(1, qd.m_strQuestID, 1, true);

			Debug.Log("money not enough");
			return 2;
		}

		// Only after the charge succeeds is the purchase reported to the channel SDK, the quest
		// marked done as skipped and its reward submitted at once.
		if(DataSource.CDataMngr.GetConfig().ChannelName == DataSource.ChannelName.channel360)
			Qihoo360SDK.buy("complete quest", "buy from quest", 1, qd.vipCostConsume.pid, qd.vipCostConsume.count);

		CompleteQuest(qd, true);

		SubmitCompletedData(qd.m_strQuestID);

		return (int)CompleteResult.COMPLETE_OK;
	}

	/// <summary>
	/// Sends the reward submission for every completed quest; reading questList here also reorders
	/// m_arrCurQuest.
	/// </summary>
	public void SubmitCompletedQuest()
	{
		foreach(string questId in questList)
		{
			DataSource.Quest quest = User.main.questContainer.GetQuest(questId);
			if(quest == null)
				continue;
			if(quest.Completed == true)
			{
				SubmitCompletedData(questId);
			}
		}
	}
	
	/// <summary>
	/// Gets the quest list.任务list
	/// </summary>
	/// <value>The quest list.</value>
	public List<string> questList
	{
		get
		{
			// Rebuilds the shared list from the saved container: completed quests are inserted at
			// the front in saved order and open ones follow, e.g. A done, B open, C done gives [A,
			// C, B].
			m_arrCurQuest.Clear();

			int nIndex = 0;
			foreach(DataSource.Quest quest in User.main.questContainer.quests)
			{
				if( quest.Completed == false)		// 未完成的放在前面
				{
					m_arrCurQuest.Add(quest.QuestID);
				}
				else
				{
					m_arrCurQuest.Insert(nIndex, quest.QuestID);
					nIndex++;
				}
			}

			return m_arrCurQuest;
		}
	}

	/// <summary>
	/// Gets the new quest.获得新的任务
	/// </summary>
	/// <returns>The new quest.新的任务，可能为空</returns>
	/// <param name="nIndex">N index.索引</param>
	/// <param name="strQuestID">String quest I.任务ID</param>
	public string GetNewQuest(int nIndex, string strQuestID){
		DataSource.QuestData qd = DataSource.CDataMngr.GetQuestData(strQuestID);
		// The finished quest's data is passed along so MakeRandom may put it back into the random
		// pool in place of the one it draws.
		string str = m_candidate.GetNewQuest(qd);
		if(str == null)
		{
			Debug.Log("没有任务了");
			// With nothing left to draw the slot disappears, shifting later indices down by one,
			// and the old quest leaves the saved container.
			m_arrCurQuest.RemoveAt(nIndex);
			User.main.questContainer.RemoveQuest(strQuestID);
		}
		else{
			m_arrCurQuest[nIndex] = str;
			User.main.questContainer.AddQuest(strQuestID,str);
		}

		// Runs after the swap, so the old quest is marked invalid when it may not be offered
		// again.
		CheckReuseQuest(qd);

		return str;
	}
	#region execute while to do
	private int m_nChangeExp = 0;
	/// <summary>
	/// Quests the EXP change.当stop 时候
	/// </summary>
	public void QuestExpChange()
	{
		// Fires the amount gathered by QuestExpReset once and then clears it, so a second call
		// before another reset fires nothing.
		if(m_nChangeExp > 0 && OnQuestExpAdd != null)
		{
			OnQuestExpAdd(m_nChangeExp);
			m_nChangeExp = 0;
		}
	}

	/// <summary>
	/// Quests the EXP reset.切换场景时候还原经验加成
	/// </summary>
	public void QuestExpReset()
	{
		// Totals the rewards of completed quests in the list, e.g. rewards 30 and 50 give 80,
		// announces the total through OnQuestExpReset and keeps it for QuestExpChange.
		m_nChangeExp = 0;
		foreach(string strQuestID in questList)
		{
			DataSource.QuestData qd = DataSource.CDataMngr.GetQuestData(strQuestID);
			DataSource.Quest q = User.main.questContainer.GetQuest(strQuestID);
			if(qd == null || q == null)			
				continue;			
			if(q.Completed == false)
				continue;		
			m_nChangeExp += qd.reward;
		}
		if(m_nChangeExp > 0 && OnQuestExpReset != null)
			OnQuestExpReset(m_nChangeExp);
	}

	/// <summary>
	/// Init this instance.
	/// </summary>
	public void Init()
	{
		int nExistQuestCount = 0;
				
		// A fresh Candidate has m_nLevel 0, so its next draw rebuilds the pools for the player's
		// current level unless that level is 0.
		m_arrCurQuest.Clear();
		m_candidate = new Candidate();
		if(User.main.questContainer.quests != null)
		{
			foreach(DataSource.Quest quest in User.main.questContainer.quests)
			{
				m_arrCurQuest.Add(quest.QuestID);
				m_candidate.m_hsCurQuest.Add(quest.QuestID);
			}
			nExistQuestCount = User.main.questContainer.quests.Count();
		}
		
		// Counting starts at the number of saved quests, so three saved quests add at most one
		// draw; draws stop early when the pool runs dry.
		for(int i=nExistQuestCount; i<SHOW_QUEST_COUNT; i++)
		{
			string nextID = m_candidate.GetNewQuest();
			if(nextID == null)
				break;				// 不够4个没有办法了
			
			m_arrCurQuest.Add(nextID);
			User.main.questContainer.AddQuest(nextID,null);
		}
	}
	#endregion
	#endregion
	#region private
	/// <summary>
	/// Draw pool for new quests: certain-trigger quests are handed out first in table order, the
	/// rest by weight, and m_hsCurQuest holds ids in use so a rebuild leaves them out.
	/// </summary>
	class Candidate{
		public int m_nLevel = 0;
		public float m_nTotalWeight = 0.0f;
		List<string> m_listRandom = new List<string>();
		List<string> m_listCertain = new List<string>();

		public HashSet<string> m_hsCurQuest = new HashSet<string>();
		public string GetNewQuest(DataSource.QuestData curQD = null){
			Update();
			
			string strQuest = null;
			if(m_listCertain.Count > 0){
				strQuest = RemoveCertain(0,1);
			}else{
				strQuest = MakeRandom(curQD);
			}
			// The replaced quest leaves the in-use set, so it may enter the pools again the next
			// time they are rebuilt.
			m_hsCurQuest.Add(strQuest);
			if(curQD != null)
				m_hsCurQuest.Remove(curQD.m_strQuestID);
			return strQuest;
		}

		void Update(){
			// Pools are rebuilt only when the player's level differs from the one they were built
			// for; within one level, draws keep consuming the same lists.
			if(m_nLevel != User.main.info.level){
				m_listCertain.Clear();
				m_listRandom.Clear();
				m_nTotalWeight = 0.0f;
				m_nLevel = User.main.info.level;

				List<string> questList = DataSource.CDataMngr.GetQuestByLevel(m_nLevel);
				if(questList != null){
					foreach(string questID in questList){
						DataSource.QuestData qd = DataSource.CDataMngr.GetQuestData(questID);
						if(qd == null)
							continue;
						// Quests marked invalid by CheckReuseQuest and quests already in use are
						// skipped.
						if(User.main.questContainer.CheckInvalidQuest(questID))
							continue;
						if(m_hsCurQuest.Contains(questID))
							continue;
						if(qd.m_strTriggerType == DataSource.QuestTriggerType.QUEST_TRIGGER_CERTAIN)
						{
							m_listCertain.Add(questID);
						}else{
							m_listRandom.Add(questID);
							m_nTotalWeight += qd.m_nWeight;
						}
					}
				}
			}
		}
		
		public string MakeRandom(DataSource.QuestData curQD = null){
			UnityEngine.Random.seed = DateTime.Now.Millisecond;
			// Picks the first quest whose running weight sum reaches a random point in [0, total]:
			// weights 2, 3 and 5 with the point 4.2 give sums 2 then 5, so the second quest wins.
			float f = UnityEngine.Random.Range(0,m_nTotalWeight);
			string strRet = null;
			float nLastWeight = m_nTotalWeight;
			float nSumWeight = 0.0f;
			for(int i=0; i<m_listRandom.Count; ++i){
				DataSource.QuestData qd = DataSource.CDataMngr.GetQuestData(m_listRandom[i]);
				if(qd == null)
					continue;
				nSumWeight += qd.m_nWeight;
				if(f <= nSumWeight){
					strRet = m_listRandom[i];
					// The drawn quest leaves the pool; if the quest being replaced may be reused,
					// it takes the drawn quest's place and the total weight shifts by the
					// difference.
					if(curQD == null || curQD.m_strTriggerType == DataSource.QuestTriggerType.QUEST_TRIGGER_NULL ||
					   curQD.m_strTriggerType == DataSource.QuestTriggerType.QUEST_TRIGGER_CERTAIN ||
					   (curQD.m_strLogicType == DataSource.QuestLogicType.QUEST_ITEM_LVUP && curQD.m_nCondition2 == 7)){
						m_listRandom.RemoveAt(i);
						m_nTotalWeight -= qd.m_nWeight;
					}else{
						m_listRandom.RemoveAt(i);
						m_listRandom.Add(curQD.m_strQuestID);
						m_nTotalWeight -= qd.m_nWeight;
						m_nTotalWeight += curQD.m_nWeight;
					}
					break;
				}
			}
			return strRet;
		}
		
		public string RemoveCertain(int nStartIndex, int nCount){
			int nEndIndex = nStartIndex + nCount - 1;
			if( (nStartIndex < 0 && nStartIndex >= m_listCertain.Count) ||
			   (nEndIndex < 0 && nEndIndex >= m_listCertain.Count) )
				return null;
			
			string str = m_listCertain[nStartIndex];
			m_listCertain.RemoveRange(nStartIndex,nCount);
			return str;
		}
		
	}
	
	Candidate m_candidate = new Candidate();
	int m_nLevel = 1;
	
	/// <summary>
	/// Ids of the active quests, shared by CheckAndUpdateQuest, GetNewQuest and the questList
	/// getter.
	/// </summary>
	List<string> m_arrCurQuest = new List<string>();
	
	/// <summary>
	/// Gets the quest value.得到任务值
	/// </summary>
	/// <returns>The quest value.</returns>
	/// <param name="strQuestID">String quest I.d.</param>
	/// <param name="type">Type.</param>
	int GetQuestValueByType(DataSource.QuestLogicType type, List<string> pCond1, int nValue = -1)
	{
		// -1 means no reading: it stays when the type is unhandled, the parameter count is not
		// two, or the quest's scene is neither the current level nor QUEST_ALL_SCENES.
		int nCurValue = -1;
		
		switch(type)
		{
		case DataSource.QuestLogicType.QUEST_RUNNING_ROADBLOCK:
			if(pCond1.Count != 2)
			{
				Debug.LogError("QUEST_RUNNING_ROADBLOCK 任务参数个数不正确" + pCond1.Count);
			}
			else
			{
				if(User.main.levelData.currentLevelName == pCond1[0] || pCond1[0] == DataSource.QuestParameters.QUEST_ALL_SCENES.ToString())
				{
					nCurValue = GameScore.main.GetDodgeCount(pCond1[1]);
				}
			}
			break;
		case DataSource.QuestLogicType.QUEST_RUNNING_ITEM:
			if(pCond1.Count != 2)
			{
				Debug.LogError("QUEST_RUNNING_ITEM 任务参数个数不正确" + pCond1.Count);
			}
			else
			{
				if(User.main.levelData.currentLevelName == pCond1[0] || pCond1[0] == DataSource.QuestParameters.QUEST_ALL_SCENES.ToString())
				{
					// For QUEST_NO_ITEM, collecting any scene item makes the reading 0; otherwise
					// the distance run counts.
					if(pCond1[1] == DataSource.QuestParameters.QUEST_NO_ITEM.ToString()){
						var arr = Game.main.sceneItemBag.Filter(itemPair => {
							if(itemPair.data.itemType == DataSource.ItemType.SceneItem){
								return true;
							}
							return false;
						});
						//检查容器里是否有其他道具
						if(arr != null && arr.Count > 0)
						{
							return 0;
						}
						else
						{
						nCurValue = (int)Odometer.value;
						}
					}else
						nCurValue = Game.main.sceneItemBag.Count(pCond1[1]);
				}
			}
			break;
		case DataSource.QuestLogicType.QUEST_RUNNING_RESULT:
			if(pCond1.Count != 2)
			{
				Debug.LogError("QUEST_RUNNING_RESULT 任务参数个数不正确 " + pCond1.Count);
				break;
			}
			else
			{
				if(User.main.levelData.currentLevelName != pCond1[0] && pCond1[0] != DataSource.QuestParameters.QUEST_ALL_SCENES.ToString())
					break;
				
				DataSource.QuestResultType resultType = DataSource.QuestResultType.RESULT_NONE;
				try{
					// The second parameter names a QuestResultType member; a name Enum.Parse
					// rejects logs an error and leaves -1.
					resultType = (DataSource.QuestResultType)(int)Enum.Parse(typeof(DataSource.QuestResultType),pCond1[1]);
				}
				catch(Exception e){
					Debug.LogError("QUEST_RUNNING_RESULT 任务参数类型异常,message=" + e.Message);
					break;
				}

				switch(resultType)
				{
					case DataSource.QuestResultType.RESULT_SCORE:
						nCurValue = GameScore.main.score;
						break;
					case DataSource.QuestResultType.RESULT_DISTANCE:
						nCurValue = (int)Odometer.value;
						break;
					case DataSource.QuestResultType.RESULT_MONEY_GAME:
						nCurValue = Game.main.sceneItemBag.Count("Money_Gold");
						break;
					case DataSource.QuestResultType.RESULT_BEST_SCORE:
						// Beating the record writes the new best to the user info and reads 0; not
						// beating it leaves -1, and best distance works the same way.
						if(GameScore.main.score > User.main.info.BestScore)
						{
							User.main.info.BestScore = GameScore.main.score;
							nCurValue = 0;
						}
						break;
					case DataSource.QuestResultType.RESULT_BEST_DISTANCE:
						if(Odometer.value > User.main.info.BestDistance)
						{
							User.main.info.BestDistance = Odometer.value;
							nCurValue = 0;
						}
						break;
					case DataSource.QuestResultType.RESULT_NONE:
						nCurValue = 0;
						break;

				}
			}
			break;
		case DataSource.QuestLogicType.QUEST_ROLE_LVUP:
			nCurValue = 0;
			break;
		case DataSource.QuestLogicType.QUEST_ADD_FRIEND:	// 暂时未添加
			break;
		// Cost and item-upgrade quests use the amount the caller passed in nValue, -1 by default.
		case DataSource.QuestLogicType.QUEST_COST:
			nCurValue = nValue;
			break;
		case DataSource.QuestLogicType.QUEST_RELIVE:
			nCurValue = 0;
			break;
		case DataSource.QuestLogicType.QUEST_ITEM_LVUP:
			nCurValue = nValue;
			break;
		}

		return nCurValue;
	}

	
	void CheckReuseQuest(DataSource.QuestData qd)	// 标记可以重用的任务。
	{
		// Quests marked invalid here are skipped when the Candidate pool rebuilds, so they are not
		// offered again; other quests can return.
		if(qd.m_strTriggerType == DataSource.QuestTriggerType.QUEST_TRIGGER_NULL || qd.m_strTriggerType == DataSource.QuestTriggerType.QUEST_TRIGGER_CERTAIN)
		{
			User.main.questContainer.SetInvalidQuest(qd.m_strQuestID);
		}
		else if(qd.m_strLogicType == DataSource.QuestLogicType.QUEST_ITEM_LVUP && qd.m_nCondition2 == 7)	// = 7 的任务暂时不能重用
		{
			User.main.questContainer.SetInvalidQuest(qd.m_strQuestID);
		}
	}

	void SubmitCompletedData(string strQuestID)
	{
		var qd = DataSource.CDataMngr.GetQuestData(strQuestID);
		if(qd == null) return ;

		// Reuses the AutoLogin component on this object, adding one on first use.
		AutoLogin log =  gameObject.GetComponent<AutoLogin>();
		if(log == null)
			log = gameObject.AddComponent<AutoLogin>();
		if(log != null)
		{
			log.Login((bool bLogin) => {
				// When logged in, the reward goes to the server and a loading view waits for
				// GS2C_TASK_SUBMIT_RETURN, whose reply RecvMsg turns into experience; otherwise
				// the reward is added locally at once.
				if(bLogin)
				{
					UIAssetLoading.main.StartLoading(UIAssetLoading.LoadingType.NetMsgLoading, NetMsg.MsgType.GS2C_TASK_SUBMIT_RETURN);
					NetMsg.C2GSTaskSubmitData submitMsg = new NetMsg.C2GSTaskSubmitData();
					submitMsg.taskid = qd.m_strQuestID;
					submitMsg.value = qd.reward;
					User.main.SendData(submitMsg,(int)NetMsg.MsgType.C2GS_TASK_SUBMIT);
				}
				else
				{
					// 如果客户端没有登陆，就直接在客户端赠送经验。
					User.main.info.AddExp(qd.reward);
				}
			});
		}
	}

	/// <summary>
	/// 完成任务
	/// </summary>
	/// <param name="qd">Qd</param>
	void CompleteQuest(DataSource.QuestData qd, bool bIsSkip = false)
	{
		// A quest missing from the container ends here without an SDK report or completion event.
		bool bRet = User.main.questContainer.UpdateQuestState(qd.m_strQuestID, true);
		if(bRet == false)
		{
			Debug.Log("找不到该任务，刷新数据，id="+qd.m_strQuestID);
			return ;
		}

		if(DataSource.CDataMngr.GetConfig().ChannelName == DataSource.ChannelName.channel360){
			Qihoo360SDK.FinishTask("quest_"+qd.m_strQuestID);
		}
		
		// Result 0 means success; bIsSkip is true only when VipCompleteQuest did the completing.
		if(OnQuestCompleted != null)
			OnQuestCompleted(0, qd.m_strQuestID, 1, bIsSkip);
	}

	void RecvMsg(int nMsgType, System.Collections.ArrayList args)
	{
		switch(nMsgType)
		{
			case (int)NetMsg.MsgType.GS2C_TASK_SUBMIT_RETURN:
			{
				// The submit reply must carry at least four values; the fourth is the experience
				// granted.
				if(args.Count < 4)
					break;
				
				User.main.info.AddExp((int)args[3]);
			}
			break;
			default:
				break;
		}
	}
	#endregion

	#region native function
	void Start () {	// 初始化任务数据。
		
		int nExistQuestCount = 0;

		if(User.main.questContainer.quests != null)
		{
			foreach(DataSource.Quest quest in User.main.questContainer.quests)
			{
				m_arrCurQuest.Add(quest.QuestID);
				m_candidate.m_hsCurQuest.Add(quest.QuestID);
			}
			nExistQuestCount = User.main.questContainer.quests.Count();
		}
		
		for(int i=nExistQuestCount; i<SHOW_QUEST_COUNT; i++)
		{
			string nextID = m_candidate.GetNewQuest();
			if(nextID == null)
				break;				// 不够4个没有办法了
			
			m_arrCurQuest.Add(nextID);
			User.main.questContainer.AddQuest(nextID,null);
		}

		// Registered here and removed in OnDestroy, so server replies reach RecvMsg only while
		// this object exists.
		User.main.net.RegMessageCallback(RecvMsg);
	}

	void OnDestroy()
	{
		if(User.main != null)
			User.main.net.UnRegMessageCallback(RecvMsg);
	}
	#endregion
}
