/*
 * Loads achievement rows from XML into a dictionary keyed by id, plus a list of ids in file order,
 * and answers lookups by id. LoadData runs Parse at most once per table object. Parse converts
 * each achievementinfo/achievement node and skips any node whose conversion throws or whose id is
 * already present.
 */
using DataSource.Items;
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

namespace DataSource
{
	internal class TableAchievement: TableBase
	{
		
		public override bool LoadData(string strFileName)
		{
			// A second call returns true without reparsing, so entries are never added twice.
			if (m_bLoaded)
				return true;
			
			XmlDocument xmldoc = LoadXml(strFileName);
			if (null == xmldoc)
				return false;
			
			Parse(xmldoc);
			
			m_bLoaded = true;
			return true;
		}
		
		public override void Parse(XmlDocument xmldoc)
		{
			int nNumData = 0;
			XmlNodeList list = xmldoc.SelectNodes("achievementinfo/achievement");

			foreach (XmlNode nodeCur in list)
			{
				if (nodeCur == null)
					continue;
				AchievementData data;
				try
				{					
					data = LoadData(nodeCur);
				}
				catch (Exception e)
				{
					// nNumData counts only entries already added, so the logged number is that
					// count, not the node's position in the file.
					Debug.LogError(e.Message + " : line = " + nNumData);
					continue;
				}

				try
				{
					// Dictionary.Add throws ArgumentException on a repeated id before the list is
					// touched, so a duplicate id appears once in both collections.
					m_Data.Add(data.m_strID, data);
					m_listAchievement.Add(data.m_strID);
				}
				catch (ArgumentException)
				{
					Debug.LogWarning("AchievementData Error level reduplicate: " + data.m_strID);
					continue;
				}
				catch (Exception e)
				{
					Debug.LogWarning("TableAchievement.Load:" + e.Message);
					continue;
				}
		
				++nNumData;
			}
		}

		private static AchievementData LoadData(XmlNode nodeCur)
		{
			AchievementData data;
			data = new AchievementData ();

			data.m_strID = String.Empty;
			ConvertXmlNodeToString(nodeCur["achievementid"], ref data.m_strID);
			ConvertXmlNodeToEnumValue<AchievementType>(nodeCur["logictype"],ref data.m_strLogicType);
			ConvertXmlNodeToEnumValue<CompleteType>(nodeCur["completetype"],ref data.m_strCompleteType,CompleteType.NORMAL);
			data.m_strTitleIndex = String.Empty;
			ConvertXmlNodeToString(nodeCur["titleindex"], ref data.m_strTitleIndex);
			data.m_strDescIndex = string.Empty;
			ConvertXmlNodeToString(nodeCur["descindex"], ref data.m_strDescIndex);
			data.m_strIcon = string.Empty;
			ConvertXmlNodeToString(nodeCur["iconindex"], ref data.m_strIcon);
							
			ConvertXmlNodeToItemPair (nodeCur["reward"],ref data.m_Reward);			
			ConvertDataSet<string>(nodeCur ["condition1"],data.m_listCondition1);
			
			data.m_nCondition2 = -1;
			ConvertXmlNodeToInt(nodeCur["condition2"], ref data.m_nCondition2, 0);			
			
			return data;
		}

		/// <summary>
		/// Returns null for an unknown id; a null strID makes ContainsKey throw
		/// ArgumentNullException.
		/// </summary>
		public AchievementData GetAchievementDataByID(string strID)
		{
			if (m_Data.ContainsKey(strID))
				return m_Data[strID];
			
			return null;
		}
		
		//------------------------------------------------------
		private bool m_bLoaded = false;
		private Dictionary<string, AchievementData> m_Data = new Dictionary<string, AchievementData>();
		
		private List<string> m_listAchievement = new List<string> ();
		
		
		/// <summary>
		/// Returns the live list itself, so changes made by a caller alter this table's contents.
		/// </summary>
		public List<string> AchievementList {
			get
			{
				return m_listAchievement; 
			}
		}
		
		
	}
}
