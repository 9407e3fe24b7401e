/*
 * Loads help entries from "helpinfo/help" into a dictionary keyed by helpid, each holding title
 * and text index strings. It looks entries up by ID and lists the IDs.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using UnityEngine;

namespace DataSource
{
    public class TableHelp : TableBase
    {
        private bool m_bLoaded = false;										//否已经加载
        private Dictionary<string, HelpData> m_Data = new Dictionary<string, HelpData>();		// 数据表
        private List<string> m_listHelp;									// ID索引表

        public  TableHelp()
        {

        }

        public override bool LoadData(string strFileName)
        {
            if (m_bLoaded)
            {
                return true;
            }

            // A null document leaves m_bLoaded false, so the load can be retried.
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
            // index counts only stored entries, so the "line" in the error log is not the
            // element's position in the file.
            int index = 0;
            XmlNodeList nodeSet = xmldoc.SelectNodes("helpinfo/help");
            foreach (XmlNode nodeSet2 in nodeSet)
            {
                if (nodeSet2 == null)
                    continue;

                HelpData data;
                try
                {
                    data = LoadData( nodeSet2 );
                }
                catch ( Exception e )
                {
                    Debug.LogError(e.Message + " : line = " + index);
                    continue;
                }

                try
                {
                    // A duplicate helpid is logged as a warning. The first entry is kept.
                    m_Data.Add(data.m_strHelpID, data);
                }
                catch (ArgumentException)
                {
                    Debug.LogWarning("HellpData Error id reduplicate: " + data.m_strHelpID);
                    continue;
                }
                catch (Exception e)
                {
                    Debug.LogWarning("TableHelp.Load:" + e.Message);
                    continue;
                }
                index++;
            }
        }


        /// <summary>
        /// A missing child leaves its field as string.Empty, so absent fields never make this fail.
        /// An entry without helpid is stored under "".
        /// </summary>
        private static HelpData LoadData( XmlNode nodeCur)
        {
            HelpData help = new HelpData();
			help.m_strHelpID = string.Empty;		
			TableBase.ConvertXmlNodeToString( nodeCur["helpid"], ref help.m_strHelpID );
			help.m_strTitleIndex = string.Empty;	
			TableBase.ConvertXmlNodeToString( nodeCur["titleindex"], ref help.m_strTitleIndex );
			help.m_strTextIndex = string.Empty;		
			TableBase.ConvertXmlNodeToString( nodeCur["textindex"], ref help.m_strTextIndex );

			return help;
        }

		public HelpData GetHelpData( string strHelpID)
        {
			if( m_Data.ContainsKey(strHelpID) )
            {
				return m_Data[strHelpID];
            }
			return null;
        }
			
			
		/// <summary>
		/// The list is built on the first call and cached. Later calls return the same instance, so
		/// changes a caller makes are seen by every later caller. If the first call happens before
		/// loading, the cached list stays empty. Order follows dictionary enumeration.
		/// </summary>
		public List<string> GetHelpList()
		{
			if(null == m_listHelp)
			{
				m_listHelp = new List<string>();
				foreach(KeyValuePair<string,HelpData> it_help in m_Data)
				{
					m_listHelp.Add(it_help.Key);
				}
			}
			return m_listHelp;
		}
    }
}
