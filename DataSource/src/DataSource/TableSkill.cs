/*
 * Loads skill rows from XML and groups them by their SkillName effect, keeping each group sorted
 * by ascending order value. Search walks every group and returns at most one row per group: the
 * first row in that order that the predicate accepts.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

namespace DataSource
{
	public class TableSkill : TableBase
	{
		public Dictionary<SkillName, List<SkillData>> m_dict;

		public TableSkill()
		{
		}
		public override bool LoadData(string strFileName)
		{
			if(m_dict != null)
				return true;

			m_dict = new Dictionary<SkillName, List<SkillData>>();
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
			XmlNodeList nodeSkillset = xmldoc.SelectNodes("skillinfo/skill");
			foreach (XmlNode nodeCur in nodeSkillset)
			{
				if (nodeCur != null)
				{
					SkillData data = ReadData(nodeCur);
					if(!m_dict.ContainsKey(data.skillEffect))
					{
						m_dict.Add(data.skillEffect, new List<SkillData>());
					}
					m_dict[data.skillEffect].Add(data);
				}
			}
			foreach(var pair in m_dict)
			{
				// The subtraction comparison puts the lower order first; orders 3, 1, 2 sort to 1,
				// 2, 3.
				pair.Value.Sort( (SkillData a, SkillData b) => { return a.order - b.order; } );
			}
		}

		/// <summary>
		/// 在每组中查找第一条符合条件的数据
		/// </summary>
		public List<SkillData> Search(Predicate<SkillData> func)
		{
			var result = new List<SkillData>();
			// A group with orders 1, 2, 3 where the predicate holds for 2 and 3 yields only the
			// order-2 row, and a group with no match adds nothing. Groups are visited in
			// dictionary enumeration order.
			foreach(var group in m_dict.Values)
			{
				foreach(var data in group)
				{
					if (func(data))
					{
						result.Add(data);
						break;
					}
				}
			}
			return result;
		}

		private static SkillData ReadData(XmlNode nodeCur)
		{
			SkillData item = new SkillData();

			ConvertXmlNodeToEnumValue<SkillName>(nodeCur["skilleffect"], ref item.skillEffect);
			ConvertXmlNodeToEnumValue<SkillType>(nodeCur["type"], ref item.type);
			ConvertXmlNodeToInt(nodeCur["order"], ref item.order);

			ConvertXmlNodeToString(nodeCur["iconid"], ref item.iconId);
			ConvertXmlNodeToString(nodeCur["nameindex"], ref item.nameIndex);

			ConvertStringToItemPair(nodeCur["consume"], ref item.castConsume);

			return item;
		}
	}
}
