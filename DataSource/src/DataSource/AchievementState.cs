/*
 * Achievement states valued 0 to 3 in order of progress; the enum's default value, 0, is the
 * not-started state.
 */
using UnityEngine;

namespace DataSource
{
    /// <summary>
    /// 成就的状态
    /// </summary>
    public enum AchievementState
    {
        E_STATE_NOT_START = 0,                       //尚未开始
        E_STATE_NOT_COMPLETE = 1,                    //未完成
        E_STATE_COMPLETE_NOT_GAIN_REWARD = 2,        //已完成，但是还未领取奖励
        E_STATE_COMPLETE_GAIN_REWARD = 3,            //已完成，并已领取奖励
    }
}
