/*
 * Shared list of Mail keyed by m_n64MailID. Each method takes a Monitor lock on a private array,
 * so reads and edits from different threads don't interleave. The Mail objects themselves are
 * handed out as they are and are not locked.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace NetWork
{
    public class MailBox
    {
        private List<Mail> m_MailList = new List<Mail>();
        /// <summary>
        /// The lock object is private and never handed out, so outside code can't take the same
        /// lock.
        /// </summary>
        private char[] m_Lock = new char[1];
        public MailBox()
        {
            Clear();
        }

        public void Clear()
        {
            Monitor.Enter(this.m_Lock);
            m_MailList.Clear();
            Monitor.Exit(this.m_Lock);
        }

        /// <summary>
        /// Upsert: replaces every entry with the same ID, since the loop doesn't stop at the first,
        /// and appends only when none matches.
        /// </summary>
        public void UpdateMail(Mail mail)
        {
            Monitor.Enter(this.m_Lock);
            bool find = false;
            for (int i = 0; i < m_MailList.Count; ++i)
            {
                if (m_MailList[i].m_n64MailID == mail.m_n64MailID)
                {
                    m_MailList[i] = mail;
                    find = true;
                }
            }
            if (find == false)
            {
                m_MailList.Add(mail);
            }
            Monitor.Exit(this.m_Lock);
        }

        public int GetMailCount()
        {
            Monitor.Enter(this.m_Lock);
            int nCount = m_MailList.Count;
            Monitor.Exit(this.m_Lock);
            return nCount;
        }
        public Mail GetbyIndex(int index)
        {
            Monitor.Enter(this.m_Lock);
            try
            {
                // An index past the end yields null instead of throwing; finally releases the lock
                // on every exit.
                if (index >= m_MailList.Count)
                {
                    return null;
                }

                return m_MailList[index];
            }
            finally
            {
                Monitor.Exit(this.m_Lock);
            }
        }

        /// <summary>
        /// Removes only the first match and returns its former index, or -1 when no mail has that
        /// ID.
        /// </summary>
        public int DeleteMail(Int64 mailID)
        {
            Monitor.Enter(this.m_Lock);
            int nRet = -1;
            for (int i = 0; i < m_MailList.Count; ++i)
            {
                Mail tmpMail = m_MailList[i];
                if (tmpMail.m_n64MailID == mailID)
                {
                    nRet = i;
                    m_MailList.RemoveAt(i);
                    break;
                }
            }
            Monitor.Exit(this.m_Lock);
            return nRet;
        }

        /// <summary>
        /// Only tests whether the ID is present; the mail itself comes from GetbyIndex.
        /// </summary>
        public bool FindMailByMailID(Int64 mailID)
        {
            bool bRet = false;
            Monitor.Enter(this.m_Lock);
            for (int i = 0; i < m_MailList.Count; ++i)
            {
                Mail tmpMail = m_MailList[i];
                if (tmpMail.m_n64MailID == mailID)
                {
                    bRet = true;
                    break;
                }
            }
            Monitor.Exit(this.m_Lock);
            return bRet;
        }
    }
    
}
