/*
 * Holds the active quests and a separate list of quest IDs marked invalid, and serializes and
 * compares both in order. Lookups go through FindQuest, which returns the first quest with a
 * matching ID or null. Unlike achievements, missing quests are never created implicitly.
 */
using System;
using System.Collections.Generic;
using Serializer;
using UnityEngine;
namespace DataSource {
	[Serializable]
	public class QuestContainer : ISerializeData {
		public void Serialize(ISerializer so) {
			so.Convert(ref m_quests);
			so.Convert(ref m_invalidQuests);
		}

		public bool DataEquals(object other) {
			QuestContainer right = other as QuestContainer;
			if (right == null) {
				return false;
			}

			if (this.m_invalidQuests.Count != right.m_invalidQuests.Count) {
				return false;
			}
			for (int i = 0; i < m_invalidQuests.Count; ++i) {
				if (this.m_invalidQuests[i] != right.m_invalidQuests[i]) {
					return false;
				}
			}

			if (this.m_quests.Count != right.m_quests.Count) {
				return false;
			}
			for (int i = 0; i < m_quests.Count; ++i) {
				if (!this.m_quests[i].DataEquals(right.m_quests[i])) {
					return false;
				}
			}

			return true;
		}

		public List<Quest> quests {
			get {
				return m_quests;
			}
		}

		public void Clear() {
			m_quests.Clear();
			m_invalidQuests.Clear();
		}

		/// <summary>
		/// If no quest has this ID, a fresh one is appended. If one exists and a non-empty new ID
		/// is given, that entry is renamed in place and its progress reset, keeping its list
		/// position. Otherwise nothing changes and false is returned.
		/// </summary>
		public bool AddQuest(string strQuestID, string strNewQuestID = null) {
			Quest pQuest = FindQuest(strQuestID);
			if (null == pQuest) {
				pQuest = new Quest();
				pQuest.QuestID = strQuestID;
				pQuest.CurValue = 0;
				pQuest.Completed = false;

				m_quests.Add(pQuest);
				return true;
			} else {
				if (!string.IsNullOrEmpty(strNewQuestID)) {
					pQuest.QuestID = strNewQuestID;
					pQuest.CurValue = 0;
					pQuest.Completed = false;

					return true;
				} else {
					return false;
				}
			}
		}

		public void RemoveQuest(string strQuestID) {
			// Removes every quest with the ID, not just the first.
			m_quests.RemoveAll(element =>
			{
				if (element.QuestID == strQuestID) {
					return true;
				}

				return false;
			});
		}



		public Quest GetQuest(string strQuestId) {
			return FindQuest(strQuestId);
		}



		public int UpdateQuestValue(string strQuestID, int nValue) {
			Quest pQuest = FindQuest(strQuestID);
			if (pQuest != null) {
				// The value is a delta, not a total: a quest at 3 updated with 2 ends at 5. A
				// missing quest yields -1.
				pQuest.CurValue += nValue;
				return pQuest.CurValue;
			}

			return -1;
		}

		public bool UpdateQuestState(string strQuestID, bool bState) {
			Quest pQuest = FindQuest(strQuestID);
			if (pQuest != null) {
				pQuest.Completed = bState;
				return true;
			}

			return false;
		}

		public bool CheckInvalidQuest(string questId) {
			return m_invalidQuests.Contains(questId);
		}

		public void SetInvalidQuest(string questId) {
			// Adding an ID twice stores it twice, though CheckInvalidQuest needs only one copy.
			m_invalidQuests.Add(questId);
		}

		Quest FindQuest(string strQuestID) {
			Quest pQuest = m_quests.Find(element =>
			{
				if (element.QuestID == strQuestID) {
					return true;
				}

				return false;
			});

			return pQuest;
		}

		private List<Quest> m_quests = new List<Quest>();
		private List<string> m_invalidQuests = new List<string>();
	}
}
