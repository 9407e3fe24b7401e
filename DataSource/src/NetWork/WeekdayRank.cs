/*
 * Plain record of one ranking row in an activity: role, character name, m_nDBID, rank and value.
 */
namespace NetWork
{
    public class WeekdayRank
    {
        public int m_curIndex;

        public string m_strActivityid;
        public int m_nActtype;

        public string m_strRoleid;
        public string m_strCharname;
        public int m_nDBID;
        public int m_nRank;
        public int m_nValue;
               

        public WeekdayRank()
        {
        }
        
    }
}
