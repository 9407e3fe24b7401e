/*
 * Plain record of one role's standing in an activity, with no logic: rank, value and four reward
 * flags.
 */
namespace NetWork
{
    public class MyWeekdayData
    {
        public int m_curIndex;

        public string m_strActivityid;
        public int m_nActtype;

        public string m_strRoleid;
        public int m_nRank;
        public int m_nValue;

        public int m_nRewardFlag1;
        public int m_nRewardFlag2;
        public int m_nRewardFlag3;
        public int m_nRankRewardFlag;


        public MyWeekdayData()
        {
        }
        
    }
}
