/*
 * Acts as a static facade over all game data tables: every public static getter goes through one
 * shared instance. That instance's data property builds every table on its first use and then
 * hands out the same DataTable from then on. Tables load from paths under data/ in a fixed
 * sequence. A table that fails is logged and loading moves on, so later lookups on it see whatever
 * it holds after the failed load. Most getters forward straight to one table; SearchItem and the
 * item-type helpers instead combine iteration over the item table with a predicate.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace DataSource{
	public class CDataMngr
	{
		//------------------------------------------------------------
		static CDataMngr m_instance = new CDataMngr();
		/// <summary>
		/// Returns the instance created by the static initializer; it has no access modifier and is
		/// therefore private, so callers use the static members instead.
		/// </summary>
		static CDataMngr Instance()
		{
			return m_instance;
		}
		
		
		//------------------------------------------------------------
		private class DataTable
		{
		    /// <summary>
		    /// Holds one object per table; loadDataTable creates a DataTable and fills each field
		    /// by calling its LoadData with a path.
		    /// </summary>
		    public Config				m_tConfig		= new Config();
			public TableString			m_tString		= new TableString();
			public TableRole			m_tRole			= new TableRole();
			public TableTreasure		m_tTreasure		= new TableTreasure();
			public TableRoleAttr		m_tRoleAttr		= new TableRoleAttr();
			public TableQuest			m_tQuest		= new TableQuest();
			public TableShop			m_tShop			= new TableShop();
			public TableItem			m_tItem			= new TableItem();
			public TableLevel			m_tLevel		= new TableLevel();
			public TableSceneItem		m_sceneItem		= new TableSceneItem();
			public TableSkill			m_skill			= new TableSkill();
			public TableHelp			m_help			= new TableHelp();
			public TableExchange		m_exchange		= new TableExchange();
			public TableLogonAward		m_logonAward	= new TableLogonAward();
            public TableAchievement     m_achievement   = new TableAchievement();
            public TableCharName        m_charname      = new TableCharName();
            public TablePackage         m_package       = new TablePackage();
            public TableLevelBox        m_levelbox       = new TableLevelBox();
            public TableCharge          m_charge        = new TableCharge();
		};
		
		
		
		/// <summary>
		/// Stays null until the data property first runs; after that it holds the loaded tables,
		/// and this class never resets it.
		/// </summary>
		private DataTable m_data = null;

		//------------------------------------------------------------------------------
		/// <summary>
		/// server select: get config of server 
		/// method: GetConfig
		/// </summary>
		/// <returns>data struct: DataSource.Config</returns>
		public static Config GetConfig()
		{
			// As with every getter here, reading data on the first call triggers the load of all
			// tables, so whichever getter runs first pays the whole loading cost.
			return Instance().data.m_tConfig;
		}

		/// <summary>
		/// global: get string of specify language 
		/// method: GetString
		/// </summary>
		/// <param name="key">语言key</param>
		/// <returns>data struct: System.String</returns>
		public static string GetString (string key)
		{
			return Instance().data.m_tString.GetValue (key);
		}

		/// <summary>
		/// upgrade: get data of upgrade by specify level 
		/// method: GetRoleDatabyLevel
		/// </summary>
		/// <param name="nLevel">等级</param>
		/// <returns>data struct: DataSource.UserData</returns>
		public static UserData GetRoleDatabyLevel (int nLevel)
		{
			return Instance().data.m_tRole.GetRoleData (nLevel);
		}
		
		
		/// <summary>
		/// upgrade: get data of upgrade count
		/// method: GetRoleDataCount
		/// </summary>
		/// <returns>data struct: System.Int32</returns>
		public static int GetRoleDataCount()
		{
			return Instance().data.m_tRole.GetRoleDataCount();
		}
		
		
		/// <summary>
		/// Treasure: get data of treasure by pid and level 
		/// method: GetTreasureData
		/// </summary>
		/// <param name="pid">名称</param>
		/// <param name="nLevel">等级</param>
		/// <returns>data struct: DataSource.TreasureData</returns>
		public static TreasureData GetTreasureData(string pid, int nLevel)
		{
			return Instance().data.m_tTreasure.GetTreasureData(pid, nLevel);
		}

        /// <summary>
        /// Number of level entries, as reported by the level table's count.
        /// </summary>
        public static int levelDataCount
        {
            get
            {
                return Instance().data.m_tLevel.count;
            }
        }
		
		// role attr
		/// <summary>
		/// Role attribute: get the data of role attribute by role and level
		/// method GetRoleAttrData
		/// </summary>
		/// <param name="strRoleID">角色名称</param>
		/// <param name="nLevel">角色等级</param>
		/// <returns>data struct: DataSource.RoleAttrData</returns>
		public static RoleAttrData GetRoleAttrData (string strRoleID, int nLevel)
		{
			return Instance().data.m_tRoleAttr.GetRoleAttrData (strRoleID, nLevel);
		}
		
		/// <summary>
		/// Scene: get the data of shop by shop id
		/// method GetShopDataByID
		/// </summary>
		/// <param name="nID"> 商店编号</param>
		/// <returns>data struct DataSource.ShopData</returns>
		public static ShopData GetShopDataByID(int nID)
		{
			return Instance().data.m_tShop.GetByID (nID);
		}

        public static LevelData GetLevelDataByName(string name)
	    {
            return Instance().data.m_tLevel.GetByName(name);
	    }

        public static DataSource.Items.SceneItemData GetSceneItemData(string pid, int level)
        {
            return Instance().data.m_sceneItem.GetData(pid, level);
        }

        public static LevelData GetLevelDataByIndex(int index)
	    {
            return Instance().data.m_tLevel.GetByIndex(index);
	    }

        public static ItemData GetItemData(string pid)
        {
            return Instance().data.m_tItem.Get(pid);
        }

        public static List<SkillData> SearchSkillData(Predicate<SkillData> func)
		{
			return Instance ().data.m_skill.Search(func);
		}
		
		/// <summary>
		/// Scene: get the data of shop by shop type
		/// method GetShopDataByShopType
		/// </summary>
		/// <param name="nType">商店类别</param>
		public static void GetShopDataByShopType(List<ShopData> idList, int nType)
		{
			// Adds results into the list the caller passes in instead of returning a new one.
			Instance().data.m_tShop.GetShopByType(idList, nType);
		}	
		
		// help
		public static HelpData GetHelpDataByID(string strHelpID)
		{
			return Instance().data.m_help.GetHelpData(strHelpID);
		}
		
		public static List<string> GetHelpList()
		{
			return Instance().data.m_help.GetHelpList();
		}
		
		public static List<ExchangeData> GetExchange()
		{
			return Instance().data.m_exchange.GetALL();
		}

        public static ExchangeData GetExchangeByID(int nID)
        {
            return Instance().data.m_exchange.GetByID(nID);
        }

		public static LogonAwardData GetLogonAwardByDay(int nDay)
		{
			return Instance().data.m_logonAward.GetLogonAwardDataByDay(nDay);
		}	
		
		public static AchievementData GetAchievementByID(string strID)
		{
			return Instance().data.m_achievement.GetAchievementDataByID(strID);
		}
		
		/// <summary>
		/// Hands out the achievement table's own list, so callers share that list object.
		/// </summary>
		public static List<string> AchievementList {
			get
			{
				return Instance().data.m_achievement.AchievementList;
			}
		}
		
        public static string GetRandomName()
        {
            return Instance ().data.m_charname.GetName_Radomly ();
        }

        public static List<PackageData> GetAllPackage()
        {
            return Instance ().data.m_package.GetAllPackage ();
        }

        public static PackageData GetPackageByID(string strID)
        {
            return Instance().data.m_package.GetByID(strID);
        }
	
		public static LevelBoxData GetLevelBox(int nLevel)
		{
			return Instance().data.m_levelbox.GetByLevel(nLevel);
		}

        public static int levelBoxCount
        {
            get
            {
                return Instance().data.m_levelbox.GetLevelBoxCount();
            }
        }

        public static ChargeData GetChargeDataByID(string strID)
        {
            return Instance().data.m_charge.GetChargeDataByID(strID);
        }

        /// <summary>
        /// Looks up the treasure at level 0 and returns the pid of its consume entry. When no such
        /// treasure exists, it throws an ArgumentException carrying the pid instead of returning
        /// null.
        /// </summary>
        public static string GetTreasureKeyPid(string treasurePid)
        {
            TreasureData data = GetTreasureData(treasurePid, 0);
            if (data != null)
            {
                return data.consume.pid;
            }
            throw new ArgumentException(treasurePid);
        }

        /// <summary>
        /// Walks every item through the item table's Foreach and collects the pid of each item that
        /// checkFunc accepts, in visiting order. With no match the result is an empty array, never
        /// null.
        /// </summary>
        public static string[] SearchItem(Predicate<ItemData> checkFunc)
        {
            List<string> result = new List<string>();
            Instance().data.m_tItem.Foreach(data => 
                {
                    if (checkFunc(data))
                    {
                        result.Add(data.pid);
                    }
                });
            return result.ToArray();
        }

        /// <summary>
        /// Type tests used as SearchItem predicates; each compares itemType with a single ItemType
        /// value.
        /// </summary>
        public static bool IsTreasure(ItemData data)
        {
            return data.itemType == ItemType.Treasure;
        }

        public static bool IsCounter(ItemData data)
        {
            return data.itemType == ItemType.Counter;
        }

        public static bool IsSceneItem(ItemData data)
        {
            return data.itemType == ItemType.SceneItem;
        }

        /// <summary>
        /// Each of these returns the pids of all items of one type; for example, GetAllCounterPid
        /// keeps only items whose itemType is Counter.
        /// </summary>
        public static string[] GetAllCounterPid()
        {
            return SearchItem(IsCounter);
        }

        public static string[] GetAllTreasurePid()
        {
            return SearchItem(IsTreasure);
        }

        public static string[] GetAllSceneItemPid()
        {
            return SearchItem(IsSceneItem);
        }

        /// <summary>
        /// Exposes the role attribute table's dict property, mapping each string key to a
        /// TableRoleAttr.Group.
        /// </summary>
        public static Dictionary<string, TableRoleAttr.Group> roleDict
        {
            get
            {
                return Instance().data.m_tRoleAttr.dict;
            }
        }

        public static QuestData GetQuestData(string strQuestID)
        {
            return Instance().data.m_tQuest.GetQuestData(strQuestID);
        }

        public static List<string> GetQuestByLevel(int nLevel)
        {
            return Instance().data.m_tQuest.GetQuestByLevel(nLevel);
        }

		
		//------------------------------------------------------------
		private DataTable data
		{
			// m_data is assigned before TestItemDataLink.Test runs, so any read of data during
			// that call finds the loaded tables instead of starting another load.
			get
			{
				if(m_data == null)
				{
					m_data = loadDataTable()	;

					TestItemDataLink.Test();
				}
				
				return m_data;
			}
		}

    
	
		/// <summary>
		/// Calls the table's LoadData with the path and, on a false result, only logs an error, so
		/// the sequence continues with the next table. The message appends .xml to the path as
		/// given.
		/// </summary>
		private void LoadDataTable(Func<string, bool> func, string dataTablePath)
		{
			if (!func(dataTablePath))
			{
				Debug.LogError(dataTablePath + ".xml load failed");
			}
		}
			
		private DataTable loadDataTable()
		{
			// Tables load one after another in this order, and a failure in one does not stop the
			// rest; only charname.txt carries an extension in its path.
			DataTable dt = new DataTable();
		
			LoadDataTable(dt.m_tConfig.LoadData, "data/config");
			LoadDataTable(dt.m_tString.LoadData, "data/string");
            LoadDataTable(dt.m_tItem.LoadData, "data/item");
			LoadDataTable(dt.m_tRole.LoadData, "data/role");
		    LoadDataTable(dt.m_tTreasure.LoadData, "data/treasure");
	    	LoadDataTable(dt.m_tRoleAttr.LoadData, "data/roleattr");
			LoadDataTable(dt.m_tQuest.LoadData, "data/quest");
			LoadDataTable(dt.m_tShop.LoadData, "data/shop");
			LoadDataTable(dt.m_tLevel.LoadData, "data/level");
			LoadDataTable(dt.m_sceneItem.LoadData, "data/sceneitem");
			LoadDataTable(dt.m_skill.LoadData, "data/skill");
			LoadDataTable(dt.m_help.LoadData, "data/help");
			LoadDataTable(dt.m_exchange.LoadData, "data/exchange");
			LoadDataTable(dt.m_logonAward.LoadData, "data/LogonAward");		
			LoadDataTable(dt.m_achievement.LoadData, "data/achievement");
			LoadDataTable(dt.m_charname.LoadData, "data/charname.txt");	
			LoadDataTable(dt.m_package.LoadData, "data/package");
			LoadDataTable(dt.m_levelbox.LoadData, "data/levelbox");
			LoadDataTable(dt.m_charge.LoadData, "data/charge");
			
			// Returned even when some tables failed to load; those failures show only in the log.
			return dt;
		}
	}
}
