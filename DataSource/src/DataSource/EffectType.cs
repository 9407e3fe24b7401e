namespace DataSource
{
    /// <summary>
    /// 效果类型
    /// </summary>
    public enum EffectType
    {
        /// <summary>
        /// NONE is -1, so default(EffectType) is ABSORB_GOLD rather than NONE.
        /// </summary>
        NONE = -1,
        ABSORB_GOLD = 0,              //吸金
        COLLISION_DOUBLE_MONEY = 1,   //定价，撞击双倍金钱
        BEAM_GUN_DOUBLE_SCORE = 2,    //激光枪双倍积分
        POWER_SHIELD = 3,             //保护罩，撞击免死
        BIG_FLYING = 4,               //怒龙翱翔, 大鸟飞行
        BIG_ROBOT = 5,                //完美加速器,大机器人
        EJECTER = 6,                  //弹射器，玩家地面撞击,直接起飞
        /// <summary>
        /// Values 7 to 12 have no BuffType counterpart. Only 0 to 6 align with it.
        /// </summary>
        BUF_ITEM_RATE_PERCENT = 7,    //道具,出现比率变化
        REVIVE_FLY_DISTANCE = 8,      //复活后起飞距离变化
        ALL_ITEM_DURETIME = 9,        //全体道具持续时间改变
        RUNTIME_ROLE_LEVEL = 10,      //出战中角色等级改变
        MONEY_SUBMIT_COUNT_BY_PERCENT = 11,   //金钱一次性显示累加效果，伴随着百分比
        FREE_RELIVE_COUNT = 12,       //每次免费复活的次数改变
    }
}
