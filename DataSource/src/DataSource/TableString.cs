/*
 * Loads key/value string entries from an XML file into the inherited m_Data table and looks values
 * up by key. LoadData parses only once per instance. GetValue logs an error and returns an empty
 * string for empty or unknown keys.
 */
using System;
using System.Xml;

using UnityEngine;

namespace DataSource
{
    /// <summary>
    /// 字符串管理器
    /// </summary>
    public class TableString:TableBaseClassic
	{

        public TableString()
            : base()
		{
		
		}
		
        public override bool LoadData(string strFileName)
		{
            // A second call returns true without re-reading, and a failed load leaves m_bLoaded
            // false so a later call can retry.
            if (m_bLoaded)
            {
                return true;
            }
            
            XmlDocument xmldoc = LoadXml(strFileName);
            if (xmldoc == null) return false;
            Parse(xmldoc);

            m_bLoaded = true;
            return true;
		}

        public override void Parse(XmlDocument xmldoc)
        {
            // Each <string> element under the root <string> element is one entry, with child <key>
            // and <value> elements.
            string strXpath = "string/string";

            XmlNodeList nodeList = xmldoc.SelectNodes(strXpath);

            foreach (XmlNode xmlnode in nodeList)
            {
                if (xmlnode != null)
                {
                    Pair pair = new Pair();

                    pair.key = string.Empty;
                    TableBase.ConvertXmlNodeToString(xmlnode["key"], ref pair.key);

                    pair.value = string.Empty;
                    TableBase.ConvertXmlNodeToString(xmlnode["value"], ref pair.value);

                    // For a repeated key, the earlier entry stays and a warning is logged; any
                    // other failure to add is dropped silently.
                    try
                    { m_Data.Add(pair.key, pair); }
                    catch (ArgumentException)
                    { Debug.LogWarning("StringTable Error key reduplicate: " + pair.key); }
                    catch (System.Exception)
                    { }
                }
            }
        }

        /// <summary>
        /// 检索key返回Value值
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public string GetValue(string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                Debug.LogError("String-Table key cannot be empty!");
                return string.Empty;
            }

            if (m_Data.Contains(key))
            {
                // A stored entry that is not a Pair also yields an empty string.
                Pair pair = m_Data[key] as Pair;
                if (pair != null)
                    return pair.value;
                else
                    return string.Empty;
            }
            else
            {
                Debug.LogError("String-Table Not found in the \"" + key + "\".");
                return string.Empty;
            }
        }

        /// <summary>
        /// 保存键值对
        /// </summary>
        private class Pair
        {            
            public string key;            
            public string value;
        }
    }
}
