/*
 * Loads purchasable packages from XML into the inherited m_Data keyed by package id, and lists the
 * packages whose sale window covers the current time. Parse fills each PackageData from its child
 * elements: consume cost, item list, purchase limits, and optional start and end times kept as raw
 * strings. LoadData parses once and sets m_bLoaded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

namespace DataSource
{
	class TablePackage: TableBaseClassic
	{
		public TablePackage()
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
			XmlNodeList nodeactorset = xmldoc.SelectNodes("packageinfo/package");
			foreach (XmlNode nodeCur in nodeactorset)
			{
				if (nodeCur != null)
				{
					PackageData data = new PackageData();

					data.m_strPackageID = string.Empty;
					ConvertXmlNodeToString(nodeCur["packageid"], ref data.m_strPackageID);

				    ConvertXmlNodeToInt(nodeCur["order"], ref data.m_nOrder, 0);

					data.m_strPackageName = string.Empty;
					ConvertXmlNodeToString(nodeCur["nameindex"], ref data.m_strPackageName);

					data.m_strTextIndex = string.Empty;
					ConvertXmlNodeToString(nodeCur["textindex"], ref data.m_strTextIndex);

					data.m_strIcon = string.Empty;
					ConvertXmlNodeToString(nodeCur["iconid"], ref data.m_strIcon);

					ConvertXmlNodeToItemPair(nodeCur["consume"], ref data.m_sConsume);

					ConvertXmlNodeToPackageItemList(nodeCur["packageitem"], ref data.m_sItems);

					ConvertXmlNodeToInt(nodeCur["limittype"], ref data.m_nLimitType, 0);

					ConvertXmlNodeToInt(nodeCur["limitcount"], ref data.m_nCountLimit_of_Buy, 0);

					ConvertXmlNodeToString(nodeCur["limitstarttime"], ref data.m_startTime);

					ConvertXmlNodeToString(nodeCur["limitendtime"], ref data.m_endTime);

					// When Add rejects a repeated id with ArgumentException, the row is logged and
					// dropped, and the earlier package stays.
					try
					{
						m_Data.Add(data.m_strPackageID, data);
					}
					catch (System.ArgumentException)
					{
						Debug.LogError("ShopData Error level reduplicate: " + data.m_strPackageID);
					}
					catch (System.Exception)
					{
						continue;
					}
				}
			}
		}

		public PackageData GetByID(string strId)
		{
			if(m_Data.Contains(strId))
				return m_Data[strId] as PackageData;
			return null;
		}

		// 获取所有当前有效的礼包
		public List<PackageData> GetAllPackage()
		{
			List<PackageData> onPackageList = new List<PackageData>();

			int dateNow = int.Parse(DateTime.Now.ToString("yyyyMMdd"));

			foreach (DictionaryEntry entry in m_Data)
			{
				PackageData packageData = entry.Value as PackageData;

				// A package with either time missing has no window and is always listed.
				if (packageData.m_startTime == string.Empty || packageData.m_endTime == string.Empty)
				{
					onPackageList.Add(packageData);
					continue;
				}

				// DateTime.Parse follows the current culture and throws on text it cannot read. A
				// date with no time part becomes midnight, so an end given as a bare date closes
				// at the start of that day.
				DateTime startTime = DateTime.Parse(packageData.m_startTime);
				DateTime endTime = DateTime.Parse(packageData.m_endTime);
				DateTime timeNow = DateTime.Now;

				// Both ends are inclusive. The result follows m_Data enumeration order, not
				// m_nOrder.
				if (timeNow.Ticks >= startTime.Ticks && timeNow.Ticks <= endTime.Ticks)
				{
					onPackageList.Add(packageData);
				}
			}

			return onPackageList;
		}
	}
}
