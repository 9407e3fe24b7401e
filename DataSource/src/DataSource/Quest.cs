/*
 * Persisted state of one quest: a progress value, the quest ID and a completion flag. Serialize is
 * shared by reader and writer, so the order value, ID, completed defines the stored layout.
 * DataEquals treats two quests as equal only when all three fields match.
 */
using System;
using Serializer;

namespace DataSource
{
    [Serializable]
    public class Quest : ISerializeData
    {
        private int m_nValue;
        private string m_strQuestID;
        private bool m_bCompleted;

        /// <summary>
        /// A new quest has value 0, a null ID and is not completed until the properties are set.
        /// </summary>
        public Quest()
        { 

        }

        public void Serialize(ISerializer so)
        {
            so.Convert(ref m_nValue);
            so.Convert(ref m_strQuestID);
            so.Convert(ref m_bCompleted);
        }

        public bool DataEquals(object other)
        {
            Quest otherInstance = other as Quest;
            if (otherInstance == null)
                return false;

            return (this.m_nValue == otherInstance.m_nValue)
                && (this.m_strQuestID == otherInstance.m_strQuestID)
                && (this.m_bCompleted == otherInstance.m_bCompleted);
        }

        public int CurValue
        {
            get { return m_nValue; }
            set { m_nValue = value; }
        }

        public string QuestID
        {
            get { return m_strQuestID; }
            set { m_strQuestID = value; }
        }

        public bool Completed
        {
            get { return m_bCompleted; }
            set { m_bCompleted = value; }
        }
    }
}
