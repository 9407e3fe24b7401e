/*
 * Loads charge rows from "chargeinfo/charge" elements into a dictionary keyed by chargeid, parses
 * the file only once, and looks rows up by ID.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml;

namespace DataSource
{
    class TableCharge : TableBase
    {
        private bool m_bLoaded = false;										//否已经加载
        private Dictionary<string, ChargeData> m_Data = new Dictionary<string, ChargeData>();		// 数据表
        private List<string> m_listAchievement = new List<string>();		// ID索引表


        public TableCharge()
        {

        }

        public override bool LoadData(string strFileName)
        {
            if (m_bLoaded)
            {
                return true;
            }

            // A null document means the text was empty or malformed. m_bLoaded then stays false,
            // so a later call retries.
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
            // index counts only stored rows, so the "line" in the error log is the number of rows
            // stored before the failing one, not that row's position in the file.
            int index = 0;
            XmlNodeList nodeSet = xmldoc.SelectNodes("chargeinfo/charge");
            foreach (XmlNode nodeSet2 in nodeSet)
            {
                if (nodeSet2 == null)
                    continue;

                ChargeData data;
                try
                {
                    data = LoadData(nodeSet2);
                }
                catch (Exception e)
                {
                    Debug.LogError(e.Message + " : line = " + index);
                    continue;
                }

                try
                {
                    // A duplicate chargeid makes Add throw ArgumentException. The first row is
                    // kept, and each later one is logged and dropped.
                    m_Data.Add(data.m_strID, data);
                }
                catch (ArgumentException)
                {
                    Debug.LogWarning("ChargeData Error level reduplicate: " + data.m_strID);
                    continue;
                }
                catch (Exception e)
                {
                    Debug.LogWarning("TableCharge.Load:" + e.Message);
                    continue;
                }
                index++;
            }
        }
        /// <summary>
        /// Static overload chosen by its XmlNode argument, separate from the instance
        /// LoadData(string). A missing chargeid or chargegainid becomes string.Empty. A missing or
        /// non-integer count ends as 0, because the helper writes its default over the -1.
        /// </summary>
        private static ChargeData LoadData(XmlNode nodeCur)
        {
            ChargeData charge = new ChargeData();
            charge.m_strID = string.Empty;
            TableBase.ConvertXmlNodeToString((XmlNode)nodeCur["chargeid"], ref charge.m_strID);
            charge.m_strGainId = string.Empty;
            TableBase.ConvertXmlNodeToString((XmlNode)nodeCur["chargegainid"], ref charge.m_strGainId);
            charge.m_nGainCount = -1;
            TableBase.ConvertXmlNodeToInt((XmlNode)nodeCur["chargegaincount"], ref charge.m_nGainCount, 0);

            return charge;
        }

        /// <summary>
        /// Unknown IDs return null. A null strID makes ContainsKey throw ArgumentNullException.
        /// </summary>
        public ChargeData GetChargeDataByID(string strID)
        {
            if (m_Data.ContainsKey(strID))
            {
                return m_Data[strID];
            }
            return null;
        }
    }
}
