/*
 * Loads item definitions from "iteminfo/item" into a dictionary keyed by pid, and offers lookup by
 * pid and a visit over every item. The dictionary itself doubles as the loaded flag.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

namespace DataSource
{
    public class TableItem : TableBaseClassic
    {
        /// <summary>
        /// Null until Parse runs. A non-null value makes LoadData return true without reading
        /// again.
        /// </summary>
        private Dictionary<string, ItemData> m_dataByIndex;

        public TableItem()
        {

        }

        public override bool LoadData(string strFileName)
        {
            if (m_dataByIndex != null)
            {
                return true;
            }

            XmlDocument tDocument = LoadXml(strFileName);
            if (tDocument == null)
            {
                return false;
            }
            Parse(tDocument);

            return true;
        }

        public override void Parse(XmlDocument xmldoc)
        {
            // Parse assigns a new dictionary, so calling it again drops earlier rows.
            m_dataByIndex = new Dictionary<string, ItemData>();
            XmlNodeList nodeSet = xmldoc.SelectNodes("iteminfo/item");
            foreach (XmlNode node in nodeSet)
            {
                if (node == null)
                    continue;
                Append(LoadObject(node));
            }
        }

        public ItemData Get(string pid)
        {
            // A null or empty pid returns null. A non-empty pid before any load reaches a null
            // dictionary and throws NullReferenceException.
            if (!string.IsNullOrEmpty(pid) && m_dataByIndex.ContainsKey(pid))
            {
                return m_dataByIndex[pid];
            }
            return null;
        }

        /// <summary>
        /// A duplicate pid throws. Neither Parse nor LoadData catches it, so it reaches the caller.
        /// Because m_dataByIndex is already assigned, a later LoadData returns true with only the
        /// rows read before the duplicate.
        /// </summary>
        private void Append(ItemData data)
        {
            if (!m_dataByIndex.ContainsKey(data.pid))
                m_dataByIndex.Add(data.pid, data);
            else
                throw new System.Exception("[TableObject]Duplicate Pid:" + data.pid);
        }

        private ItemData LoadObject(XmlNode nodeCur)
        {
            ItemData data = new ItemData();
            // The type element must exist, because ConvertXmlNodeToEnumValue reads its InnerText
            // without a null check. The remaining fields fall back to string.Empty when their
            // element is missing.
            TableBase.ConvertXmlNodeToEnumValue<ItemType>(nodeCur["type"], ref data.itemType);
            TableBase.ConvertXmlNodeToString(nodeCur["pid"], ref data.pid);
            TableBase.ConvertXmlNodeToString(nodeCur["nameindex"], ref data.nameIndex);
            TableBase.ConvertXmlNodeToString(nodeCur["textindex"], ref data.textIndex);
            TableBase.ConvertXmlNodeToString(nodeCur["iconid"], ref data.iconID);
            TableBase.ConvertXmlNodeToString(nodeCur["bigiconid"], ref data.bigiconID);
            TableBase.ConvertXmlNodeToString(nodeCur["modelid"], ref data.modelID);

            return data;
        }

        /// <summary>
        /// Calls func once per item, in dictionary enumeration order.
        /// </summary>
        public void Foreach(System.Action<ItemData> func)
        {
            foreach (var data in m_dataByIndex)
            {
                func(data.Value);
            }
        }
    }
}
