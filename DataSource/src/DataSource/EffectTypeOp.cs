/*
 * Names the operations an effect entry can apply, each numbered from the EffectType it targets. A
 * plain add takes that type's own number, and a percentage add takes that number plus 100, so one
 * value carries both the target and the kind of add.
 */
namespace DataSource
{
    /// <summary>
    /// Effect operation, read by name from the tables ("OP,value"). EffectTypeOpParser decodes the
    /// number: X_ADD = (int)EffectType.X, X_ADD_PERCENT = 100 + (int)EffectType.X, below 0 invalid.
    /// </summary>
    public enum EffectTypeOp
    {
        INVALID = -1,

        /// <summary>
        /// Plain adds keep the EffectType number as it is, so a type numbered 4 gives 4. This block
        /// and the +100 block stay apart only while every EffectType number is below 100. START_ADD
        /// carries ABSORB_GOLD's number.
        /// </summary>
        START_ADD = (int)EffectType.ABSORB_GOLD,
        COLLISION_DOUBLE_MONEY_ADD = (int)EffectType.COLLISION_DOUBLE_MONEY,
        BEAM_GUN_DOUBLE_SCORE_ADD = (int)EffectType.BEAM_GUN_DOUBLE_SCORE,
        POWER_SHIELD_ADD = (int)EffectType.POWER_SHIELD,
        BIG_FLYING_ADD = (int)EffectType.BIG_FLYING,
        BIG_ROBOT_ADD = (int)EffectType.BIG_ROBOT,
        EJECTER_ADD = (int)EffectType.EJECTER,
        BUF_ITEM_RATE_PERCENT_ADD = (int)EffectType.BUF_ITEM_RATE_PERCENT,
        REVIVE_FLY_DISTANCE_ADD = (int)EffectType.REVIVE_FLY_DISTANCE,
        ALL_ITEM_DURETIME_ADD = (int)EffectType.ALL_ITEM_DURETIME,
        RUNTIME_ROLE_LEVEL_ADD = (int)EffectType.RUNTIME_ROLE_LEVEL,
        /// <summary>
        /// Paired with MONEY_SUBMIT_COUNT_BY_PERCENT: this is still the plain add, even though its
        /// name drops BY_PERCENT.
        /// </summary>
        MONEY_SUBMIT_COUNT_ADD = (int)EffectType.MONEY_SUBMIT_COUNT_BY_PERCENT,
        FREE_RELIVE_COUNT_ADD = (int)EffectType.FREE_RELIVE_COUNT,

        /// <summary>
        /// Percentage adds: the type numbered 4 gives 104, and subtracting 100 gives back 4.
        /// </summary>
        START_ADD_PERCENT = 100 + (int)EffectType.ABSORB_GOLD,
        COLLISION_DOUBLE_MONEY_ADD_PERCENT = 100 + (int)EffectType.COLLISION_DOUBLE_MONEY,
        BEAM_GUN_DOUBLE_SCORE_ADD_PERCENT = 100 + (int)EffectType.BEAM_GUN_DOUBLE_SCORE,
        POWER_SHIELD_ADD_PERCENT = 100 + (int)EffectType.POWER_SHIELD,
        BIG_FLYING_ADD_PERCENT = 100 + (int)EffectType.BIG_FLYING,
        BIG_ROBOT_ADD_PERCENT = 100 + (int)EffectType.BIG_ROBOT,
        EJECTER_ADD_PERCENT = 100 + (int)EffectType.EJECTER,
        BUF_ITEM_RATE_PERCENT_ADD_PERCENT = 100 + (int)EffectType.BUF_ITEM_RATE_PERCENT,
        REVIVE_FLY_DISTANCE_ADD_PERCENT = 100 + (int)EffectType.REVIVE_FLY_DISTANCE,
        ALL_ITEM_DURETIME_ADD_PERCENT = 100 + (int)EffectType.ALL_ITEM_DURETIME,
        RUNTIME_ROLE_LEVEL_ADD_PERCENT = 100 + (int)EffectType.RUNTIME_ROLE_LEVEL,
        MONEY_SUBMIT_COUNT_ADD_PERCENT = 100 + (int)EffectType.MONEY_SUBMIT_COUNT_BY_PERCENT,
        FREE_RELIVE_COUNT_ADD_PERCENT = 100 + (int)EffectType.FREE_RELIVE_COUNT,
    }
}
