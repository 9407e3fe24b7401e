/*
 * Plain record of one activity, with no logic: title and description, three condition/reward
 * pairs, three range condition/reward pairs, and ints for seconds to end, total seconds and state.
 */
using System;

namespace NetWork
{
    public class WeekdayActivityData
    {
        public int m_curIndex;

        public string m_strActivityid;
        public int m_nActtype;
        public string m_strStartScene;
        public string m_strTitle;
        public string m_strDesc;
        public int m_nCondition1;
        public String m_strReward1;
        public int m_nCondition2;
        public string m_strReward2;
        public int m_nCondition3;
        public string m_strReward3;
        public int m_nRangecondition1;
        public string m_strRangereward1;
        public int m_nRangecondition2;
        public string m_strRangereward2;
        public int m_nRangecondition3;
        public string m_strRangereward3;
        public int m_nSecondtoend;
        public int m_nSecondTotal;
        public int m_nState;


        public WeekdayActivityData()
        {

        }
        
    }
}
