/*
 * Loads level definitions from XML into a list kept in file order, and looks them up by position
 * or by level name. LoadData reads the file through LoadXml and hands the document to Parse, which
 * builds the list. Once the list exists, later calls return at once. The list stays null until a
 * load succeeds, so count, GetByIndex and GetByName need LoadData to have run first.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml;

namespace DataSource
{
	public class TableLevel : TableBaseClassic
	{
		List<LevelData>	m_data;
    public TableLevel()
		{
		}

		public override bool LoadData(string strFileName)
		{
			// The list doubles as the loaded flag. Only Parse sets it, so after a failed file read
			// a later call tries again.
			if(m_data != null)
				return true;
			
			XmlDocument xmldoc = LoadXml(strFileName); 
			if(xmldoc == null)
			{
				Debug.LogError("Xml File load failed:" + strFileName);
				return false;
			}

			Parse(xmldoc);
			return true;
    }

    public override void Parse(XmlDocument xmldoc)
		{
			m_data = new List<LevelData>();
			
			XmlNodeList nodeLevelset = xmldoc.SelectNodes("levelinfo/level");
			foreach (XmlNode nodeCur in nodeLevelset)
			{
				if (nodeCur != null)
				{
					m_data.Add(LoadObject(nodeCur));
				}
			}
		}

		public int count
		{
			get
			{
				return m_data.Count;
			}
		}

		public LevelData GetByIndex(int index)
		{
			if (0 <= index && index < m_data.Count)
			{
				return m_data[index];
			}
			return null;
		}

		public LevelData GetByName(string name)
		{
			// Scans in file order and returns the first match, so a later row with the same name
			// is never reached.
			foreach (LevelData item in m_data)
			{
				if (item.name == name)
				{
					return item;
				}
			}

			return null;
		}

		LevelData LoadObject(XmlNode nodeCur)
		{
			LevelData item = new LevelData();

			ConvertXmlNodeToString(nodeCur["levelname"], ref item.name);

			ConvertXmlNodeToString(nodeCur["nameindex"], ref item.nameIndex);
			ConvertXmlNodeToString(nodeCur["textindex"], ref item.textIndex);
			ConvertXmlNodeToString(nodeCur["iconid"], ref item.iconId);
			ConvertXmlNodeToString(nodeCur["pictureid"], ref item.pictureId);
			ConvertXmlNodeToInt(nodeCur["unlockuserlevel"], ref item.unlockUserLevel);
			ConvertXmlNodeToItemPair(nodeCur["unlockconsume"], ref item.unlockConsume);
			ConvertXmlNodeToItemPair(nodeCur["beginconsume"], ref item.beginConsume);
			ConvertXmlNodeToString(nodeCur["awardobjectindex1"], ref item.awardObjectIndex1);
			ConvertXmlNodeToString(nodeCur["awardobjectindex2"], ref item.awardObjectIndex2);
			ConvertXmlNodeToString(nodeCur["awardobjectindex3"], ref item.awardObjectIndex3);

			return item;
		}
	}
}
