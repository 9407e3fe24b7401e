/*
 * Plain record of one system notice; the constructor fills placeholders (ID -1, empty strings,
 * IsNew false), and IsNew wraps m_IsNew.
 */
namespace NetWork
{
    public class SystemNotice
    {
        public int m_nId;

        public string m_strTitle;

        public string m_strNoticeText;

        public string m_strSendTime;

        public bool m_IsNew;

        public SystemNotice()
        {
            m_nId = -1;
            m_strTitle = string.Empty;
            m_strNoticeText = string.Empty;
            m_strSendTime = string.Empty;
            m_IsNew = false;
        }
        public bool IsNew
        {
            get { return m_IsNew; }
            set { m_IsNew = value; }
        }
    }
}
