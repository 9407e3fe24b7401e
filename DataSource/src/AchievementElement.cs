/*
 * Fills one achievement row of the list. SetAchievement looks up the achievement's static data,
 * plus the player's stored value and state, by ID. It writes the icon, texts, reward and progress,
 * then switches the state objects. GainReward later reuses the stored ID to grant the reward, mark
 * it as collected and flip the row to its finished look.
 */
using UnityEngine;

public class AchievementElement : MonoBehaviour
{
	///成就的进度条
	public UISprite processBarSprite;
	public UILabel processLabel;
	///成就的奖励图标
	public UITexture rewardIconTex;
	///成就的奖励数量
	public UILabel rewardCountLabel;
	///成就的标题
	public UILabel titleLabel;
	///成就的描述
	public UILabel descLabel;
	///成就的图标
	public UITexture iconTex;

	///显示状态的几个obj
	public GameObject NotStartObj;
	public GameObject GainObj,CannotGainObj,FinishedObj;
	public GameObject RewardObj;
	public GameObject ProcessObj;

	private string m_strID;
	/// <summary>
	/// Width the progress sprite gets at a ratio of 0.9 or more; smaller ratios scale it linearly.
	/// </summary>
	private float PROCESS_BAR_MAX_LEN = 277;

	///根据成就ID设置这个 UI上显示的内容
	public void SetAchievement(string strID)
	{
		DataSource.AchievementData Ach = DataSource.CDataMngr.GetAchievementByID(strID);
		int nValue = User.main.AchieveContainer.GetValueByID(strID);
		DataSource.AchievementState eState = User.main.AchieveContainer.GetStateByID(strID);
		if(Ach == null)
		{
			return;
		}
        // The ID is stored only after the data lookup succeeds, so GainReward works only after a
        // successful SetAchievement.
        m_strID = strID;
		iconTex.GetComponent<TextureLoader>().Reload(Ach.m_strIcon);
		titleLabel.text = DataSource.CDataMngr.GetString(Ach.m_strTitleIndex);
		descLabel.text = DataSource.CDataMngr.GetString(Ach.m_strDescIndex);
        if (Ach.m_Reward.data == null)
        {
            Debug.Log("error pid="+Ach.m_Reward.pid);
        }
        rewardIconTex.GetComponent<TextureLoader>().Reload(Ach.m_Reward.data.iconID);
		rewardCountLabel.text = Ach.m_Reward.count.ToString();
		// NORMAL achievements show a fixed 0/1 here; others show the value over the target
		// m_nCondition2.
		if(Ach.m_strCompleteType == DataSource.CompleteType.NORMAL)
		{
			processLabel.text = "0/1";
		}
		else
		{
			processLabel.text = nValue.ToString() + "/" + Ach.m_nCondition2.ToString();
		}
		// Ratio of stored value to target. For example, 50 of 200 gives 0.25, so the bar gets
		// (int)(277 * 0.25) = 69 with its right cap hidden, while 190 of 200 gives 0.95, a
		// full-width bar still without the right cap.
		float fTemp = nValue * 1F / Ach.m_nCondition2;
		// dx>0&&dx<0.9
		if(fTemp == 0)
		{
			processBarSprite.gameObject.SetActive(false);
		}
		else if(fTemp < 0.9)
		{
			processBarSprite.width = (int)(PROCESS_BAR_MAX_LEN * fTemp );
			processBarSprite.rightType = UISprite.AdvancedType.Invisible;
		}
		// 0.9<dx
		else if(fTemp > 0.9 && fTemp < 0.999F)
		{
			processBarSprite.width = (int)PROCESS_BAR_MAX_LEN;
			processBarSprite.rightType = UISprite.AdvancedType.Invisible;
		}
		// dx=1
		else
		{
			// Other ratios, such as 1.0 or above, draw the complete bar with its sliced right end,
			// and the label is pinned to the target, so 250 of 200 reads 200/200.
			processBarSprite.width = (int)PROCESS_BAR_MAX_LEN;
			processBarSprite.rightType = UISprite.AdvancedType.Sliced;
			if(Ach.m_strCompleteType == DataSource.CompleteType.NORMAL)
			{
				processLabel.text = "1/1";
			}
			else
			{
				processLabel.text = Ach.m_nCondition2.ToString() + "/" + Ach.m_nCondition2.ToString();
			}
		}
		SetState(eState);

	}

	///领取奖励改变状态
	public void GainReward()
	{
		DataSource.AchievementData Ach = DataSource.CDataMngr.GetAchievementByID(m_strID);
		if(Ach == null)
		{
			return;
		}
		User.main.itemMngr.Add(new DataSource.Items.ItemPair[]{Ach.m_Reward});
		// The stored value is set to the target itself, so the row reads full when SetAchievement
		// runs for it again.
		User.main.AchieveContainer.UpdateAchievement(m_strID,Ach.m_nCondition2,DataSource.AchievementState.E_STATE_COMPLETE_GAIN_REWARD);
		AchieveMngr.main.RewardCount--;
		SetState(DataSource.AchievementState.E_STATE_COMPLETE_GAIN_REWARD);
	}
	private void SetState(DataSource.AchievementState state)
	{
		// States other than the four handled here leave every object as it was; only the rewarded
		// state hides the reward and progress parts.
		if(state == DataSource.AchievementState.E_STATE_NOT_START)
		{
			NotStartObj.SetActive(true);
			CannotGainObj.SetActive(false);
			GainObj.SetActive(false);
			FinishedObj.SetActive(false);
			RewardObj.SetActive(true);
			ProcessObj.SetActive(true);
		}
		else if(state == DataSource.AchievementState.E_STATE_NOT_COMPLETE)
		{
			NotStartObj.SetActive(false);
			CannotGainObj.SetActive(true);
			GainObj.SetActive(false);
			FinishedObj.SetActive(false);
			RewardObj.SetActive(true);
			ProcessObj.SetActive(true);
		}
		else if(state == DataSource.AchievementState.E_STATE_COMPLETE_NOT_GAIN_REWARD)
		{
			NotStartObj.SetActive(false);
			CannotGainObj.SetActive(false);
			GainObj.SetActive(true);
			FinishedObj.SetActive(false);
			RewardObj.SetActive(true);
			ProcessObj.SetActive(true);
		}
		else if(state == DataSource.AchievementState.E_STATE_COMPLETE_GAIN_REWARD)
		{
			NotStartObj.SetActive(false);
			CannotGainObj.SetActive(false);
			GainObj.SetActive(false);
			FinishedObj.SetActive(true);
			RewardObj.SetActive(false);
			ProcessObj.SetActive(false);
		}
	}
}
