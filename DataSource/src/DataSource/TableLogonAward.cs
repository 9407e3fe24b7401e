/*
 * Loads daily logon awards from XML into a dictionary keyed by day number, and returns the award
 * for a given day. LoadData reads the file once, guarded by m_bLoaded. Parse turns each row into a
 * LogonAwardData through the static LoadData overload and then adds it. A day with no row gives
 * null.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

namespace DataSource
{
	class TableLogonAward : TableBase
	{
		private Dictionary<int, LogonAwardData>	m_Data = new Dictionary<int, LogonAwardData>();
		bool	m_bLoaded;

	    public TableLogonAward()
		{
		    m_bLoaded = false;
		}
		public override bool LoadData(string strFileName)
		{
			if(m_bLoaded)
				return true;
			
			XmlDocument xmldoc = LoadXml(strFileName); 
			if(xmldoc == null)
			{
				Debug.LogError("Xml File load failed:" + strFileName);
				return false;
			}

			Parse(xmldoc);
			m_bLoaded = true;
			return true;
		}
		public override void Parse(XmlDocument xmldoc)
		{
			// Counts only rows that were added. The line reported on a read error is therefore the
			// number of earlier successful rows, not the row's position in the file.
			int nLine = 0;
			XmlNodeList nodeLogonAwardset = xmldoc.SelectNodes("logonawardinfo/logonaward");
			foreach (XmlNode nodeCur in nodeLogonAwardset)
			{
				if (nodeCur != null)
				{
					LogonAwardData data;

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
						// A second row for the same day makes Add throw, and the first row is
						// kept.
						m_Data.Add(data.m_nDay, data);
					}
					catch (System.ArgumentException) 
					{
						Debug.LogWarning("LogonAwardData Error id reduplicate: " + data.m_strAwardID );
						continue;
					}
					catch(Exception ex)
					{
						Debug.LogWarning("TableLogonAward.Load:" + ex.Message);
						continue;
					}
					nLine++;
				}
			}
		}

		private static LogonAwardData LoadData(XmlNode nodeCur)
		{
			LogonAwardData item = new LogonAwardData();

			item.m_strAwardID = string.Empty;
			ConvertXmlNodeToString(nodeCur["awardid"], ref item.m_strAwardID);
			item.m_nDay = 0;
			ConvertXmlNodeToInt(nodeCur["day"], ref item.m_nDay);
			ConvertXmlNodeToItemPair(nodeCur["award"], ref item.m_award);

			return item;
		}

		public LogonAwardData GetLogonAwardDataByDay(int nDay)
		{
			if (m_Data.ContainsKey(nDay))
			{
				return m_Data[nDay];
			}
			else
			{
				return null;
			}
		}
	}
}
