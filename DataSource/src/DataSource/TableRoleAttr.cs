/*
 * Loads role attributes from XML into a two-level map from role id to a Group, whose levelMap
 * holds one RoleAttrData per level. Parse creates the map, reads each row with LoadObject and
 * files it through Append, which creates a role's Group the first time that role appears. LoadData
 * treats a non-null map as loaded, so a failed read leaves the map null and a later call retries.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

namespace DataSource
{
	public class TableRoleAttr : TableBase
	{
		Dictionary<string, Group> m_data;
		/// <summary>
		/// Holds one role's rows; roleId repeats the dictionary key the group is stored under.
		/// </summary>
		public class Group
		{
			public string roleId;
			public Dictionary<int, RoleAttrData> levelMap = new Dictionary<int, RoleAttrData>();
		}
		public TableRoleAttr()
		{
		}

		public override bool LoadData(string strFileName)
		{
			if(m_data != null)
				return true;
			
			XmlDocument xmldoc = LoadXml(strFileName); 
			if(xmldoc == null)
			{
				return false;
			}

			Parse(xmldoc);
			return true;
		}

		public override void Parse(XmlDocument xmldoc)
		{
			m_data = new Dictionary<string, Group>();
			XmlNodeList nodeItemset = xmldoc.SelectNodes("roleattrinfo/roleattr");
			foreach (XmlNode nodeCur in nodeItemset)
			{
				if (nodeCur != null)
				{
					Append(LoadObject(nodeCur));
				}
			}
		}
		void Append(RoleAttrData data)
		{
			if (!m_data.ContainsKey(data.m_nRoleID))
			{
				var group = new Group();
				group.roleId = data.m_nRoleID;
				m_data.Add(data.m_nRoleID, group);
			}
			// A second row with the same role and level makes Dictionary.Add throw
			// ArgumentException. Parse does not catch it, so the exception leaves LoadData.
			m_data[data.m_nRoleID].levelMap.Add(data.m_nLevel, data);
		}

		/// <summary>
		/// Hands out the live map, which is null before loading.
		/// </summary>
		public Dictionary<string, Group> dict
		{
			get
			{
				return m_data;
			}
		}

		public RoleAttrData GetRoleAttrData(string roleID, int roleLevel)
		{
			if (m_data.ContainsKey(roleID))
			{
				var group = m_data[roleID];
				if (group.levelMap.ContainsKey(roleLevel))
				{
					return group.levelMap[roleLevel];
				}
			}
			return null;
		}

		static RoleAttrData LoadObject(XmlNode nodeCur)
		{
			RoleAttrData item = new RoleAttrData();

			ConvertXmlNodeToString(nodeCur["roleid"], ref item.m_nRoleID);
			ConvertXmlNodeToString(nodeCur["nameindex"], ref item.m_strNameIndex);
			ConvertXmlNodeToString(nodeCur["textindex"], ref item.m_strTextIndex);
			ConvertXmlNodeToString(nodeCur["iconid"], ref item.m_nIconID);
			ConvertXmlNodeToString(nodeCur["bigiconid"], ref item.m_strBigiconID);
			ConvertXmlNodeToInt(nodeCur["level"], ref item.m_nLevel);
			ConvertXmlNodeToEffectPairs(nodeCur, new string[]{"effect1", "effect2", "effect3"}, item.effect);
			ConvertXmlNodeToItemPair(nodeCur["upgradeconsume"], ref item.upgradeConsume);

			return item;
		}
	}
}
