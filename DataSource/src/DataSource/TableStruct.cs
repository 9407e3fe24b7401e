/*
 * Holds plain data records that the table parsers fill field by field. It also defines EffectPair,
 * which pairs an EffectTypeOp with a float and formats it for display. Most records start with
 * placeholder defaults that parsers overwrite. List fields are created up front because the list
 * helpers refill an existing list instead of creating one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DataSource
{
    using ItemPair = Items.ItemPair;
    /// <summary>
    /// Built by ConvertToEffectPair from "OP,value". An instance from the parameterless constructor
    /// keeps op INVALID, so valid is false until op is set.
    /// </summary>
    [Serializable]
    public class EffectPair
    {
        public float value;
        public EffectTypeOp op = EffectTypeOp.INVALID;
        public EffectPair() { }
        public EffectPair(EffectTypeOp inOp, float inValue)
        {
            op = inOp;
            value = inValue;
        }
        /// <summary>
        /// True for any op other than INVALID, including ops that ToString formats through its
        /// default branch.
        /// </summary>
        public bool valid { get { return op != EffectTypeOp.INVALID; } }

        public override string ToString()
        {
            // Flat "_ADD" ops print the raw value. Percentage ops print value times 100 with a
            // "%". Any other op, INVALID included, falls to the raw value.
            switch (op)
            {
                case EffectTypeOp.START_ADD:
                case EffectTypeOp.COLLISION_DOUBLE_MONEY_ADD:
                case EffectTypeOp.BEAM_GUN_DOUBLE_SCORE_ADD:
                case EffectTypeOp.POWER_SHIELD_ADD:
                case EffectTypeOp.BIG_FLYING_ADD:
                case EffectTypeOp.BIG_ROBOT_ADD:
                case EffectTypeOp.EJECTER_ADD:
                case EffectTypeOp.REVIVE_FLY_DISTANCE_ADD:
                case EffectTypeOp.ALL_ITEM_DURETIME_ADD:
                case EffectTypeOp.RUNTIME_ROLE_LEVEL_ADD:
                case EffectTypeOp.MONEY_SUBMIT_COUNT_ADD:
                case EffectTypeOp.FREE_RELIVE_COUNT_ADD:
                    {
                        return value.ToString();
                    }
                case EffectTypeOp.BUF_ITEM_RATE_PERCENT_ADD:
                case EffectTypeOp.START_ADD_PERCENT:
                case EffectTypeOp.COLLISION_DOUBLE_MONEY_ADD_PERCENT:
                case EffectTypeOp.BEAM_GUN_DOUBLE_SCORE_ADD_PERCENT:
                case EffectTypeOp.POWER_SHIELD_ADD_PERCENT:
                case EffectTypeOp.BIG_FLYING_ADD_PERCENT:
                case EffectTypeOp.BIG_ROBOT_ADD_PERCENT:
                case EffectTypeOp.EJECTER_ADD_PERCENT:
                case EffectTypeOp.BUF_ITEM_RATE_PERCENT_ADD_PERCENT:
                case EffectTypeOp.REVIVE_FLY_DISTANCE_ADD_PERCENT:
                case EffectTypeOp.ALL_ITEM_DURETIME_ADD_PERCENT:
                case EffectTypeOp.RUNTIME_ROLE_LEVEL_ADD_PERCENT:
                case EffectTypeOp.MONEY_SUBMIT_COUNT_ADD_PERCENT:
                case EffectTypeOp.FREE_RELIVE_COUNT_ADD_PERCENT:
                    {
                        // Example: 0.25 gives 25.0, truncates to 25, matches within 0.00001, and
                        // prints "25%". 0.125 gives 12.5, truncates to 12, and the 0.5 gap takes
                        // the other branch. The cast truncates toward zero, and both branches
                        // write a Debug.Log line on every call.
                        float tempFloate = value * 100f;
                        int tempValue = (int)tempFloate;
                        float tempIntToFloat = (float)tempValue;

                        if (Mathf.Abs(tempIntToFloat - tempFloate) <= 0.00001f)
                        {
                            Debug.Log("equal");
                            return tempValue.ToString() + "%";
                        }
                        else
                        {
                            Debug.Log("iv=" + tempValue.ToString() + ",fv=" + tempIntToFloat.ToString() + ",not equal");
                            // One decimal place, so 0.1234 gives 12.34 and prints "12.3%".
                            return tempFloate.ToString("0.0") + "%";
                        }
                    }
                default:
                    {
                        return value.ToString();
                    }
            }
        }
    }
    [Serializable]
    public class UserData
    {
        public int m_nLevel;											// 等级
        public int m_nExp2Levelup;										// 升级经验
        public int m_nScoreTime;
    };
    /// <summary>
    /// Filled by TableItem.LoadObject. pid is that table's key and must be unique within one file.
    /// </summary>
    [Serializable]
    public class ItemData
    {
        public ItemType itemType;								//道具类型							 
        public string pid;								//主索引：objectIndex   TreasureIndex OR RoleIndex
        public string nameIndex;								//对应的名称索引
        public string textIndex;								//对应的描述索引
        public string iconID;										//宝物icon应icon，格式为object_icon_X
        public string bigiconID;                                                // 大图ID    
        public string modelID;										//model ID,格式为model_X
    }
    [Serializable]
    public class TreasureData
    {
        public string pid;

        public int m_nLevel;											// 等级

        /// <summary>
        /// ItemPair comes from the Items namespace via the alias at the top of the file.
        /// </summary>
        public ItemPair consume;							// 升级消耗

        public List<EffectPair> effect = new List<EffectPair>();										//宝物效果类型，格式为:"effect_speedUp,0.10|0.20,effect_noInvincible,1.0"	

        public List<EffectPair> specialEffect = new List<EffectPair>();								//宝物特殊效果类型		, 取值范围见EFFECT_TYPE_OP	
        public string specialEffectValidTarget;
    };
    [Serializable]
    public class RoleAttrData
    {
        public string m_nRoleID = "-2";		 									//对应主角的ID
        public string m_strNameIndex = "-2";								// 对应的NameIndex
        public string m_strTextIndex = "-2";								// 对应的TextIndex
        public string m_nIconID = "-2";											// 对应的IconID
        public int m_nLevel = -2;												//等级
        public ItemPair upgradeConsume;                               //升级消耗
        public List<EffectPair> effect = new List<EffectPair>();										//主角属性系数列表，格式为:"effect_runSpeed;3.0|10,effect_jumpMutilparty;0.0:2.0|1.0:5.0"	
        public string m_strBigiconID;							//大图
    }
    [Serializable]
    public class QuestData
    {
        public String m_strQuestID = string.Empty;				//详见《任务的平衡与运营.docx》
        public QuestLogicType m_strLogicType;				//取值为QUEST_LOGIC_TYPE,详见《任务的平衡与运营.docx》
        public CompleteType m_strCompleteType;			//取值为COMPLETE_TYPE,详见《任务的平衡与运营.docx》
        public QuestTriggerType m_strTriggerType;		//取值为TRIGGER_TYPE, 详见《任务的平衡与运营.docx》
        public String m_strTextIndex = string.Empty;			//任务描述 textindex 索引
        public int m_nLevelStart = -1;						//有效等级起始范围
        public int m_nLevelEnd = -1;						//有效等级结束范围
        public float m_nWeight = -1;							//权重（决定随机到该任务的概率高底）
        public List<String> m_listCondition1 = new List<string>();	//条件1		//详见《任务的平衡与运营.docx》
        public int m_nCondition2 = -1;					//条件2		//详见《任务的平衡与运营.docx》
        public int reward;							//任务完成后的奖励
        public ItemPair vipCostConsume;            //刷新消耗(VIP用)
    };

    public class ShopData
    {
        public int m_nID = -1;											//商店商品ID
        public int m_nShopType = -1;										//商店类型,参照SHOPTYPE
        public int m_nOrder = -1;
        public string m_strIconIndex = string.Empty;						//在cache.dat 中索引，使用textures_library.dat中对应条目的value
        public string m_strNameIndex = string.Empty;						//在cache.dat 中索引，使用stringtables_library.dat中对应条目的value
        public string m_strTextIndex = string.Empty;						//在cache.dat 中索引，使用stringtables_library.dat中对应条目的value

        public ItemPair consume;                                 //消耗

        public List<ItemPair> reward;
    }
    public class LevelData
    {
        public string name;
        public string nameIndex;
        public string textIndex;
        public string iconId;
        public string pictureId;
        public int unlockUserLevel;
        public ItemPair unlockConsume;
        public ItemPair beginConsume;
        public string awardObjectIndex1;
        public string awardObjectIndex2;
        public string awardObjectIndex3;
    }
    public class SkillData
    {
        public SkillName skillEffect;//技能名称         
        public SkillType type;//技能类别   
        public int order;
        public string iconId;
        public string nameIndex;
        public ItemPair castConsume = new ItemPair();//技能消耗
    };
    /// <summary>
    /// Filled by TableHelp. The empty-string defaults are what a missing element leaves in place.
    /// </summary>
    public class HelpData
    {
        public string m_strHelpID = string.Empty;						//求助ID
        public string m_strTitleIndex = string.Empty;					//在cache.dat 中索引，使用stringtables_library.dat中对应条目的value
        public string m_strTextIndex = string.Empty;						//在cache.dat 中索引，使用stringtables_library.dat中对应条目的value
    }
    /// <summary>
    /// Filled by TableExchange.Parse. m_id is the Hashtable key there, and every int field becomes
    /// 0 when its element is missing or not an integer.
    /// </summary>
    public class ExchangeData
    {
        public int m_id;
        public string m_strPidfrom;
        public int m_nCountfrom;
        public string m_strPidto;
        public int m_nCountto;
    }
    public class LogonAwardData
    {
        public string m_strAwardID;
        public int m_nDay;
        public ItemPair m_award;
    }
    public class AchievementData
    {
        public string m_strID;					//成就ID
        public AchievementType m_strLogicType;			//取值为achievementtype
        public CompleteType m_strCompleteType;		//取值为completeType  
        public string m_strTitleIndex;		//成就标题 index
        public string m_strDescIndex;		//成就描述 index
        public string m_strIcon;		//成就icon

        public List<string> m_listCondition1 = new List<string>();//条件1	
        public int m_nCondition2 = -1;				//条件2	
        public ItemPair m_Reward;						//奖赏						
    }
    public class CharNameData
    {
        public string m_StrFirstName;
        public string m_StrSecondName;
        public string m_StrLastName;
    }
    /// <summary>
    /// Filled by ConvertXmlNodeToPackageItemList from "(item,value,type)" groups. The text order is
    /// m_strItem, m_nValue, m_nType, which differs from the declaration order here.
    /// </summary>
    public class PackageItem
    {
        public int m_nType;
        public string m_strItem;
        public int m_nValue;

    }
    public class PackageData
    {
        public String m_strPackageID;
        public int m_nOrder;
        public String m_strPackageName;
        public String m_strIcon;
        public String m_strTextIndex;
        public ItemPair m_sConsume;
        public int m_nLimitType;
        public int m_nCountLimit_of_Buy; // -1 无限制
        public string m_startTime;
        public string m_endTime;
        /// <summary>
        /// Created up front because ConvertXmlNodeToPackageItemList returns without filling
        /// anything when handed a null list.
        /// </summary>
        public List<PackageItem> m_sItems = new List<PackageItem>();

    }
    public class LevelBoxData
    {

        public int m_nLevel;
        public int m_nType;
        public string m_strItem;
        public ItemPair m_sForceOpenConsume;
        public int m_nWeight;
        /// <summary>
        /// Created up front for the same reason: ConvertXmlNodeToIntList does nothing with a null
        /// list.
        /// </summary>
        public List<int> m_ValueList = new List<int>();
    }
    /// <summary>
    /// Filled by TableCharge. m_strID is the dictionary key, and m_nGainCount is 0 when its element
    /// is missing or not an integer.
    /// </summary>
    public class ChargeData
    {
        public string m_strID;
        public string m_strGainId;
        public int m_nGainCount;
    }
}
