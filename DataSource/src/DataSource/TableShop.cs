/*
 * Loads shop entries from XML into the inherited m_Data keyed by integer id, and returns them
 * singly, all together, or filtered by shop type. Parse reads the id, type, display order, icon,
 * name and text keys, the purchase cost and a reward list. LoadData runs Parse once and sets
 * m_bLoaded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

namespace DataSource
{
	class TableShop: TableBaseClassic
	{
		public TableShop()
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
			XmlNodeList nodeShopset = xmldoc.SelectNodes("shopinfo/shop");
			foreach (XmlNode nodeCur in nodeShopset)
			{
				if (nodeCur != null)
				{
					ShopData data = new ShopData();

				    data.m_nID = -2;
				    ConvertXmlNodeToInt(nodeCur["id"], ref data.m_nID, 0);

				    data.m_nShopType = -2;
				    ConvertXmlNodeToInt(nodeCur["shoptype"], ref data.m_nShopType, 0);

					ConvertXmlNodeToItemPair(nodeCur["consume"], ref data.consume);
                    data.m_nOrder = -2;
                    ConvertXmlNodeToInt(nodeCur["order"], ref data.m_nOrder, 0);

					data.m_strIconIndex = string.Empty;
					ConvertXmlNodeToString(nodeCur["icon"], ref data.m_strIconIndex);

					data.m_strNameIndex = string.Empty;
					ConvertXmlNodeToString(nodeCur["name"], ref data.m_strNameIndex);

					data.m_strTextIndex = string.Empty;
					ConvertXmlNodeToString(nodeCur["text"], ref data.m_strTextIndex);

					ConvertEnumDataSetGroupToItemPairs(nodeCur["reward"], ref data.reward);

					try
					{
						// A repeated id that Add rejects with ArgumentException is logged, and the
						// first entry stays.
						m_Data.Add(data.m_nID, data);
					}
					catch (System.ArgumentException)
					{
						Debug.LogError("ShopData Error level reduplicate: " + data.m_nID);
					}
					catch (System.Exception)
					{
						continue;
					}
				}
			}
		}

		public ShopData GetByID(int nID)
		{
			if(m_Data.Contains(nID))
				return m_Data[nID] as ShopData;
			return null;
		}

        /// <summary>
        /// Appends every entry to the caller's list without clearing or sorting it, in m_Data
        /// enumeration order.
        /// </summary>
        public void GetShopALL(List<ShopData> idList)
        {
            foreach (DictionaryEntry entry in m_Data)
            {
                ShopData shopData = entry.Value as ShopData;
                idList.Add(shopData);
            }
        }

		public void GetShopByType(List<ShopData> idList, int nType)
		{
			foreach (DictionaryEntry entry in m_Data)
			{
				ShopData shopData = entry.Value as ShopData;
				if (shopData.m_nShopType == nType)
				{
					idList.Add(shopData);
				}
			}

			// Sorts the whole list by ascending m_nOrder, including entries the caller put in
			// before. List.Sort is not stable, so entries with equal order may come out in any
			// order.
			idList.Sort(delegate(ShopData a, ShopData b) { return a.m_nOrder.CompareTo(b.m_nOrder); } );
		}
	}
}
