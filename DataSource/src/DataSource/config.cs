/*
 * Reads server and client settings from Config/Server XML nodes into private fields, which are
 * exposed as read-only properties. Each Server node overwrites only the fields whose child
 * elements it contains, so with several nodes the last one to supply a value wins. Fields never
 * supplied keep an empty string, 0 or false.
 */
using System;
using System.Xml;

namespace DataSource
{
	public class Config : TableBase
	{
		/// <summary>
		/// There is no loaded flag, so each call parses the file again on top of the current
		/// values.
		/// </summary>
		public override bool LoadData(string strFileName)
		{
			XmlDocument xmldoc = LoadXml(strFileName);
			if (null == xmldoc)
				return false;

			Parse(xmldoc);

			return true;
		}

		public override void Parse(XmlDocument xmldoc)
		{
			XmlNodeList list = xmldoc.SelectNodes("Config/Server");
			foreach (XmlNode nodeCur in list)
			{
				if (nodeCur == null)
					continue;

				if (nodeCur["IP"] != null)
					m_ip = nodeCur["IP"].InnerText;

				if (nodeCur["Port"] != null)
					m_port = Convert.ToInt32(nodeCur["Port"].InnerText);

				if (nodeCur["Online"] != null)
					m_online = Convert.ToBoolean(nodeCur["Online"].InnerText);		
			   
				if (nodeCur["PlatformID"] != null)
					m_nPlatformID = Convert.ToInt32(nodeCur["PlatformID"].InnerText);

				if (nodeCur["Company"] != null)
					m_company = nodeCur["Company"].InnerText;

				if (nodeCur["Team"] != null)
					m_team = nodeCur["Team"].InnerText;

				if (nodeCur["URL"] != null)
					m_url = nodeCur["URL"].InnerText;

				if (nodeCur["QQ"] != null)
					m_qq = nodeCur["QQ"].InnerText;

				if (nodeCur["Version"] != null)
					m_version = nodeCur["Version"].InnerText;

				if (nodeCur["Channel"] != null)
					m_channel = Convert.ToInt32(nodeCur["Channel"].InnerText);

				if (nodeCur["ChannelName"] != null)
					m_channelName = nodeCur["ChannelName"].InnerText;

				if (nodeCur["ConnListServer"] != null)
					m_ConnListserver = Convert.ToBoolean(nodeCur["ConnListServer"].InnerText);
			}
		}
		
		public string IP
		{
			get
			{
				return m_ip;
			}
		}
		
		public int Port
		{
			get
			{
				return m_port;
			}
		}
		
		public bool Online
		{
			get
			{
				return m_online;
			}
		}
		
		public int PlatformID
		{
			get
			{
				return m_nPlatformID;
			}
		}
		
		public string Company
		{
			get
			{
				return m_company;
			}
		}
		
		public string Team
		{
			get
			{
				return m_team;
			}
		}
		
		public string URL
		{
			get
			{
				return m_url;
			}
		}
		
		public string QQ
		{
			get
			{
				return m_qq;
			}
		}
		
		public string Version
		{
			get
			{
				return m_version;
			}
		}
		
		public int Channel
		{
			get
			{
				return m_channel;
			}
		}		
		
		public string ChannelName
		{
			get
			{
				return m_channelName;
			}
		}
		
		public bool IsConnectToListserver
		{
			get
			{
				return m_ConnListserver;
			}
		}
		
		/// <summary>
		/// String fields start empty and InnerText never yields null, so the string properties
		/// never return null; ints default to 0 and bools to false when their elements are absent.
		/// </summary>
		private int m_port;
		private bool m_online;
		private int m_nPlatformID;
		private string m_ip = string.Empty;
		private string m_company = string.Empty;
		private string m_team = string.Empty;
		private string m_url = string.Empty;
		private string m_qq = string.Empty;
		private string m_version = string.Empty;
		private int m_channel;
		private string m_channelName = string.Empty;
		private bool m_ConnListserver;
	}
}
