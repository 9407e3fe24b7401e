/*
 * Displays one quest slot: its text, experience reward, quick-complete cost and accumulated
 * progress. SetItem fills the slot from quest data and the user's quest state. When the quest is
 * complete, SetItem takes the next quest id from QuestManager and slides the slot out, and
 * OnTweenFinished then refills the slot and slides it back in. A completion event for the shown
 * quest starts the same slide-out. The quick-complete button opens the charge flow when error code
 * 2 comes back.
 */
using UnityEngine;

public class QuestItemView : MonoBehaviour {

    /// <summary>
    /// Width in pixels of a full progress bar.
    /// </summary>
    private const int MAX_LENGTH = 664;

    public UILabel textLabel;
    public UILabel expLabel;
    public UILabel costLabel;
    public UITexture costTex;
    public GameObject completeFlag;
    public UISprite processSprite;
    public GameObject completeBTObj;

    string      m_strQuestID;
	/// <summary>
	/// Set when a slide-out starts, so OnTweenFinished refills the slot only after a slide-out and
	/// not after the slide-in.
	/// </summary>
	bool 		m_bPlay = false;
    int         m_Index = -1;
	void Start () 
    {
        QuestManager.OnQuestCompleted += OnQuestCompleted;
        
	}
	
	void Update () {
	
	}

    void OnDestroy()
    {
        QuestManager.OnQuestCompleted -= OnQuestCompleted;
    }

    public void SetItem(int nIndex, string strQuestID)
    {
        
        DataSource.QuestData questData = DataSource.CDataMngr.GetQuestData(strQuestID);
        DataSource.Quest quest = User.main.questContainer.GetQuest(strQuestID);
        
        // An id unknown to either data or user state changes nothing, so the slot keeps its
        // previous content and active state.
        if (questData == null || quest == null)
        {
            return;
        }
        gameObject.SetActive( true);

        m_Index = nIndex;
        m_strQuestID = strQuestID;
        
        textLabel.text = DataSource.CDataMngr.GetString(questData.m_strTextIndex);
        expLabel.text = "EXP+" + questData.reward;

        DataSource.ItemData itemData = DataSource.CDataMngr.GetItemData(questData.vipCostConsume.pid);
        if (itemData != null)
        {
            costTex.GetComponent<TextureLoader>().Reload(itemData.iconID);
        }
        costLabel.text = questData.vipCostConsume.count.ToString();
        
        if (questData.m_strCompleteType == DataSource.CompleteType.ACCUMULATE 
            && quest.CurValue > 0)
        {
            processSprite.gameObject.SetActive(true);
            // For example, CurValue 30 of condition 120 gives 0.25 and a width of 166; ratios
            // above 0.999, including ones over 1, are clamped to the full 664.
            float processValue = ((float)quest.CurValue / (float)questData.m_nCondition2);
            if (processValue > 0.999f)
            {
                processSprite.width = MAX_LENGTH;
            }
            else
            {
                processSprite.width = (int)(MAX_LENGTH * (processValue));
            }
            
        }
        else
        {
            processSprite.gameObject.SetActive(false);
        }

        if (quest.Completed)
        {
            // The slot index is passed to QuestManager; when a replacement quest exists, the slot
            // switches to it so the later refill shows the new quest.
            string strNewQuestID = QuestManager.main.GetNewQuest(m_Index, m_strQuestID);
            if (strNewQuestID != null)
            {
                m_strQuestID = strNewQuestID;
            }
            completeBTObj.SetActive(false);
            completeFlag.SetActive(true);

            TweenPosition tween = GetComponent<TweenPosition>();
            if( tween != null)
            {
                tween.ResetToBeginning();
                tween.from = new Vector3(0, 0, 0);
                tween.to = new Vector3(-680, 0, 0);
				tween.duration = 0.5f;
				// The one-second delay keeps the completed state on screen before sliding out; the
				// completion event path uses no delay.
				tween.delay = 1;
				tween.gameObject.SetActive(true);

                tween.PlayForward();
				m_bPlay = true;
            }
        }
        else
        {
            completeFlag.SetActive(false);
        }
    }

    // Button Complete Action
    public void OnQuikComplete()
    {

		// m_Index stays -1 until SetItem succeeds, so the button does nothing for an unfilled
		// slot.
		if (m_Index >= 0) {
			int nError = QuestManager.main.VipCompleteQuest (m_strQuestID);
			if (nError   == 2) //QuestError.ERROR_QUEST_NOT_ENOUGH_ITEM
			{
				ChargeMngr.main.PrepareCharge( ChargeMngr.ChargeFormat.E_PACKAGE, null , null);
			}
		}
    }


    public void OnTweenFinished()
    {
		if (m_bPlay) {
			// Refills with the current id, which may be the replacement taken when the slide-out
			// began, and then slides the slot in from x 670.
			SetItem(m_Index, m_strQuestID);
			
			completeBTObj.SetActive(true);
			TweenPosition tween = GetComponent<TweenPosition>();
			if( tween != null)
			{
				tween.from = new Vector3(670, 0, 0);
				tween.to = new Vector3(0, 0, 0);
				tween.delay = 0;
				tween.duration = 0.5f;
				tween.ResetToBeginning();
				tween.gameObject.SetActive(true);
				
				tween.PlayForward();
			}
			m_bPlay = false;
		}
    }


    public void OnQuestCompleted(int nResult, string strQuestID, int param,bool bIsSkip)
    {
        if (nResult == 0)
        {
            if (strQuestID == m_strQuestID)
            {
                string strNewQuestID = QuestManager.main.GetNewQuest(m_Index, m_strQuestID);
                if (strNewQuestID != null)
                {
                    m_strQuestID = strNewQuestID;
                }

                completeFlag.SetActive(true);
                completeBTObj.SetActive(false);
                TweenPosition tween = GetComponent<TweenPosition>();
                if( tween != null)
                {
                    tween.ResetToBeginning();
                    tween.from = new Vector3(0, 0, 0);
                    tween.to = new Vector3(-680, 0, 0);
					tween.delay = 0;
					tween.duration = 0.5f;
					tween.gameObject.SetActive(true);

                    tween.PlayForward();

					
					m_bPlay = true;
                }
				
                // A param above 1 plays the button's sound, and the log reports it as an
                // experience multiplier.
                if (param > 1)
                {
                    completeBTObj.GetComponent<UIPlaySound>().Play();
                    Debug.Log("任务完成，获得" + param + "倍经验值!!!!!!!!!!!!!!!!!!!!!!" );
                }
            }
        }
    }
}
