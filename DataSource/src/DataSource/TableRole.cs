/*
 * Loads per-level role progression from XML into the inherited m_Data keyed by level, with the
 * experience needed to level up and a score parameter for each level. LoadData parses once and
 * sets m_bLoaded. GetRoleData returns null for a level with no row, and GetRoleDataCount reports
 * how many levels were stored.
 */
using System;
using System.Xml;
using UnityEngine;

namespace DataSource
{
	class TableRole: TableBaseClassic
	{
		public TableRole()
		{
		}

		public override bool LoadData(string strFileName)
		{
			if(m_bLoaded)
				return true;
			
			XmlDocument xmldoc = LoadXml(strFileName); 
			if(xmldoc == null)
			{
                return false;
			}

			Parse(xmldoc);
			m_bLoaded = true;

            return true;
		}

		public override void Parse(XmlDocument xmldoc)
		{
			XmlNodeList nodeRoleset = xmldoc.SelectNodes("roleinfo/role");
			foreach (XmlNode nodeCur in nodeRoleset)
			{
				if (nodeCur != null)
				{
					UserData data = new UserData();

				    data.m_nLevel = -2;
				    ConvertXmlNodeToInt(nodeCur["level"], ref data.m_nLevel, 0);

				    data.m_nExp2Levelup = -2;
				    ConvertXmlNodeToInt(nodeCur["exp2levelup"], ref data.m_nExp2Levelup, 0);

				    data.m_nScoreTime = -2;
					ConvertXmlNodeToInt(nodeCur["scoreparam"], ref data.m_nScoreTime);

					try
					{
						// A repeated level that Add rejects with ArgumentException is logged as a
						// warning, and the first row stays.
						m_Data.Add(data.m_nLevel, data);
					}
					catch (System.ArgumentException)
					{
						Debug.LogWarning("RoleData Error level reduplicate: " + data.m_nLevel);
					}
					catch (System.Exception)
					{
						continue;
					}
				}
			}
		}

		public UserData GetRoleData(int nLevel)
		{
			if (m_Data.Contains(nLevel))
				return m_Data[nLevel] as UserData;
			return null;
		}

		#region custom methods
		public int GetRoleDataCount()
		{
			return m_Data.Count;
		}
		#endregion custom methods
	}
}
