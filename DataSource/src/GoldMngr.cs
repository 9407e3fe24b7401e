/*
 * Counts gold collected in a run and, checked each frame, fires configured rewards in order as
 * their thresholds are reached: a sound through the player, optionally followed by resetting the
 * count and index so the sequence starts over.
 */
using UnityEngine;


public class GoldMngr : GameMngr
{
    [System.Serializable]
    public class RewardLevel
    {
        public 
        int goldAmount;
        public RoleSoundType soundType;
        public bool reset;

        public void DoReward(GoldMngr mngr)
        {
            Debug.Log("[Debug]GoldMngr.RewardLevel.DoReward:"+soundType.ToString());
            Player.main.roleSoundCtrl.Play(soundType);
            if (reset)
                mngr.Reset();
        }
    }

    public RewardLevel[] reward;

    public int goldAmount = 0;
    private int m_rewardIndex = 0;

    public void Reset()
    {
        goldAmount = 0;
        m_rewardIndex = 0;
    }

    public void AddGold(int amount)
    {
        if (0 >= amount)
            return;
        goldAmount += amount;
    }

    private void RewardLogic()
    {
        if (0 <= m_rewardIndex && m_rewardIndex < reward.Length && goldAmount >= reward[m_rewardIndex].goldAmount)
        {
            int i = m_rewardIndex;
            // The index moves before DoReward so a reward's Reset, which zeroes it, is not undone;
            // at most one reward fires per frame, so 350 gold with thresholds 100 and 300 fires
            // them on two frames.
            m_rewardIndex++;
            reward[i].DoReward(this);
        }
    }

    void Update()
    {
        RewardLogic();
    }

    protected override void OnGameBegin()
    {
        // Only gold is cleared; the reward index keeps its position.
        goldAmount = 0;
    }
}
