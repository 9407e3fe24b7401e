/*
 * Loads scene item upgrade data from XML into a map from pid to a per-level dictionary of
 * SceneItemData, and looks up one entry by pid and level. Parse builds each entry from its pid,
 * level, effect and upgrade cost and files it through Append. LoadData treats a non-null map as
 * loaded, so after a successful read the file is not read again.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml;
using DataSource.Items;

namespace DataSource
{
	public class TableSceneItem : TableBase
	{
		Dictionary<string, Dictionary<int, SceneItemData>> m_data = null;


		public TableSceneItem()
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
			m_data = new Dictionary<string, Dictionary<int, SceneItemData>>();
			XmlNodeList nodeItemset = xmldoc.SelectNodes("sceneitem/sceneitem");
			foreach (XmlNode nodeCur in nodeItemset)
			{
				if (nodeCur != null)
				{
					SceneItemData data = new SceneItemData();
					ConvertXmlNodeToString(nodeCur["pid"], ref data.pid);
					ConvertXmlNodeToInt(nodeCur["level"], ref data.level, 0);
					ConvertXmlNodeToEffectPair(nodeCur["effect"], ref data.effect);
					ConvertXmlNodeToItemPair(nodeCur["upgradeconsume"], ref data.upgradeConsume);

					try
					{
						Append(data);
					}
					catch (System.ArgumentException)
					{
						Debug.LogWarning("ItemData Error level reduplicate: " + data.pid + ", " + data.level);
					}
					catch (System.Exception ex)
					{
						Debug.LogWarning("TableSceneItem.Load:" + ex.Message);
					}
				}
			}
		}

		public DataSource.Items.SceneItemData GetData(string pid, int level)
		{
			if (m_data.ContainsKey(pid))
			{
				Dictionary<int, SceneItemData> data = m_data[pid];
				if(data.ContainsKey(level))
				{
					return data[level];
				}
			}
			// A missing pid or level is logged and answered with null.
			Debug.LogWarning("Scene-Item not found!.pid=\"" + pid + "\", level=" + level);
			return null;
		}
		private void Append(SceneItemData data)
		{
			if (!m_data.ContainsKey(data.pid))
			{
				m_data.Add(data.pid, new Dictionary<int, SceneItemData>());
			}
			var items = m_data[data.pid];
			// A duplicate is logged here, and then Dictionary.Add throws ArgumentException, which
			// Parse catches and logs again. The first entry for that pid and level stays.
			if (items.ContainsKey(data.level))
			{
				Debug.LogError("Duplicate SceneItemData!pid = \"" + data.pid + "\", level=" + data.level);
			}
			items.Add(data.level, data);
		}
	}
}
