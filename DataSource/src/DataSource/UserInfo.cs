/*
 * Saved player profile: level, experience toward the next level, best distance, score and gold,
 * and the character name. Serialize converts these in declaration order, which is the stored
 * layout. Per-level requirements come from CDataMngr.GetRoleDatabyLevel. AddExp carries surplus
 * experience into level-ups and raises user change events.
 */
using System;
using Serializer;

namespace DataSource
{
    [Serializable]
    public class UserInfo : ISerializeData
    {
        /// <summary>
        /// Levels start at 1, and the per-level data is looked up by this value.
        /// </summary>
        public int m_level = 1; // 等级
        public int m_exp; // 当前经验值
        public float m_bestDistance=0f;   //最好记录：最佳距离
        public int m_bestScore=0;         //最好记录：最佳积分
        public int m_bestGold=0;          //最好记录：最佳收获
        public string m_strCharName = string.Empty;// 角色名字

        public UserInfo()
        {

        }

        /// <summary>
        /// ISerializeData实现
        /// </summary>
        public void Serialize(ISerializer so)
        {
            so.Convert(ref m_level);
            so.Convert(ref m_exp);
            so.Convert(ref m_bestDistance);
            so.Convert(ref m_bestScore);
            so.Convert(ref m_bestGold);
            so.Convert(ref m_strCharName);
        }
        public bool DataEquals(object other)
        {
            UserInfo otherInstance = other as UserInfo;
            if (otherInstance == null)
                return false;

            if (!m_level.Equals(otherInstance.m_level) ||
                !m_exp.Equals(otherInstance.m_exp) ||
                !m_bestDistance.Equals(otherInstance.m_bestDistance) ||
                !m_bestScore.Equals(otherInstance.m_bestScore) ||
                !m_bestGold.Equals(otherInstance.m_bestGold) ||
                !m_strCharName.Equals(otherInstance.m_strCharName))
                return false;

            return true;
        }

        /// <summary>
        /// 当前等级
        /// </summary>
        public int level
        {
            get
            {
                return m_level;
            }
            set
            {
                m_level = value;
            }
        }

        /// <summary>
        /// 经验值
        /// </summary>
        public int exp
        {
            get
            {
                return m_exp;
            }
            set
            {
                m_exp = value;
            }
        }

        /// <summary>
        /// 还需要的经验值
        /// </summary>
        public int needExp
        {
            get
            {
                UserData rdData = this.data;

                // Example: a requirement of 100 to level up with exp 30 gives 70.
                return rdData.m_nExp2Levelup - this.exp;
            }
        }
        /// <summary>
        /// 当前等级的数据
        /// </summary>
        public UserData data
        {
            get
            {
                return CDataMngr.GetRoleDatabyLevel(level);
            }
        }

        /// <summary>
        /// 最佳积分
        /// </summary>
        public int BestScore
        {
            get { return m_bestScore; }
            set { m_bestScore = value; }
        }

        public float BestDistance
        {
            get { return m_bestDistance; }
            set { m_bestDistance = value; }
        }

        /// <summary>
        /// 最佳收获
        /// </summary>
        public int BestGold
        {
            get { return m_bestGold; }
            set { m_bestGold = value; }
        } 

        /// <summary>
        /// 增加经验值
        /// </summary>
        public bool AddExp(int addExpPoint)
        {
            // The highest reachable level is one less than the number of level rows.
            int nMaxlevel = CDataMngr.GetRoleDataCount() - 1;

            // At the top level with a full bar, the gain is refused and false is returned without
            // raising events.
            if (this.m_level == nMaxlevel && m_exp >= this.data.m_nExp2Levelup)
                return false;

            m_exp += addExpPoint;
            int lastLevel = this.level;
            // Levels rise while experience is strictly above the current level's requirement, and
            // the surplus carries over. Example, if each level needs 100: level 1 with exp 0,
            // adding 250, becomes level 3 with exp 50. Adding exactly 100 from 0 stays at level 1
            // with exp 100. At the top level the surplus keeps accumulating.
            while (m_exp > this.data.m_nExp2Levelup && this.m_level < nMaxlevel)
            {
                m_exp -= this.data.m_nExp2Levelup;
                m_level += 1;
            }

            // NotifyUserChanged fires on every accepted gain, and NotifyLvUp only when at least
            // one level was gained; the return value reports the same.
            User.main.events.NotifyUserChanged();
            if (lastLevel != this.level)
                User.main.events.NotifyLvUp();

            return (lastLevel != this.level) ;
        }

        public string CharName
        {
            get { return m_strCharName; }
            set { m_strCharName = value; }
        }
    }
}
