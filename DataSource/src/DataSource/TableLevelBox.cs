/*
 * Loads level reward box entries from XML, groups them by level and picks one entry per request by
 * a weighted random draw. Parse appends each row to a list stored under its level in the inherited
 * m_Data, so many rows may share a level. LoadData runs Parse once and sets the inherited
 * m_bLoaded flag. GetByLevel sums the weights in a level's list and walks them with a random value
 * to choose the result.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

namespace DataSource
{
	class TableLevelBox: TableBaseClassic
	{
		public TableLevelBox()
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
			XmlNodeList nodeLevelBoxset = xmldoc.SelectNodes("levelboxinfo/levelbox");
			foreach (XmlNode nodeCur in nodeLevelBoxset)
			{
				if (nodeCur != null)
				{
					LevelBoxData data = new LevelBoxData();

				    data.m_nLevel = -1;
				    ConvertXmlNodeToInt(nodeCur["level"], ref data.m_nLevel, 0);

				    data.m_nType = -1;
				    ConvertXmlNodeToInt(nodeCur["type"], ref data.m_nType, 0);

					data.m_strItem = string.Empty;
					ConvertXmlNodeToString(nodeCur["item"], ref data.m_strItem);

					data.m_ValueList.Clear();
					ConvertXmlNodeToIntList(nodeCur["value"], ref data.m_ValueList);

					ConvertXmlNodeToItemPair(nodeCur["forceopenconsume"], ref data.m_sForceOpenConsume);

					data.m_nWeight = -1;
					ConvertXmlNodeToInt(nodeCur["weight"], ref data.m_nWeight, 0);

					// Rows that share a level are appended to that level's list, so a repeated
					// level is expected here and is not an error.
					try
					{
						// 检测一下
						if (m_Data.Contains(data.m_nLevel))
						{
							List<LevelBoxData> list = m_Data[data.m_nLevel] as List<LevelBoxData>;
							list.Add(data);
						}
						else
						{
							List<LevelBoxData> list = new List<LevelBoxData>();
							list.Add(data);
							m_Data.Add(data.m_nLevel, list);
						}
					}
					catch (System.ArgumentException)
					{
						Debug.LogError("ShopData Error level reduplicate: " + data.m_nLevel);
					}
					catch (System.Exception)
					{
						continue;
					}
				}
			}
		}

		public LevelBoxData GetByLevel(int nLevel)
		{
			if (m_Data.Contains(nLevel))
			{
				int rand = 0; // 随机到的值
				int weight = 0; // 总的权重和
				List<LevelBoxData> list = m_Data[nLevel] as List<LevelBoxData>; // 这个Level下对应的道具列表
				if (list.Count == 0)
				{
					return null;
				}
				for (int i = 0; i < list.Count; i++)
				{
					weight += list[i].m_nWeight;
				}
				// Reseeds Unity's global generator from the clock on every call, and the tick
				// count is truncated to int.
				UnityEngine.Random.seed = (int)System.DateTime.Now.Ticks;
				// Range with int arguments excludes its upper bound. With weights 3 and 5 the
				// total is 8, so rand falls in 0..7.
				rand = UnityEngine.Random.Range(0, weight);
				Debug.Log("lv box rand=" + rand);
				int index = 0; // 最终掉落的index
				// Walks the cumulative weights. With weights 3 and 5, rand 0..2 picks the first
				// entry and 3..7 picks the second.
				for (int i = 0; i < list.Count; i++)
				{
					rand -= list[i].m_nWeight;
					if (rand < 0)
					{
						index = i;
						break;
					}
				}
				// If no entry brings rand below zero, index stays 0 and the first entry is
				// returned.
				return list[index];
			}
			return null;
		}

		#region custom methods
		public int GetLevelBoxCount()
		{
			return m_Data.Count;
		}
		#endregion custom methods
	}
}
