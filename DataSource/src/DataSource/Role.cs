/*
 * Saved state of one hired role: its ID, its base level and the ID of an attached treasure.
 * Display name, note text, upgrade cost and treasure stats are not stored. They are looked up from
 * CDataMngr tables keyed by ID and level on every access, so they follow the level at once.
 * Upgrading goes through CheckUpgrade and the item manager's Consume, while runtimeLevel adds a
 * level bonus from the current user's effect snapshot on top of the saved level.
 */
using UnityEngine;
using System;
using DataSource;
using Serializer;
using DataSource.Items;
using System.Security.Cryptography;
using System.Text;

namespace DataSource
{
    [Serializable]
    public class Role : ISerializeData
    {
        string m_id = string.Empty;
        /// <summary>
        /// A level of -1 marks an unset role, and valid is true only above 0, so a role built with
        /// just an ID (level 0) is not yet valid.
        /// </summary>
        int m_level = -1;
        string m_treasurePid = string.Empty;  //宝物Id

        public Role()
        {
        }
        public Role(string roleId)
        {
            m_id = roleId;
            m_level = 0;
        }
        public Role(string roleId, int level)
        {
            m_id = roleId;
            m_level = level;
        }

        /// <summary>
        /// ISerializeData实现
        /// </summary>
        public void Serialize(ISerializer so)
        {
            so.Convert(ref m_id);
            so.Convert(ref m_level);
            so.Convert(ref m_treasurePid);
        }
        public bool DataEquals(object other)
        {
            Role otherInstance = other as Role;
            if (otherInstance == null)
                return false;

            if (!m_id.Equals(otherInstance.m_id) || !m_level.Equals(otherInstance.m_level) || !m_treasurePid.Equals(otherInstance.m_treasurePid))
                return false;
            return true;
        }


        /// <summary>
        /// 测试打印
        /// </summary>
        public static void Test()
        {
            UT.Log("==========Role==========");
            Role rd = new Role("7z");
            rd.level = 1;

            UT.Log(rd.id);
            UT.Log(rd.level);
            UT.Log(rd.name);
            UT.Log(rd.treasure);
            UT.Log(rd.upgradeConsume.pid);
            UT.Log(rd.upgradeConsume.count);
        }

        public bool valid { get { return m_level > 0; } }
        public string name
        {
            get
            {
                // When no attribute row exists for this ID and level, an error is logged and
                // "(Null)" is returned.
                RoleAttrData data = this.data;
                if (data != null)
                {
                    return CDataMngr.GetString(data.m_strNameIndex);
                }
                else
                {
                    Debug.LogError("找不到数据!");
                    return "(Null)";
                }
            }
        }

        /// <summary>
        /// 备注文字
        /// </summary>
        public string text
        {
            get
            {
                RoleAttrData data = this.data;
                if (data != null)
                {
                    return CDataMngr.GetString(data.m_strTextIndex);
                }
                else
                {
                    Debug.LogError("找不到数据");
                    return "(Null)";
                }
            }
        }

        /// <summary>
        /// The row is fetched anew on each read, so name, text and upgradeConsume see null whenever
        /// the table has no row for the current level.
        /// </summary>
        public RoleAttrData data { get { return CDataMngr.GetRoleAttrData(id, level); } }

        public string id { get { return m_id; } }

        /// <summary>
        /// 佣兵实际属性对应的等级
        /// （加上了基地内升级的影响）
        /// </summary>
        public int runtimeLevel
        {
            get
            {
                // Example: saved level 3 with a snapshot bonus of 2.0 gives 5; the bonus is
                // truncated to int before adding.
                return level + (int)User.main.snapshot.Get(EffectType.RUNTIME_ROLE_LEVEL);
            }
        }

        /// <summary>
        /// 佣兵原始属性对应的等级
        /// （存盘用）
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
        /// 消耗值（下一等级对应）
        /// </summary>
        public ItemPair upgradeConsume
        {
            get
            {
                if (data != null)
                {
                    return data.upgradeConsume;
                }
                else
                {
                    // Without data for the current level, the cost is the default ItemPair.
                    return default(ItemPair);
                }
            }
        }
        public void UpgradeWithoutConsume()
        {
            // Skips both the next-level check and the cost.
            this.level += 1;
        }

        /// <summary>
        /// 佣兵升级
        /// </summary>
        /// <param name="itemMngr">背包</param>
        public bool Upgrade(ItemMngr itemMngr)
        {
            // Because && short-circuits, nothing is consumed when the check fails, and the level
            // rises only if Consume also succeeds.
            if (CheckUpgrade(itemMngr) && itemMngr.Consume(upgradeConsume))
            {
                m_level++;
                return true;
            }
            return false;
        }

        /// <summary>
        /// 判断佣兵是否可以升级
        /// </summary>
        /// <param name="itemMngr">背包</param>
        public bool CheckUpgrade(ItemMngr itemMngr)
        {
            // Upgrading needs an attribute row for level + 1 and enough items to pay the cost
            // taken from the current level's row.
            RoleAttrData nextData = CDataMngr.GetRoleAttrData(id, level + 1);

            if (nextData != null && itemMngr.CheckConsume(upgradeConsume))
            {
                return true;
            }
            else
                return false;
        }

        public TreasureData treasure
        {
            get
            {
                // No treasure ID means no treasure; otherwise its data is looked up at the role's
                // saved level, not at runtimeLevel.
                if (string.IsNullOrEmpty(m_treasurePid))
                {
                    return null;
                }
                return CDataMngr.GetTreasureData(m_treasurePid, m_level);
            }
        }
        public string treasurePid
        {
            get { return m_treasurePid; }
            set { m_treasurePid = value; }
        }
    }
}
