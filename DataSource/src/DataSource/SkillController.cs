/*
 * Manages the skills of one SkillType that the player can pay for, and holds chosen skills in a
 * queue until they are cast. Refresh rebuilds the list from CDataMngr, and AddCast queues a skill
 * after an affordability check. Flush casts the queue through SkillMngr and deducts each cost from
 * the item manager at that point. Clear drops the queue without spending anything.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using Serializer;
using DataSource.Items;

namespace DataSource
{
    /// <summary>
    /// 技能集合
    /// </summary>
    public class SkillController
    {
        private List<SkillData> m_skill;
        private ItemMngr m_itemMngr;
        private SkillType m_type;
        private List<SkillName> m_raiseSkills = new List<SkillName>();

        public SkillController(SkillType type, ItemMngr itemMngr)
        {
            m_type = type;
            Refresh(itemMngr);
        }

        public void Refresh(ItemMngr itemMngr)
        {
            m_itemMngr = itemMngr;

           // Keeps the skills of this controller's type whose cast cost the given item manager can
           // cover right now. A skill that is not affordable now only appears after a later
           // Refresh, once it can be paid for.
           m_skill = CDataMngr.SearchSkillData(        //找出SkillBar中的技能列表
                  (SkillData data) =>
                         {
                             if (data.type == m_type
                                    && itemMngr.CheckConsume(data.castConsume))
                             {
                                 return true;
                             }
                             return false;
                         });
        }

        public SkillData Find(SkillName name)
        {
           // Linear search by skillEffect: the first matching skill wins, and null means there is
           // none.
           foreach (SkillData temp in m_skill)          
            {
                if (temp.skillEffect == name)
                {
                    return temp;
                }
            }
            return null;
        }

        public bool Containe(SkillName name)
        {
            return !(null == Find(name));
        }

        public bool CheckConsume(SkillName name)
        {
            return m_itemMngr.CheckConsume(GetConsume(name));
        }

        /// <summary>
        /// 得到施放技能的消耗
        /// </summary>
        /// <param name="skillName">技能名</param>
        public ItemPair GetConsume(SkillName skillName)
        {
            SkillData temp = Find(skillName);

            if (temp != null)
            {
                return temp.castConsume;
            }
            // A skill that is not in the current list logs an error and yields ItemPair.Empty.
            Debug.LogError("取SkillData失败！：" + skillName.ToString() + "不存在.");
            return ItemPair.Empty;
        }

        /// <summary>
        /// 增加技能使用
        /// </summary>
        /// <param name="skillName">技能名</param>
        public bool AddCast(SkillName skillName)
        {
            ItemPair pair = GetConsume(skillName);

            //检查是否有钱/物品
            if (m_itemMngr.CheckConsume(pair))
            {
                if (CDataMngr.GetConfig().ChannelName == ChannelName.channel360)
                {
                    //调用360的计费点接口
                    Qihoo360SDK.Use(skillName.ToString(),"use from start select",1,pair.pid,pair.count);
                }
                // Duplicates are allowed; queueing the same skill twice casts it twice in Flush.
                m_raiseSkills.Add(skillName);
                return true;
            }
            return false;
        }

        /// <summary>
        /// 技能应用到魔法阵上
        /// </summary>
        public void Flush()
        {
            for (int i = 0; i < m_raiseSkills.Count; ++i)
            {
                // Each cast pays its cost first, and a skill whose cost can no longer be paid is
                // skipped. The queue is emptied either way.
                Cast(m_raiseSkills[i]);
            }

            m_raiseSkills.Clear();
        }

        /// <summary>
        /// 清除技能使用
        /// </summary>
        public void Clear()
        {
            m_raiseSkills.Clear();
        }

        /// <summary>
        /// 按索引获取技能
        /// </summary>
        /// <param name="index">索引</param>
        public SkillData Get(int index)
        {
            // Valid indices run from 0 to Count - 1, and the exception's parameter name carries
            // the count.
            if (0 <= index && index < m_skill.Count)
            {
                return m_skill[index];
            }
            throw new ArgumentOutOfRangeException(m_skill.Count.ToString());
        }


        /// <summary>
        /// 库存数
        /// </summary>
        public int Count
        {
            get { return m_skill.Count; }
        }

        /// <summary>
        /// 施放技能,并扣除相应消耗
        /// </summary>
        /// <param name="skillName">技能名</param>
        private bool Cast(SkillName skillName)
        {
            // The cost is consumed before SkillMngr.Cast, which looks up a child object named
            // after the skill.
            if (m_itemMngr.Consume(GetConsume(skillName)))
            {
                SkillMngr.Cast(skillName.ToString());
                return true;
            }

            return false;
        }
    }
}
