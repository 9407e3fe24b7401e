/*
 * Keeps the saved list of achievements and looks them up by ID. Every lookup goes through
 * FindAchievement, which appends a new achievement for an unknown ID. Reading a value or state, or
 * updating, with a new ID therefore also grows the list that gets serialized and compared.
 */
using System;
using System.Collections.Generic;
using Serializer;
namespace DataSource {
	[Serializable]
	public class AchieveContainer : ISerializeData {
		public void Serialize(ISerializer so) {
			so.Convert(ref m_listAchievements);
		}


		/// <summary>
		/// Compares the number of achievements and each achievement's value and state.
		/// </summary>
		public bool DataEquals(object other) {
			AchieveContainer right = other as AchieveContainer;
			// Counts are compared first so the indexed loop stays in range for both lists; the
			// comparison is positional.
			if (this.m_listAchievements.Count != right.m_listAchievements.Count) {
				return false;
			}

			for (int i = 0; i < this.m_listAchievements.Count; ++i) {
				if (!this.m_listAchievements[i].DataEquals(right.m_listAchievements[i])) {
					return false;
				}
			}

			return true;
		}

		public int GetValueByID(string strID) {
			int nValue = 0;
			Achievement pAchievement = FindAchievement(strID);
			if (pAchievement != null) {
				nValue = pAchievement.CurValue;
			}

			return nValue;
		}

		public AchievementState GetStateByID(string strID) {
			Achievement pAchievement = FindAchievement(strID);
			if (pAchievement != null) {
				return pAchievement.State;
			}

			return AchievementState.E_STATE_NOT_START;
		}

		public void UpdateAchievement(string strID, int nValue, AchievementState state) {
			Achievement pAchievement = FindAchievement(strID);
			if (pAchievement != null) {
				pAchievement.CurValue = nValue;
				pAchievement.State = state;
			}
		}

		public void ResetAll() {
			m_listAchievements.Clear();
		}

		/// <summary>
		/// Returns the first achievement with a matching ID, or a newly created and appended one,
		/// so the result is never null. The empty-list branch ends the same way as a failed search.
		/// </summary>
		public Achievement FindAchievement(string strID) {
			if (m_listAchievements.Count > 0) {
				Achievement pAchievement = m_listAchievements.Find(element =>
				{
					if (element.AchievementID == strID) {
						return true;
					}
					return false;
				});

				if (pAchievement == null) {
					pAchievement = new Achievement(strID);
					m_listAchievements.Add(pAchievement);
				}

				return pAchievement;
			} else {
				Achievement pAchievement = new Achievement(strID);
				m_listAchievements.Add(pAchievement);
				return pAchievement;
			}
		}

		private List<Achievement> m_listAchievements = new List<Achievement>();
	}
}
