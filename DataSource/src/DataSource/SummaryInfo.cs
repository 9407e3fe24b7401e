/*
 * Holds the results of one finished run: base money, score, distance, experience, grade and a
 * reward multiplier. record compares the run with the user's stored bests, updates them and caches
 * the outcome. totalMoney adds the multiplier bonus to the base money.
 */
using System;
using UnityEngine;

namespace DataSource
{
    [Serializable]
    // 封装结算数据
    public class SummaryInfo
    {
        Items.ItemPair m_money; // 基本收获
        int m_nScore; // 总分数
        float m_fDistance;// 最总跑动距离等
        int m_nExp;// 获得的经验值
        int m_nGrade;// 评分
        float m_rewardMoneyPercent; //收获加倍比例,比如是1.5倍,则m_rewardMoneyPercent = 0.5f
        /// <summary>
        /// This cache for record is excluded from binary serialization, so a deserialized instance
        /// recomputes it on first read.
        /// </summary>
        [NonSerialized]
        GameRecord? m_record;

        public SummaryInfo(int nScore, float fDistance, Items.ItemPair plusRewardMoney, int nExp, int nGrade, float rewardMoneyPercent)
        {
            m_nScore = nScore;
            m_fDistance = fDistance;
            m_money = plusRewardMoney;
            m_nExp = nExp;
            m_nGrade = nGrade;
            m_rewardMoneyPercent = rewardMoneyPercent;
        }

        /// <summary>
        /// 是不是破纪录了
        /// </summary>
        public bool isBest
        {
            // The first read runs the record check, which updates the stored bests as a side
            // effect.
            get { return this.record == GameRecord.Best; }
        }
        /// <summary>
        /// 评分
        /// </summary>
        public GameRecord record
        {
            get
            {
                //总评分的分析
                if (m_record.HasValue)
                    return m_record.Value;
                GameRecord r = GameRecord.Normal;

                //判断：最佳积分
                if (m_nScore > User.main.info.BestScore)
                {
                    User.main.info.BestScore = m_nScore;
                    r = GameRecord.Best;
                }

                //判断：最佳距离
                if (m_fDistance > User.main.info.BestDistance)
                {
                    User.main.info.BestDistance = m_fDistance;
                }

                //判断：最佳收入
                if (m_money.count > User.main.info.BestGold)
                {
                    User.main.info.BestGold = m_money.count;
                }

                m_record = r;
                return r;
            }
        }

        Items.ItemPair money { get { return m_money; } }

        /// <summary>
        /// 总资金
        /// </summary>
        public Items.ItemPair totalMoney
        {
            get
            {
                // Keeps the base money's item ID and adds only the reward count.
                Items.ItemPair result = money;
                result.count += rewardMoney.count;
                return result;
            }
        }

        /// <summary>
        /// 奖赏的资金
        /// </summary>
        public Items.ItemPair rewardMoney
        {
            get
            {
                // Example: a base count of 100 with m_rewardMoneyPercent 1.5 gives (int)(100 *
                // 0.5) = 50 as the reward, so totalMoney is 150; a percent of 1 gives 0.
                Items.ItemPair result = new Items.ItemPair(m_money);
                result.count = (int)(result.count * (m_rewardMoneyPercent - 1));
                return result;
            }
        }

        /// <summary>
        /// 获取本次总评分
        /// </summary>
        public int score
        {
            get { return m_nScore; }
        }

        /// <summary>
        /// 获取收获的经验值
        /// </summary>
        public int finalExp
        {
            get { return m_nExp; }
        }

        /// <summary>
        /// 评分
        /// </summary>
        public int Grade
        {
            get { return m_nGrade;  }
        }

        public float distance
        {
            get { return m_fDistance; }
        }
    }
}
