/*
 * Loads quest definitions from XML into a dictionary keyed by quest id, and answers which quests
 * apply to a player level. LoadData reads the file once. Parse converts each row through the
 * static LoadData overload and skips rows that throw during conversion or whose id is already
 * present. Enum fields fall back to the default passed to ConvertXmlNodeToEnumValue, and
 * GetQuestByLevel treats a zero level bound as open.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

namespace DataSource
{
	public class TableQuest : TableBase
	{
		private Dictionary<string, QuestData>	m_Data = new Dictionary<string, QuestData>();
		bool	m_bLoaded = false;
	 
	    public TableQuest()
		{
		}
		public override bool LoadData(string strFileName)
		{
			if(m_bLoaded)
				return true;
			
			XmlDocument xmldoc = LoadXml(strFileName); 
			if(xmldoc == null)
				return false;

			Parse(xmldoc);
			m_bLoaded = true;
			return true;
		}
		public override void Parse(XmlDocument xmldoc)
		{
			// Advanced only after a successful add, so the value in an error log counts earlier
			// accepted rows, not the position in the file.
			int nLine = 0;
			XmlNodeList nodeQuestset = xmldoc.SelectNodes("questinfo/quest");
			foreach (XmlNode nodeCur in nodeQuestset)
			{
				if (nodeCur != null)
				{
					QuestData data;
					
					try 
					{
						data = LoadData(nodeCur);
					}
					catch (Exception ex) 
					{
						Debug.LogError(ex.Message + " : line = " + nLine);
						continue;
					}
					
					try 
					{
						m_Data.Add(data.m_strQuestID, data);
					}
					catch (System.ArgumentException) 
					{
						Debug.LogWarning("QuestData Error level reduplicate: " + data.m_strQuestID );
						continue;
					}
					catch(Exception ex)
					{
						Debug.LogWarning("TableQuest.Load:" + ex.Message);
						continue;
					}
					nLine++;
				}
			}
		}

		private static QuestData LoadData(XmlNode nodeCur)
		{
			QuestData item = new QuestData();

			item.m_strQuestID = string.Empty;
			ConvertXmlNodeToString(nodeCur["questid"], ref item.m_strQuestID);

			ConvertXmlNodeToEnumValue<QuestLogicType>(nodeCur["logictype"], ref item.m_strLogicType, QuestLogicType.QUEST_RUNNING_ROADBLOCK);

			ConvertXmlNodeToEnumValue<CompleteType>(nodeCur["completetype"], ref item.m_strCompleteType, CompleteType.NORMAL);

			ConvertXmlNodeToEnumValue<QuestTriggerType>(nodeCur["triggertype"], ref item.m_strTriggerType, QuestTriggerType.QUEST_TRIGGER_ONCE);

			item.m_strTextIndex = string.Empty;
			ConvertXmlNodeToString(nodeCur["textindex"], ref item.m_strTextIndex);

			item.m_nLevelStart = -1;
			ConvertXmlNodeToInt(nodeCur["levelstart"], ref item.m_nLevelStart, 0);

			item.m_nLevelEnd = -1;
			ConvertXmlNodeToInt(nodeCur["levelend"], ref item.m_nLevelEnd, 0);

			item.m_nWeight = -1.0f;
			ConvertXmlNodeToFloat(nodeCur["weight"], ref item.m_nWeight, 0);

			ConvertXmlNodeToInt(nodeCur["reward"], ref item.reward, 0);

			ConvertDataSet(nodeCur["condition1"], item.m_listCondition1);

			item.m_nCondition2 = -1;
			ConvertXmlNodeToInt(nodeCur["condition2"], ref item.m_nCondition2, 0);

			ConvertXmlNodeToItemPair(nodeCur["vipcost"], ref item.vipCostConsume);

			return item;
		}	

		/// <summary>
		/// Returns null for an unknown id instead of throwing.
		/// </summary>
		public QuestData GetQuestData(string strQuestID)
		{
			if (m_Data.ContainsKey(strQuestID))
			{
				return m_Data[strQuestID];
			}
			return null;
		}

		public List<string> GetQuestByLevel(int nLevel)
		{
			// Returns quest ids rather than QuestData, in dictionary enumeration order.
			List<string> questList = new List<string>();

			foreach(KeyValuePair<string, QuestData> keyValue in m_Data)
			{
				QuestData data = keyValue.Value;
				
				// Zero on either bound means no limit on that side, and the bounds are inclusive.
				// Start 0 and end 10 matches levels up to 10; start 5 and end 0 matches level 5
				// and above; start 5 and end 10 matches levels 5 through 10.
				if (data.m_nLevelStart == 0 && data.m_nLevelEnd == 0)
				{
					questList.Add(data.m_strQuestID);
				}
				else if (data.m_nLevelStart == 0 && nLevel <= data.m_nLevelEnd)
				{
					questList.Add(data.m_strQuestID);
				}
				else if (nLevel >= data.m_nLevelStart && data.m_nLevelEnd == 0)
				{
					questList.Add(data.m_strQuestID);					
				}
				else if (nLevel >= data.m_nLevelStart && nLevel <= data.m_nLevelEnd)
				{
					questList.Add(data.m_strQuestID);
				}
			}
			return questList;
		}
	}
}
