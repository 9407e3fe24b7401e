/*
 * Loads treasure upgrade data from XML into a map from pid to a per-level dictionary of
 * TreasureData. Each entry holds up to three effects, up to three special effects with a target
 * string, and an upgrade cost. Parse builds the map and files each row through Append. LoadData
 * reads the file only while the map is still null.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml;
using DataSource;

namespace DataSource
{
	public class TableTreasure : TableBase
	{
		Dictionary<string, Dictionary<int, TreasureData>> m_dict;
		
		public TableTreasure()
		{
		}
		public override void Parse(XmlDocument xmldoc)
		{
			m_dict = new Dictionary<string, Dictionary<int, TreasureData>>();
			XmlNodeList nodeItemset = xmldoc.SelectNodes("treasureinfo/treasure");
			foreach (XmlNode nodeCur in nodeItemset)
			{
				if (nodeCur != null)
				{
					TreasureData data = new TreasureData();
					ConvertXmlNodeToString(nodeCur["pid"], ref data.pid);
					data.m_nLevel = -2;
					ConvertXmlNodeToInt(nodeCur["level"], ref data.m_nLevel);
					ConvertXmlNodeToEffectPairs(nodeCur, new string[]{"effect1", "effect2", "effect3"}, data.effect);
					ConvertXmlNodeToEffectPairs(nodeCur, new string[]{"specialeffect1", "specialeffect2", "specialeffect3"}, data.specialEffect);
					data.specialEffectValidTarget = string.Empty;
					ConvertXmlNodeToString(nodeCur["specialeffecttarget"], ref data.specialEffectValidTarget);
					ConvertXmlNodeToItemPair(nodeCur["upgradeconsume"], ref data.consume);
					Append(data);
				}
			}
		}
		public override bool LoadData(string strFileName)
		{
			if(m_dict != null)
				return true;
			
			XmlDocument xmldoc = LoadXml(strFileName); 
			if(xmldoc == null)
			{
				return false;
			}
			Parse(xmldoc);
			return true;
		}
		/// <summary>
		/// 获取指定条件下的强化数据
		/// </summary>
		/// <param name="pid">PID</param>
		/// <param name="nLevel">强化等级</param>
		public TreasureData GetTreasureData(string pid, int nLevel)
		{
			if(m_dict.ContainsKey(pid))
			{
				var dataDict = m_dict[pid];
				if (dataDict.ContainsKey(nLevel))
				{
					return dataDict[nLevel];
				}
			}
			// A missing pid or level throws ArgumentOutOfRangeException instead of returning null.
			throw new ArgumentOutOfRangeException("pid=" + pid + ", nLevel=" + nLevel);
		}
		private void Append(TreasureData data)
		{
			if (!m_dict.ContainsKey(data.pid))
			{
				m_dict.Add(data.pid, new Dictionary<int, TreasureData>());
			}
			// A repeated pid and level makes Dictionary.Add throw ArgumentException. Nothing in
			// Parse catches it, so the exception leaves LoadData.
			m_dict[data.pid].Add(data.m_nLevel, data);
		}
	}
}
