/*
 * Loads exchange rows from "exchangeinfo/exchange" into the inherited Hashtable keyed by integer
 * id. Each row names a pid and count given up and a pid and count received. The file is parsed
 * once, guarded by m_bLoaded.
 */
using System;
using System.Collections;
using System.Xml;
using System.Collections.Generic;
using UnityEngine;

namespace DataSource
{
    class TableExchange : TableBaseClassic
    {
        public TableExchange()
        {

        }

        public override bool LoadData(string strFileName)
        {
            if (m_bLoaded)
            {
                return true;
            }

            XmlDocument tDocument = LoadXml(strFileName);
            if(tDocument == null)
            {
                return false;
            }
            Parse(tDocument);
            m_bLoaded = true;

            return true;
        }

        public override void Parse(XmlDocument xmldoc)
        {
            XmlNodeList nodeSet = xmldoc.SelectNodes("exchangeinfo/exchange");
            foreach (XmlNode nodeSet2 in nodeSet)
            {
                if (nodeSet2 == null)
                    continue;
                ExchangeData data = new ExchangeData();
                // Each -2 placeholder is overwritten. ConvertXmlNodeToInt writes 0 for a missing
                // or non-integer element, so rows without a usable id all get id 0 and collide
                // with each other.
                data.m_id = -2;
                TableBase.ConvertXmlNodeToInt((XmlNode)nodeSet2["id"], ref data.m_id, 0);
                data.m_strPidfrom = string.Empty;
                TableBase.ConvertXmlNodeToString((XmlNode)nodeSet2["pid_from"], ref data.m_strPidfrom);
                data.m_nCountfrom = -2;
                TableBase.ConvertXmlNodeToInt((XmlNode)nodeSet2["count_from"], ref data.m_nCountfrom, 0);
                data.m_strPidto = string.Empty;
                TableBase.ConvertXmlNodeToString((XmlNode)nodeSet2["pid_to"], ref data.m_strPidto);
                data.m_nCountto = -2;
                TableBase.ConvertXmlNodeToInt((XmlNode)nodeSet2["count_to"], ref data.m_nCountto, 0);

               

                try
                {
                    // A duplicate id logs an error and keeps the first row. The loop moves on to
                    // the next element in every case.
                    this.m_Data.Add(data.m_id, data);
                }
                catch (ArgumentException)
                {
                    Debug.LogError("exchangedata Error id reduplicate: " + data.m_id);
                }
                catch (Exception)
                {
                    continue;
                }
            }
        }

        /// <summary>
        /// nID is boxed. Hashtable compares boxed ints by value, so the lookup matches the keys
        /// Parse stored.
        /// </summary>
        public ExchangeData GetByID(int nID)
        {
            if (this.m_Data.Contains(nID))
            {
                return this.m_Data[nID] as ExchangeData;
            }
            return null;
        }
        /// <summary>
        /// Builds a new list on each call. Its order follows Hashtable enumeration, which is
        /// unspecified.
        /// </summary>
        public List<ExchangeData> GetALL()
        {
            List<ExchangeData> list = new List<ExchangeData>();
            foreach (DictionaryEntry de in m_Data)
            {
                list.Add(de.Value as ExchangeData);
            }

            return list;
        }
    }
}
