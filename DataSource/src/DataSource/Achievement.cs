/*
 * Persisted progress record for one achievement: a current value, an ID and a state, all read and
 * written through the same Serialize method. Because one method serves both the reader and the
 * writer, the Convert order (value, ID, state) is the stored layout, and reordering it misreads
 * existing data.
 */
using System;
using Serializer;

namespace DataSource
{
    [Serializable]
    public class Achievement : ISerializeData
    {
        private int m_nValue;
        private string m_strID;
        private AchievementState m_state;

        public Achievement()
        {
        }

        /// <summary>
        /// The value starts at zero and the state at its enum default until they are set.
        /// </summary>
        public Achievement(string strID)
        {
            m_strID = strID;
        }

        public void Serialize(ISerializer so)
        {
            so.Convert(ref m_nValue);
            so.Convert(ref m_strID);
            so.ConvertEnum<AchievementState>(ref m_state);
        }

        public bool DataEquals(object other)
        {
            Achievement otherInstance = other as Achievement;
            if (otherInstance == null)
                return false;

            return (this.m_nValue == otherInstance.m_nValue)
                && (this.m_strID == otherInstance.m_strID)
                && (this.m_state == otherInstance.m_state);
        }

        public int CurValue
        {
            get { return m_nValue; }
            set { m_nValue = value; }
        }

        public string AchievementID
        {
            get { return m_strID; }
        }

        public AchievementState State
        {
            get { return m_state; }
            set { m_state = value; }
        }
    }
}
