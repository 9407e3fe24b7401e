namespace DataSource
{
    /// <summary>
    /// 成就类型枚举定义
    /// </summary>
    public enum AchievementType
    {
        /// <summary>
        /// Values are implicit from 0: ACH_RUN_DISTANCE is 1, and ACH_LV_UP ends at 14.
        /// </summary>
        ACH_RUN_COUNT = 0,          //奔跑次数(回合制,有出战就算奔跑一次)
        ACH_RUN_DISTANCE,           //奔跑距离
        ACH_COLLECT_GOLD,           //收集金币
        ACH_RUN_COLLECT_ITEM,       //出战中收集道具
        ACH_USE_SCENEITEM,          //使用场景道具
        ACH_RELIVE,                 //复活成功
        ACH_DEAD,                   //死亡
        ACH_BEGIN_USE_ITEM,         //出战前使用道具
        ACH_ITEM_LVUP,              //道具升级
        ACH_UNLOCK_ROLE,            //解锁角色
        ACH_UNLOCK_ROLE_COUNT,      //解锁角色数量
        ACH_UNLOCK_TREASURE,        //解锁宝箱
        ACH_UNLOCK_TREASURE_COUNT,  //解锁宝箱数量
        ACH_COST_ITEM,              //兑换道具
        ACH_LV_UP,                  //升级
    }

    /// <summary>
    /// buff类型
    /// </summary>
    public enum BuffType
    {
        /// <summary>
        /// These match EffectType's first seven values by name and number, from ABSORB_GOLD 0 to
        /// EJECTER 6.
        /// </summary>
        ABSORB_GOLD,                //吸金
        COLLISION_DOUBLE_MONEY,     //定价
        BEAM_GUN_DOUBLE_SCORE,      //激光枪双倍计分
        POWER_SHIELD,               //保护罩
        BIG_FLYING,                 //怒龙翱翔
        BIG_ROBOT,                  //完美加速器
        /// <summary>
        /// A member added here without the same value in EffectType breaks that alignment.
        /// </summary>
        EJECTER,                    //弹射器buff
    }
}
