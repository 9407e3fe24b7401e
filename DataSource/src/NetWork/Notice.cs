/*
 * Plain record of one activity notice; IsNew wraps m_IsNew, which starts true.
 */
namespace NetWork
{
    public class Notice
    {
        public int m_nIndex;
        public string m_strActivityID;
        public int m_nActType;
        public string m_strTitle;
        public string m_strNoticeText;
        public string m_strTime;
        public bool m_IsNew = true;

        public Notice()
        {

        }
        public bool IsNew
        {
            get { return m_IsNew;}
            set { m_IsNew = value; }
        }
    }
}
