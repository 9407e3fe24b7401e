/*
 * Keeps the player's save data (roles, items, levels, quests, achievements and options) in one
 * CoreData object, and exchanges that data with a game server. At Awake the data is read from
 * "user.dat", or rebuilt from defaults when that read fails or saving is switched off. Changes go
 * back to the file through Save, from the periodic Update timer or after each reset, and only
 * while the flag kept in PlayerPrefs allows it. The file version counter links the two sides:
 * every write bumps it, the Sync methods send it with each message, and the UpdateXToClient
 * methods apply a server record only when its version is higher. Other code reaches the single
 * instance through User.main.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using EasyNet;
using Debug = UnityEngine.Debug;
using DataSource;
using DataSource.Items;
using NetWork;

using NetMsg;
using Serializer;
using ProtoBuf.Meta;

public class User : MonoBehaviour
{
    /// <summary>
    /// 强制存储，无需检测是否可以存储
    /// 调试用
    /// </summary>
    public bool debugForceSave;

    /// <summary>
    /// 动态改变 User.enableSave
    /// 调试用
    /// </summary>
    public bool debugSwitchEnableSave;

    /// <summary>
    /// 用来记录是否允许将用户信息写回文件系统
    /// 1. 是否打开过一个存档 ? enable : disable
    /// </summary>
    class SaveFlag
    {
        /// <summary>
        /// PlayerPrefs key under which Write and Read keep the flag as the text "true" or "false".
        /// </summary>
        private const string key = "UserDataSaveFlag";

        /// <summary>
        /// Set on the first get, so PlayerPrefs is read at most once per SaveFlag instance.
        /// </summary>
        private bool m_loaded;
        private bool m_enable;

        /// <summary>
        /// 是否允许文件系统中相应文件被改写
        /// </summary>
        public bool enable
        {
            // Lazy load: the first read pulls the stored value and later reads return the cached
            // one.
            get
            {
                if (!m_loaded)
                {
                    m_loaded = !m_loaded;
                    m_enable = Read();
                }
                return m_enable;
            }
            // Writes to PlayerPrefs only when the value changes. The setter does not set m_loaded,
            // so a later get still replaces m_enable with whatever Read returns from PlayerPrefs.
            set
            {
                if (m_enable != value)
                {
                    m_enable = value;
                    Write(m_enable);
                }
            }
        }

        /// <summary>
        /// Saves the flag as text and calls PlayerPrefs.Save, so the choice is written out at once
        /// and not only at application exit.
        /// </summary>
        static void Write(bool enable)
        {
            PlayerPrefs.SetString(key, enable ? "true" : "false");
            PlayerPrefs.Save();
        }
        /// <summary>
        /// Reads false when the key is missing. Reads true for any stored string other than exactly
        /// "false", so "0" or "" also count as enabled.
        /// </summary>
        static bool Read()
        {
            if (PlayerPrefs.HasKey(key))
            {
                string value = PlayerPrefs.GetString(key);
                if (value != "false") 
                {
                    // 防止默认值的出现，0, null, 0f ... 
                    // 强制设置为 true
                    return true;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// 是否允许存档（覆盖文件系统中相应文件）
    /// </summary>
    public bool enableSave
    {
        get { return m_saveFlag.enable; }
        set { m_saveFlag.enable = value; }
    }

    /// <summary>
    /// Each User creates its own SaveFlag, but all instances share the same PlayerPrefs key.
    /// </summary>
    private SaveFlag m_saveFlag = new SaveFlag();
    /// <summary>
    /// Seconds between autosave attempts in Update. The attempt writes nothing unless enableSave is
    /// true.
    /// </summary>
    public float autoAaveInterval = 15f;

    public string persistentPath;
    /// <summary>
    /// Starts at 0, so the first autosave attempt comes once Time.time passes autoAaveInterval (15
    /// s by default).
    /// </summary>
    private float m_lastSaveTime;

    /// <summary>
    /// The live save data. Nearly every property below reads it without a null check, so Awake must
    /// have run Load or Init first.
    /// </summary>
    private CoreData m_data;
    private CoreData m_dataNew;


    /// <summary>
    /// Load runs before the enableSave check, so the file is read even when saving is off. With the
    /// flag off, the data just read is thrown away and Init builds fresh defaults; with the flag
    /// on, only a failed read sends it to Init.
    /// </summary>
    void Awake()
    {
        persistentPath = Application.persistentDataPath;
        Load();
        if (m_data == null || !enableSave)
        {
            Debug.Log("Load Fail!...");
            Init();
        }
        else
        {
            Debug.Log("Load Ok!");
            LoadSuccessRefreshUserData();
        }
    }

    /// <summary>
    /// Refreshes roles without a full reset (false) and restores the default scene items. It goes
    /// through User.main, so it needs a User in the scene.
    /// </summary>
    void LoadSuccessRefreshUserData()
    {
        new RoleRefreshLogic(m_data, false);
        main.itemMngr.ChangeRestoreDefaultSceneItem();
    }

    /// <summary>
    /// The timer restarts on every attempt, whether or not Save writes anything.
    /// </summary>
    void Update()
    {
        if (Time.time > m_lastSaveTime + autoAaveInterval)
        {
            m_lastSaveTime = Time.time;
            Save();
        }
    }

    /// <summary>
    /// Rebuilds role data with a full reset, then drops the cached attribute snapshot so stats are
    /// rebuilt from the new roles before saving.
    /// </summary>
    public void ResetRoleData()
    {
        new RoleRefreshLogic(m_data, true);
        RefreshNow();
        Save();
    }

    /// <summary>
    /// Resets the items inside the current CoreData, then clears the snapshot because item effects
    /// feed into it.
    /// </summary>
    public void ResetItemData()
    {
        m_data.itemMngr.ResetItems();
        RefreshNow();
        Save();
    }

    /// <summary>
    /// Each treasure is unequipped from its role before it is removed, so no role keeps a
    /// treasurePid for an item that no longer exists.
    /// </summary>
    public void ResetTreasure()
    {
        string[] pidList = CDataMngr.GetAllTreasurePid();
        foreach (string pid in pidList)
        {
            GetOffTreasure(pid);
            m_data.itemMngr.Remove(pid);
        }
        // These chip items are removed by fixed pid, not taken from the treasure list above.
        main.itemMngr.Remove("Treasure_Chip1");
        main.itemMngr.Remove("Treasure_Chip2");
        main.itemMngr.Remove("Treasure_Chip3");
        main.itemMngr.Remove("Treasure_Chip4");
        main.itemMngr.Remove("Treasure_Chip5");
        main.itemMngr.Remove("Treasure_Chip6");
        main.itemMngr.Remove("Treasure_Chip7");
        main.itemMngr.Remove("Treasure_Chip8");
        main.itemMngr.Remove("Treasure_Chip9");
        main.itemMngr.Remove("Treasure_Chip10");
        main.itemMngr.Remove("Treasure_Chip11");
        Save();
    }

    /// <summary>
    /// Removes every scene item listed in configuration and then restores the defaults, so each
    /// scene item ends up at its default state and not at its previous level.
    /// </summary>
    public void ResetSceneItem()
    {
        string[] pidList = CDataMngr.GetAllSceneItemPid();
        foreach (string pid in pidList)
        {
            m_data.itemMngr.Remove(pid);
        }
        m_data.itemMngr.ChangeRestoreDefaultSceneItem();
        RefreshNow();
        Save();
    }

    /// <summary>
    /// Saving is switched on first, so the Saves inside ResetSceneItem and at the end really write
    /// the new default data to user.dat. Init also clears all PlayerPrefs, but the flag cached in
    /// m_saveFlag stays true for the rest of the call.
    /// </summary>
    public void ResetAllData()
    {
        enableSave = true;
        Init();
        ResetSceneItem();

        GuideCtrl.ClearFlag();
        Save();
        enableSave = false; //everytime call this function, let load fail and then reinit
    }

    /// <summary>
    /// Order matters: the items are reset before the roles are refreshed, and the starting reward
    /// is added last, after the reset, so the reset cannot wipe it.
    /// </summary>
    private void Init()
    {
        m_data = new CoreData();
        m_data.itemMngr.ResetItems();
        new RoleRefreshLogic(m_data, true);
        OnInitReward();
        // Removes every PlayerPrefs key, including the save flag's key. The cached flag in
        // m_saveFlag is left as it is, so the value the setter writes next puts the key back.
        PlayerPrefs.DeleteAll();
    }

    /// <summary>
    /// Starting currency for a fresh save: 100 Money_Diamond and 1000 Money_Gold, added through the
    /// itemMngr property, which reads the new m_data.
    /// </summary>
    private void OnInitReward()
    {
        itemMngr.Add("Money_Diamond", 100);
        itemMngr.Add("Money_Gold", 1000);
    }

    /// <summary>
    /// 外部修改了数据后，显式调用此函数保存数据
    /// </summary>
    static public void NotifySave()
    {
    }

    /// <summary>
    /// A read error is logged but is not fatal. Awake decides what to do from m_data being null.
    /// </summary>
    void Load()
    {
        SerializerFile sf = new SerializerFile("user.dat");
        m_data = sf.Read<CoreData>();

        if (!string.IsNullOrEmpty(sf.error)) {
            Debug.LogError("[Error]" + sf.error );
        }
        // Only a loaded save gets its level name checked. Init's default data skips this step.
        if (m_data != null) {
            CheckAndFixCurrentLevel();
        }
    }

    /// <summary>
    /// Stores the name first, and CheckAndFixCurrentLevel may then replace it with a valid level,
    /// so callers can pass unknown or disabled names.
    /// </summary>
    public void SetLevelName(string levelName)
    {
        m_data.levelData.currentLevelName = levelName;
        CheckAndFixCurrentLevel();
    }

    /// <summary>
    /// FindValidLevelName always returns a group name, so the empty-string check never blocks the
    /// write. The write happens only when the name differs, e.g. "abc" becomes "Level03".
    /// </summary>
    void CheckAndFixCurrentLevel()
    {
        string newLevelName = FindValidLevelName();
        if (!string.IsNullOrEmpty(newLevelName) && newLevelName != m_data.levelData.currentLevelName) {
            m_data.levelData.currentLevelName = newLevelName;
        }
    }

    /// <summary>
    /// Maps the stored level name to an AssetGroup. Any name that does not parse, or a group that
    /// AssetConfig reports as disabled, falls back to Level03.
    /// </summary>
    string FindValidLevelName()
    {
        AssetGroup group;
        try {
            // Enum.Parse throws for null, empty or unknown names. Each of these lands in the catch
            // below.
            group = (AssetGroup)Enum.Parse(typeof(AssetGroup), m_data.levelData.currentLevelName);
        }
        catch (Exception) {
            // invalid
            group = AssetGroup.Level03;
        }
        // In the disabled case the fallback name is written into the level data here as well as
        // returned.
        if (!AssetConfig.main.data.GetGroupEnable(group)) {
            group = AssetGroup.Level03;
            m_data.levelData.currentLevelName = group.ToString();
        }
        return group.ToString();
    }

    /// <summary>
    /// 强制保存
    /// </summary>
    public void ForceSave()
    {
        // The version goes up before the write, so every file on disk has a higher version than
        // the one it replaced. UpdateLocalSave relies on this when it compares against server
        // versions.
        version++;
        SerializerFile sf = new SerializerFile("user.dat");
        sf.Write(m_data);
    }

    /// <summary>
    /// 根据情况，是否保护用户信息会考虑 enableSave
    /// 当然 enableSave 默认是FALSE
    /// </summary>
    public void Save()
    {
        // ForceSave skips this check, so UpdateLocalSave can write even when saving is disabled.
        if (enableSave) {
            ForceSave();   
        }
    }

    /// <summary>
    /// Cached lookup. If no User exists in the scene, main returns null and searches the scene
    /// again on the next access.
    /// </summary>
    static User m_main = null;
    /// <summary>
    /// Unity 对象的自动管理器，调用方不需要管理对象的构造和释放
    /// </summary>
    public static User main
    {
        get
        {
            if (null == m_main)
            {
                m_main = GameObject.FindObjectOfType<User>();
            }
            return m_main;
        }
    }

    /// <summary>
    /// Static cache behind an instance property, so all User objects share the first GSNet found.
    /// SendData calls IsConnected on it without a null check.
    /// </summary>
    static GSNet m_net;
    public GSNet net
    {
        get
        {
            if (null == m_net)
            {
                m_net = GameObject.FindObjectOfType<GSNet>();
            }
            return m_net;
        }
    }

    /// <summary>
    /// register this method call when User Data changed
    /// </summary>
    public void RefreshNow()
    {
        // Only clears the cache; the snapshot property builds a new UserAttrSnapshot on its next
        // read.
        m_attrSnapshot = null;
    }

    [NonSerialized]
    DataSource.UserAttrSnapshot m_attrSnapshot;
    /// <summary>
    /// 当前用户属性结果快照
    /// </summary>
    public DataSource.UserAttrSnapshot snapshot
    {
        // The snapshot is built from this User the first time it is read after a RefreshNow, so
        // every change that affects stats must call RefreshNow.
        get
        {
            if (m_attrSnapshot == null)
            {
                m_attrSnapshot = new DataSource.UserAttrSnapshot(this);
            }
            return m_attrSnapshot;
        }
    }

    [NonSerialized]
    DataSource.UserEvent m_events = new UserEvent();
    public DataSource.UserEvent events
    {
        get
        {
            return m_events;
        }
    }

    /// <summary>
    /// Backed by the save file header. ForceSave raises it by one; UpdateCharInfoToClient sets it
    /// to the server's version.
    /// </summary>
    public int version { 
        get {
            return m_data.fileHead.version;
        } 
        private set {
            m_data.fileHead.version = value;
        }
    }
    public DataSource.UserInfo info
    {
        get
        {
            return m_data.info;
        }
    }

    /// <summary>
    /// 熔炉用
    /// </summary>
    public int runtimeUserLevel
    {
        get
        {
            // Adds the RUNTIME_ROLE_LEVEL effect from the current snapshot to m_nScoreTime. The
            // effect value is truncated toward zero, e.g. 2.7 adds 2.
            return info.data.m_nScoreTime + (int)main.snapshot.Get(EffectType.RUNTIME_ROLE_LEVEL);
        }
    }

    public DataSource.Items.ItemMngr itemMngr
    {
        get
        {
            return m_data.itemMngr;
        }
    }

    #region info
    /// <summary>
    /// Builds a new array from the keys of the configured role dictionary on each read, in the
    /// dictionary's enumeration order.
    /// </summary>
    public static string[] roleNames
    {
        get
        {

            Dictionary<string, TableRoleAttr.Group> roleDict = CDataMngr.roleDict;
            List<string> roles = new List<string>();
            foreach (KeyValuePair<string, TableRoleAttr.Group> p in roleDict)
            {
                roles.Add(p.Key);
            }
            return roles.ToArray();
        }
    }
    #endregion info

    public IEnumerable<Role> roles
    {
        get
        {
            return m_data.roleTable.roles;
        }
    }
    
    #region Roles
    /// <summary>
    /// Linear search that returns the first role whose id matches, or null. Unlike GetValidRole, it
    /// ignores the valid flag.
    /// </summary>
    public Role GetRole(string roleId)
    {
        foreach (Role role in m_data.roleTable.roles)
        {
            if (role.id == roleId)
            {
                return role;
            }
        }
        return null;
    }

    /// <summary>
    /// Same search as GetRole, but a role with a matching id that is not valid also gives null.
    /// </summary>
    public Role GetValidRole(string roleId)
    {
        foreach (Role role in m_data.roleTable.roles)
        {
            if (role.id == roleId && role.valid)
            {
                return role;
            }
        }
        return null;
    }

    /// <summary>
    /// May be null when currentRoleId names a role missing from the role table.
    /// </summary>
    public Role currentRole
    {
        get
        {
            return GetRole(currentRoleId);
        }
    }


    public GameOption option
    {
        get
        {
            return m_data.option;
        }
    }


    #endregion Roles

    #region charge

    /// <summary>
    /// Type 0 attaches a callback that opens the shop on the gold tab, and type 1 on the diamond
    /// tab; any other type shows the message with no callback. Nothing is shown when no
    /// CommonMessagebox exists in the scene.
    /// </summary>
    public void MessageBox(string strMsg, int type)
    {
        CommonMessagebox mb = GameObject.FindObjectOfType<CommonMessagebox>();
        if (null != mb)
        {
            // The callback is registered before ShowMsg and SetType, so it is in place when the
            // box is displayed.
            if (0 == type)
            {
                mb.RegCallBack(delegate()
                {
                    // Go to golden shop
                    LocalData data = new LocalData(ENUM_UI_PARAM.E_UI_SHOP_TAB_PAGE_INT);
                    data.SetInt((int)shop_ui.TabDefine.E_GOLD_PAGE);
                    SingleBehaviour<UINavigation>.main.Open("/shop");
                }, null
                );
            }else if (1 == type)
            {
                mb.RegCallBack(delegate()
                {
                    // Go to diamond shop
                    LocalData data = new LocalData(ENUM_UI_PARAM.E_UI_SHOP_TAB_PAGE_INT);
                    data.SetInt((int)shop_ui.TabDefine.E_DIAMOND_PAGE);
                    SingleBehaviour<UINavigation>.main.Open("/shop");
                }, null
                );
            }
            mb.ShowMsg(strMsg);
            mb.SetType(type);
        }                    
    }

    /// <summary>
    /// Returns false for an unknown shop id. Otherwise the result comes from the buy controller,
    /// which pays data.consume for all of the rewards.
    /// </summary>
    public bool BuyShopItem(int nShopItemID)
    {
        ShopData data = CDataMngr.GetShopDataByID(nShopItemID);
        if (null == data)
        {
            return false;
        }
        int i = 0;
        // Copies the reward collection into an array because GetBuyController takes ItemPair[].
        ItemPair[] items = new ItemPair[data.reward.Count];
        foreach (ItemPair ip in data.reward)
        {
            items[i] = ip;
            ++i;
        }
        IBuyController bc = main.itemMngr.GetBuyController(items, data.consume);
        bool ret = bc.Execute();

        // A purchase is reported to the 360 SDK only when it succeeded and the configured channel
        // is channel360.
        if (ret
            && CDataMngr.GetConfig().ChannelName == ChannelName.channel360)
        {
            string productInfo = string.Empty;
            for (int j = 0; j < items.Length; j++)
            {
                // Builds one "(pid,count)" group per reward, e.g. rewards Gold×100 and Gem×2 give
                // "(Gold,100)(Gem,2)".
                productInfo += "(" + items[j].pid + "," + items[j].count + ")";
            }
            Qihoo360SDK.buy(productInfo, "buy from shop", 1, data.consume.pid, data.consume.count);
        }
        return ret;
    }

    public bool UnlockTreasure(string strPid) 
    {
        // Level-0 treasure data gives the unlock cost. A null result means the pid is not a
        // treasure, and the method returns false.
        TreasureData treasureData = CDataMngr.GetTreasureData( strPid, 0 );
        if( null != treasureData )
        {
            // Buys exactly one unit of the treasure item. The unlock event fires only after the
            // cost has been paid.
            ItemPair[] items = new ItemPair[1];
            items[0] = new ItemPair( strPid, 1 );
            IBuyController bc = itemMngr.GetBuyController( items, treasureData.consume );
            bool ret = bc.Execute();
            if( ret )
            {
                events.NotifyTreasureUnlock( strPid );
            }
            return ret;
        }else
        {
            return false;
        }
    }

    /// <summary>
    /// Returns false when no role has this treasure equipped. Otherwise it clears that role's
    /// treasure and drops the snapshot so the treasure's effects disappear.
    /// </summary>
    public bool GetOffTreasure(string treasurePid)
    {
        Role role = FindEquipTreasureRole(treasurePid);
        if (null == role) {
            return false;
        }
        role.treasurePid = string.Empty;
        RefreshNow();
        return true;
    }

    /// <summary>
    /// A treasure sits on at most one role: equipping it on a new role first clears it from the
    /// role holding it. Fails for an invalid or missing role, or when the item is not owned.
    /// </summary>
    public bool EquipTreasure( string roleId, string treasurePid )
    {
        Role role = GetValidRole(roleId);
        if (null == role)
        {
            return false;
        }
        var titem = itemMngr.Find( treasurePid );
        if( null == titem )
        {
            return false;
        }
        // When the target role already holds it, the method returns true with no change and no
        // snapshot refresh.
        Role roleContainTreasure = FindEquipTreasureRole( treasurePid );
        if( role == roleContainTreasure )
        {
            // 已经装备有该神器
            return true;
        }
        if( null != roleContainTreasure )
        {
            roleContainTreasure.treasurePid = string.Empty;
        }
        role.treasurePid = treasurePid;
        main.RefreshNow();
        return true;
    }

    /// <summary>
    /// Returns the first role whose treasurePid matches. An empty pid matches the first role that
    /// has no treasure equipped.
    /// </summary>
    public Role FindEquipTreasureRole( string treasurePid )
    {
        foreach( var role in roles )
        {
            if( role.treasurePid == treasurePid )
            {
                return role;
            }
        }
        return null;
    }

    /// <summary>
    /// Counts scene items below level 7 whose next upgrade the player can pay for. Example: an item
    /// at level 3 that costs 500 of some pid, with 800 owned, is counted.
    /// </summary>
    public int GetCanUpdateItemCount()
    {
        int nCount = 0;
        string[] pidList = CDataMngr.GetAllSceneItemPid();
        for (int i = 0; i < pidList.Length; ++i )
        {
            var item = main.itemMngr.Find( pidList[i] );
            if( null == item )
            {
                Debug.LogError(pidList[i] + ",can not find the scene item !! when check can update!");
                continue;
            }
            // Items at level 7 or above are skipped without checking the cost.
            if (item.level >= 7)
            {
                continue;
            }
            string itemPid = item.sceneItemData.upgradeConsume.pid;
            int itemCount = item.sceneItemData.upgradeConsume.count;
            // The check compares the owned amount with the cost; nothing is consumed here.
            if (itemMngr.Count(itemPid) >= itemCount)
            {
                ++nCount;
            }
        }
        return nCount;
    }

    /// <summary>
    /// Counts only treasures the player does not own yet whose unlock cost is affordable. Example:
    /// the cost is 50 of a chip and 60 are held, so it counts 1; owned treasures are never counted.
    /// </summary>
    public int GetCanUpdateTreasureCount() {
        int nCount = 0;
        string[] pidList = CDataMngr.GetAllTreasurePid();
        foreach (string pid in pidList) {
            int itemCount = 0;
            int targetCount = 0;
            Item userItem = main.itemMngr.Find(pid);
            // The ItemData lookup only filters out pids that have no item definition. Its value is
            // not used afterwards.
            if (null == userItem) {
                ItemData data = CDataMngr.GetItemData(pid);
                if (data == null) {
                    continue;
                }
                TreasureData td = CDataMngr.GetTreasureData(pid, 0);
                if (td == null) {
                    continue;
                }
                string consumePid = td.consume.pid;
                targetCount = td.consume.count;
                Item item = main.itemMngr.Find(consumePid);
                if (item == null) {
                    continue;
                }
                itemCount = item.count;
                if (itemCount >= targetCount) {
                    ++nCount;
                }
            }
        }
        return nCount;
    }

    /// <summary>
    /// Counts running activities (state 0) whose id is missing from the joined list. When either
    /// list is empty the result is 0.
    /// </summary>
    public int GetUnJoinWeekdayActivityCount()
    {
        int joinCount = 0;
        if (m_WeekdayLs.Count == 0 || m_MyWeekdayLs.Count == 0)
        {
            return joinCount;
        }
        for (int i = 0; i < m_WeekdayLs.Count; i++)
        {
            //正在进行中的活动
            if (m_WeekdayLs[i].m_nState == 0)
            {
                Boolean hasJoin = false;
                for (int j = 0; j < m_MyWeekdayLs.Count; j++)
                {
                    // CompareTo returns 0 only for equal strings, so this finds a joined entry for
                    // the same activity id.
                    if (m_WeekdayLs[i].m_strActivityid.CompareTo(m_MyWeekdayLs[j].m_strActivityid) == 0)
                    {
                        hasJoin = true;
                        break;
                    }
                }

                if (!hasJoin)
                {
                    joinCount++;
                }
            }
        }

        return joinCount;
    }


    #endregion Charge

    #region Role

    /// <summary>
    /// Upgrade on the role pays the cost from the item manager. The unlock event fires only when it
    /// succeeds. GetRole must find the id, since its result is used directly.
    /// </summary>
    public bool UnlockRole(string roleID)
    {
        bool ret = main.GetRole(roleID).Upgrade(main.itemMngr);
        if (ret)
        {
            events.NotifyRoleUnlock(roleID);
        }
        return ret;
    }

    #region Exchange System

    /// <summary>
    /// Exchange is modeled as a purchase: one pair of m_strPidto at m_nCountto, paid with
    /// m_nCountfrom of m_strPidfrom. Returns false for an unknown exchange id.
    /// </summary>
    public bool DoExchange(int nExchangeID) 
    {
        ExchangeData data = CDataMngr.GetExchangeByID(nExchangeID);
        if( null != data )
        {
            ItemPair[] itemPair = new ItemPair[1];
            itemPair[0] = new ItemPair( data.m_strPidto, data.m_nCountto );
            ItemPair pairfrom = new ItemPair( data.m_strPidfrom, data.m_nCountfrom );
            IBuyController bc = itemMngr.GetBuyController( itemPair, pairfrom );
            return bc.Execute();
        }
        return false;
    }

    #endregion

    #region quest

    public QuestContainer questContainer
    {
        get
        {
            return m_data.questMngr;
        }
    }

    /// <summary>
    /// Status code, not a bool: 1 when the consume fails, 0 once the cost has been taken.
    /// </summary>
    public int CompleteQuestCost(DataSource.Items.ItemPair consume) 
    {
        if( !itemMngr.Consume( new ItemPair[]{ consume } ))
        {
            return 1;
        }
        return 0;
    }
    #endregion

    #region Achievement
    public AchieveContainer AchieveContainer
    {
        get
        {
            return m_data.achieveMngr;
        }
    }
    #endregion

    #region screenshot
    /// <summary>
    /// Coroutine; it must be started with StartCoroutine. The rect is in screen pixels, and its
    /// size is truncated to ints for the texture.
    /// </summary>
    public IEnumerator CaptureScreenshot(Rect rect, string strFileName)
    {
        // Waiting for end of frame lets rendering finish, so ReadPixels copies the completed
        // frame.
        yield return new WaitForEndOfFrame();
        Texture2D texture = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.ARGB32, false);
        texture.ReadPixels(rect, 0, 0);
        texture.Apply();
        // Writes the PNG bytes to strFileName as given, replacing any existing file.
        byte[] bytes = texture.EncodeToPNG();
        System.IO.File.WriteAllBytes(strFileName, bytes);
    }
    #endregion

    public LevelInfo levelData
    {
        get
        {
            return m_data.levelData;
        }
    }

    /// <summary>
    /// Setting the same id does nothing. A new id clears the snapshot and then raises the
    /// select-role event, so listeners see the new stats.
    /// </summary>
    public string currentRoleId {
        get {
            return m_data.currentRoleId;
        }
        set {
            if (value != m_data.currentRoleId) {
                m_data.currentRoleId = value;
                RefreshNow();
                m_events.NotifySelectRole();
            }
        }
    }

    public PackageBuyRecordContainer packageBuyRecord
    {
        get
        {
            return m_data.packsave;
        }
    }
    #endregion

    #region internet operation
    /// <summary>
    /// Filled in lazily from the device's unique identifier by UserID.
    /// </summary>
    private string m_strUserID = string.Empty;
    /// <summary>
    /// Stays -1 until LoginReturn or the DBID setter stores the id the server sent back.
    /// </summary>
    private int m_nDBID = -1;
    private bool m_bLogin = false;

    private int m_nClientType = -1;

    private string m_strOpSys = string.Empty;
    private string m_strModel = string.Empty;

    public MailBox m_mailbox = new MailBox();

    List<SystemNotice> m_SystemNoticeLs = new List<SystemNotice>();
    bool m_bSystemNeedNoticeUI = false;

    /// <summary>
    /// notice box.Only have one notice each activity
    /// </summary>
    List<NetWork.Notice> m_NoticeLs = new List<NetWork.Notice>();
    /// <summary>
    /// Resolved on the first read and cached. An empty string means not fetched yet.
    /// </summary>
    public string UserID
    {
        get
        {
            if (m_strUserID.CompareTo(string.Empty) == 0)
            {
                m_strUserID = SystemInfo.deviceUniqueIdentifier;
                Debug.Log("userid111 ===== " + m_strUserID);
            }
            return m_strUserID;
        }
    }

    public string Model
    {
        get
        {
            if (m_strModel == string.Empty)
            {
                m_strModel = SystemInfo.deviceModel;
            }
            return m_strModel;
        }
    }

    public string OperatingSys
    {
        get
        {
            if (m_strOpSys == string.Empty)
            {
                m_strOpSys = SystemInfo.operatingSystem;
            }
            return m_strOpSys;
        }
    }

    public bool IsLogin
    {
        get
        {
            return m_bLogin;
        }
    }

    /// <summary>
    /// Sends the device id as the user id, the device model as equipid, and os fixed at 0. Login
    /// only sends the request; IsLogin becomes true when LoginReturn runs.
    /// </summary>
    public void Login()
    {
        C2GSLoginData loginData = new C2GSLoginData();
        loginData.userid = UserID;
        loginData.os = 0;
        loginData.equipid = Model;
        loginData.channel = CDataMngr.GetConfig().ChannelName;
        SendData(loginData, (int)MsgType.C2GS_USER_LOGIN);
    }

    public void LoginReturn(int nDBID)
    {
        m_nDBID = nDBID;
        m_bLogin = true;

    }


    public void LoadMail()
    {
        C2GSLoadMailData mail = new C2GSLoadMailData();
        mail.dbid = 0;
        SendData(mail, (int)MsgType.C2GS_LOAD_MAIL);
    }

    public void LoadWeekdayActivity()
    {
        C2GSQueryWeekdayActivityData data = new C2GSQueryWeekdayActivityData();
        data.dbid = 0;
        SendData(data, (int)MsgType.C2GS_QUERY_WEEKDAY_ACTIVITY);
    }

    public void GetMail(Int64 mailid)
    {
        C2GSGetMailData getMail = new C2GSGetMailData();
        getMail.mailid = mailid;
        SendData(getMail, (int)MsgType.C2GS_GET_MAIL);
    }

    public void LoadLogonAward()
    {
        C2GSLoadLogonAwardData data = new C2GSLoadLogonAwardData();
        data.dbid = 0;
        SendData(data, (int)MsgType.C2GS_LOAD_LOGON_AWARD);
    }

    public void ApplyLogonAward()
    {
        C2GSApplyLogonAwardData data = new C2GSApplyLogonAwardData();
        data.dbid = 0;
        SendData(data, (int)MsgType.C2GS_APPLY_LOGON_AWARD);
    }

    public void NotifyConsumeItem(DataSource.Items.ItemPair itemPair)
    {
        if (itemPair.pid == "Money_Gold" || itemPair.pid == "Money_Diamond")
        {
            C2GSConsumeItemNotifyData data = new C2GSConsumeItemNotifyData();
            data.pid = itemPair.pid;
            data.nCount = itemPair.count;
            SendData(data, (int)MsgType.C2GS_COUSUME_ITEM_NOTIFY);
        }
    }

    public void NotifyRunOnceMeter(int nMeter)
    {
        C2GSRunMeterOnceNotifyData data = new C2GSRunMeterOnceNotifyData();
        data.nCount = nMeter;
        SendData(data, (int)MsgType.C2GS_RUNONCE_METER_NOTIFY);
    }

    public void NotifyRunOnceScore(int nScore)
    {
        C2GSRunScoreOnceNotifyData data = new C2GSRunScoreOnceNotifyData();
        data.nCount = nScore;
        SendData(data, (int)MsgType.C2GS_RUNONCE_SCORE_NOTIFY);
    }

    public void NotifyRunOnceGold(int nValue)
    {
        C2GSRunGoldOnceNotifyData data = new C2GSRunGoldOnceNotifyData();
        data.nCount = nValue;
        SendData(data, (int)MsgType.C2GS_RUNONCE_GOLD_NOTIFY);
    }

    public void NotifyWeekdayCompetition(int nType, int nValue)
    {
        C2GSSubmitWeekdayData data = new C2GSSubmitWeekdayData();
        data.activityid = CurWeekdayActivityID;
        data.acttype = nType;
        data.value = nValue;
        data.roleid = currentRoleId;
        SendData(data, (int)MsgType.C2GS_SUBMIT_WEEKDAY_DATA);
    }


    public void UnlockTreasureNotify(string strPid)
    {
        C2GSUnlockTreasureNotifyData data = new C2GSUnlockTreasureNotifyData();
        data.pid = strPid;
        SendData(data, (int)MsgType.C2GS_UNLICK_TREASURE_NOTIFY);

    }

    public void UnlockCharacterNotify(string strRoleID)
    {
        C2GSUnlockCharacterNotifyData data = new C2GSUnlockCharacterNotifyData();
        data.roleid = strRoleID;
        SendData(data, (int)MsgType.C2GS_UNLICK_ROLE_NOTIFY);
    }

    /// <summary>
    /// Returns 1 without sending when the connection is down; otherwise it returns what net.SendMsg
    /// returns.
    /// </summary>
    public int SendData( object msg, int msgType )
    {
        // The body and the header are serialized separately. The header carries the message type
        // and the body length in bytes, which the receiver needs to split the stream.
        if( net.IsConnected() )
        {
            MsgData msgData = new MsgData();
            msgData.nMsgType = msgType;
            using( MemoryStream ms = new MemoryStream() )
            {
                SGSerializer serializer = new SGSerializer();
                serializer.Serialize( ms, msg );
                msgData.data = ms.ToArray();

                NetMsg.MsgHeaderData header = new NetMsg.MsgHeaderData();
                header.msg_type = msgType;
                // msg_size is read from ms after the body was written, e.g. a 42-byte body gives
                // msg_size 42.
                header.msg_size = (int)ms.Length;
                using( MemoryStream ms2 = new MemoryStream() )
                {// serialize data
                    serializer.Serialize( ms2, header );
                    msgData.header = ms2.ToArray();
                }
            }// ms dispose

            return net.SendMsg( msgData );
        }
        return 1;
    }

    /// <summary>
    /// Keeps at most one notice per activity id. Same title and text leaves the list unchanged;
    /// different text replaces the stored object and marks it new; an unseen id is appended. New or
    /// changed notices set the same HasNewSystemNotice flag that system notices use.
    /// </summary>
    public void AddNotice(Notice nt, bool bClear)
    {
        bool bFind = false;
        for (int i = 0; i < m_NoticeLs.Count; i++)
        {
            if (m_NoticeLs[i].m_strActivityID == nt.m_strActivityID)
            {
                bFind = true;
                // Both title and text must match for the notice to count as unchanged.
                if (m_NoticeLs[i].m_strTitle.CompareTo(nt.m_strTitle) == 0 && m_NoticeLs[i].m_strNoticeText.CompareTo(nt.m_strNoticeText) == 0)
                {
                    bFind = true;
                    break;
                }
                else
                {
                    bFind = true;
                    m_NoticeLs[i] = nt;
                    m_NoticeLs[i].IsNew = true;
                    HasNewSystemNotice = true;
                    break;

                }
            }
        }

        if (!bFind)
        {
            nt.IsNew = true;
            m_NoticeLs.Add(nt);
            HasNewSystemNotice = true;

        }
    }

    /// <summary>
    /// Passing bClear true empties the list first, so the first record of a server batch should
    /// pass true and the rest false.
    /// </summary>
    public void AddMyWeekdayData(MyWeekdayData wd, bool bClear)
    {
        if (bClear)
        {
            m_MyWeekdayLs.Clear();
        }
        m_MyWeekdayLs.Add(wd);
    }

    public MyWeekdayData GetMyWeekdayData(string strActivityID)
    {
        MyWeekdayData wd = null;
        for (int i = 0; i < m_MyWeekdayLs.Count; i++)
        {
            if (strActivityID.CompareTo(m_MyWeekdayLs[i].m_strActivityid) == 0)
            {
                wd = m_MyWeekdayLs[i];
                break;
            }
        }
        return wd;
    }

    public void AddWeekdayActivityData(WeekdayActivityData wd, bool bClear)
    {
        if (bClear)
        {
            m_WeekdayLs.Clear();
        }
        m_WeekdayLs.Add(wd);
    }

    /// <summary>
    /// Returns the internal list itself, so changes made by the caller change the user's data.
    /// </summary>
    public List<WeekdayActivityData> GetAllWeekdayActivityData()
    {
        return m_WeekdayLs;
    }

    public WeekdayActivityData GetWeekdayActivityData(string strActivityID)
    {
        WeekdayActivityData wd = null;
        for (int i = 0; i < m_WeekdayLs.Count; i++)
        {
            if (strActivityID.CompareTo(m_WeekdayLs[i].m_strActivityid) == 0)
            {
                wd = m_WeekdayLs[i];
                break;
            }
        }
        return wd;
    }

    /// <summary>
    /// Returns -1 when no stored activity has the current activity id.
    /// </summary>
    public int GetCurrentWeekdayActivityType()
    {
        WeekdayActivityData wd = GetWeekdayActivityData(m_strCurWeekdayActivityID);
        if (wd != null)
        {
            return wd.m_nActtype;
        }

        return -1;
    }

    public List<Notice> GetNotice()
    {
        return m_NoticeLs;
    }
    /// <summary>
    /// Maps an activity id to a List&lt;WeekdayRank&gt;. Entries are created on first use by
    /// AddWeekdayActivityRank.
    /// </summary>
    Hashtable m_weekdayRankTable = new Hashtable();
    public void LoadWeekdayActivityRank(string strActivityID)
    {
        C2GSQueryWeekdayRankData data = new C2GSQueryWeekdayRankData();
        data.activityid = strActivityID;
        SendData(data, (int)MsgType.C2GS_QUERY_WEEKDAY_RANK);
    }

    /// <summary>
    /// bClear empties an existing list before adding. For an id seen for the first time a new
    /// one-entry list is created, so nothing needs clearing.
    /// </summary>
    public void AddWeekdayActivityRank(WeekdayRank wdr, bool bClear)
    {
        if (m_weekdayRankTable.ContainsKey(wdr.m_strActivityid))
        {
            List<WeekdayRank> ls = (List<WeekdayRank>)m_weekdayRankTable[wdr.m_strActivityid];
            if (bClear)
            {
                ls.Clear();
            }
            ls.Add(wdr);
        }
        else
        {
            List<WeekdayRank> ls = new List<WeekdayRank>();
            ls.Add(wdr);
            m_weekdayRankTable.Add(wdr.m_strActivityid, ls);
        }
    }

    public List<WeekdayRank> GetWeekdayActivityRank(string strActivityID)
    {
        if (m_weekdayRankTable.ContainsKey(strActivityID))
        {
            return (List<WeekdayRank>)m_weekdayRankTable[strActivityID];
        }
        return null;
    }

    public void QueryPlayerInfo(int nDBID)
    {
        C2GSQueryWeekdayPlayerInfoData data = new C2GSQueryWeekdayPlayerInfoData();
        data.dbid = nDBID;
        data.activityid = m_strCurWeekdayActivityID;
        SendData(data, (int)MsgType.C2GS_QUERY_WEEKDAY_PLAYER_INFO);
    }

    /// <summary>
    /// Pushes each part of the save to the server as its own message. Each sender returns at once
    /// while version is 0, i.e. before the file has ever been written.
    /// </summary>
    public void SyncSaveToServer()
    {
        SyncSceneInfoToServer();
        SyncBuyRoleInfoToServer();
        SyncShopItemInfoToServer();
        SyncTreasureInfoToServer();
        SyncAchievementInfoToServer();
        syncItemToServer();
        SyncCharInfoToServer();
    }

    public void ChangeCharName(string strCharname)
    {
        C2GSChangeCharNameData data = new C2GSChangeCharNameData();
        data.charname = strCharname;
        SendData(data, (int)MsgType.C2GS_CHANGE_CHAR_NAME);
    }

    #region systemNotice

    /// <summary>
    /// Matches by m_nId. Unlike AddNotice, a changed notice is updated in place: title and text are
    /// copied into the stored object, which keeps its identity.
    /// </summary>
    public void UpdateSystemNotice(SystemNotice sn)
    {
        bool bFind = false;
        int nCount = m_SystemNoticeLs.Count;

        for (int i = 0; i < nCount; ++i)
        {
            if (m_SystemNoticeLs[i].m_nId == sn.m_nId)
            {
                if (m_SystemNoticeLs[i].m_strTitle.CompareTo(sn.m_strTitle) == 0 && m_SystemNoticeLs[i].m_strNoticeText.CompareTo(sn.m_strNoticeText) == 0)
                {
                    bFind = true;
                    break;
                }
                else
                {
                    bFind = true;
                    m_SystemNoticeLs[i].m_strTitle = sn.m_strTitle;
                    m_SystemNoticeLs[i].m_strNoticeText = sn.m_strNoticeText;
                    m_SystemNoticeLs[i].IsNew = true;
                    HasNewSystemNotice = true;
                    break;

                }
            }
        }

        if (!bFind)
        {
            sn.IsNew = true;
            m_SystemNoticeLs.Add(sn);
            HasNewSystemNotice = true;

        }
    }

    public List<SystemNotice> GetSystemNotice()
    {
        return m_SystemNoticeLs;
    }

    /// <summary>
    /// Shared by AddNotice and UpdateSystemNotice. Nothing here clears it, so the UI reading it
    /// must set it back to false.
    /// </summary>
    public bool HasNewSystemNotice
    {
        set { m_bSystemNeedNoticeUI = value; }
        get { return m_bSystemNeedNoticeUI; }
    }
    #endregion

    public int NoticeCount
    {
        get
        {
            return m_NoticeLs.Count;
        }
    }
    int m_nLogonAwardDay = 1;
    public int LogonAwardDay
    {
        set { m_nLogonAwardDay = value; }
        get { return m_nLogonAwardDay; }
    }

    string m_strCurWeekdayActivityID = string.Empty;
    public string CurWeekdayActivityID
    {
        set { m_strCurWeekdayActivityID = value; }
        get { return m_strCurWeekdayActivityID; }
    }

    float m_fCurWeekdayActivityCountingDownTime = float.MinValue;
    public float CurWeekdayActivityCountingTime
    {
        set { m_fCurWeekdayActivityCountingDownTime = value; }
        get { return m_fCurWeekdayActivityCountingDownTime; }
    }

    float m_fLastQueryWeekdayTime = -360f;
    public float LastQueryWeekdayTime
    {
        set { m_fLastQueryWeekdayTime = value; }
        get { return m_fLastQueryWeekdayTime; }
    }

    List<WeekdayActivityData> m_WeekdayLs = new List<WeekdayActivityData>();

    /// <summary>
    /// 我已参加的竞赛活动 (根据这个筛选出未参加的竞赛活动) 到副本里面去检测它活动的状态
    /// </summary>
    List<MyWeekdayData> m_MyWeekdayLs = new List<MyWeekdayData>();
    #endregion

    #region sync info

    /// <summary>
    /// ClientType values as AutoLogin reads them; -1 means not chosen yet.
    /// </summary>
    public enum ClientTypeEnum
    {
        ENTER_NET_MODE = 1,
        ENTER_SINGLE_MODE = 2,
    }

    public int ClientType
    {
        set { m_nClientType = value; }
        get { return m_nClientType; }
    }

    public int DBID
    {
        set { m_nDBID = value; }
        get { return m_nDBID; }
    }

    bool m_bPause_Because_Of_Guiding = false;

    public bool IsGuidePause
    {
        set { m_bPause_Because_Of_Guiding = value; }
        get { return m_bPause_Because_Of_Guiding; }
    }

    DBRoleInfo m_sDBRoleInfo;
    public DBRoleInfo BuyRoleInfo
    {
        set { m_sDBRoleInfo = value; }
        get { return m_sDBRoleInfo; }
    }


    DBSceneInfo m_sDBSceneInfo;
    public DBSceneInfo SceneInfo
    {
        set { m_sDBSceneInfo = value; }
        get { return m_sDBSceneInfo; }
    }

    string m_strTreasureInfo;
    public string TreasureInfo
    {
        set { m_strTreasureInfo = value; }
        get { return m_strTreasureInfo; }
    }

    string m_strShopItemInfo;
    public string ShopItemInfo
    {
        set { m_strShopItemInfo = value; }
        get { return m_strShopItemInfo; }
    }

    List<DBAchievementInfo> m_achievementList = new List<DBAchievementInfo>();

    List<DBItem> m_itemList = new List<DBItem>();

    DBCharInfo m_sCharInfo;

    public DBCharInfo BaseCharInfo
    {
        set { m_sCharInfo = value; }
        get { return m_sCharInfo; }
    }

    /// <summary>
    /// Builds the achievement list from a server batch: a total of 0 means the server has none and
    /// leaves the list empty, and index 0 starts a new batch by clearing earlier entries.
    /// </summary>
    public void AddAchievementInfo(DBAchievementInfo info, int nTotal, int nCurIndex)
    {
        if (nTotal == 0)
        {
            m_achievementList.Clear();
            return;
        }

        if (nCurIndex == 0)
        {
            m_achievementList.Clear();
        }

        m_achievementList.Add(info);
    }

    /// <summary>
    /// Same batching as AddAchievementInfo, but the total and index are read from the record
    /// itself.
    /// </summary>
    public void AddItemInfo(DBItem info)
    {
        if (info.m_nTotalCount == 0)
        {
            m_itemList.Clear();
            return;
        }
        if (info.m_nCurIndex == 0)
        {
            m_itemList.Clear();
        }
        m_itemList.Add(info);
    }

    /// <summary>
    /// Applies each server record that is newer than the local file, then writes the file. The
    /// order matters: the character record goes last because UpdateCharInfoToClient raises the
    /// local version, and the other records, whose versions may be the same, would fail the
    /// comparison afterwards.
    /// </summary>
    public void UpdateLocalSave()
    {
        bool bServerUpdate = false;


        // Items are applied first, each through its own version check against the file's unchanged
        // version.
        if (UpdateItemToClient(m_itemList))
        {
            bServerUpdate = true;
        }

        if (UpdateRoleInfoToClient(m_sDBRoleInfo))
        {
            bServerUpdate = true;
        }

        if (UpdateSceneInfoToClient(m_sDBSceneInfo))
        {
            bServerUpdate = true;
        }

        if (UpdateAchievementInfoToClient(m_achievementList))
        {
            bServerUpdate = true;
        }

        // Example: local version 5, server records at version 8. Every part passes its check
        // against 5, then this step sets version to 8.
        if (UpdateCharInfoToClient(m_sCharInfo))
        {
            bServerUpdate = true;
        }

        // When any server data was applied, all guide flags are filled and saved, so the guide
        // does not run again on restored progress.
        if (bServerUpdate)
        {
            GuideCtrl.FillFlag();
            GuideCtrl.Save();
        }

        // Writes whether or not enableSave is true, and bumps the version once more, e.g. 8
        // becomes 9.
        ForceSave();

        Debug.Log("<File version> = " +  main.version + ",After useing db data");
    }

    /// <summary>
    /// Returns false for null or when the server version is not greater than the local one. On
    /// success it copies the character fields and adopts the server version.
    /// </summary>
    public bool UpdateCharInfoToClient(DBCharInfo sInfo)
    {
        if (sInfo == null || sInfo.m_nVer <= version)
        {
            Debug.Log("<DB Sync Local> : charinfo not update,version less");
            return false;
        }

        m_data.info.BestDistance = sInfo.m_mBestDistance;
        m_data.info.BestScore = sInfo.m_nBestScore;
        m_data.info.CharName = sInfo.m_strCharname;
        m_data.info.level = sInfo.m_nLevel;
        // Best gold is not part of the server record, so it is zeroed here.
        m_data.info.m_bestGold = 0;
        m_data.info.exp = sInfo.m_nExp;
        m_data.currentRoleId = sInfo.m_strRoleID;
        
        version = sInfo.m_nVer;
        Debug.Log("<DB Sync Local> : charinfo update, db ver = " + sInfo.m_nVer + ",file ver=" + version );

        return true;
    }
    /// <summary>
    /// Example: "Level01,Level03" gives unlockLevel [Level01, Level03], and Level01 becomes
    /// current. This method does not change the version.
    /// </summary>
    public bool UpdateSceneInfoToClient(DBSceneInfo sInfo)
    {
        if (sInfo == null || sInfo.m_nVer <= version)
        {
            Debug.Log("<DB Sync Local> : sceneinfo not update,version less");
            return false;
        }

        m_data.levelData.unlockLevel.Clear();
        // An empty string still splits into one empty entry, so the count is then 1 and
        // SetLevelName receives "", which FindValidLevelName changes to Level03.
        string[] strls = sInfo.m_strUnlockSceneInfo.Split(',');
        for (int i = 0; i < strls.Length; ++i)
        {
            m_data.levelData.unlockLevel.Add(strls[i]);
        }
        if (m_data.levelData.unlockLevel.Count != 0)
        {
            SetLevelName(m_data.levelData.unlockLevel[0]);
        }
        // The scene from a newer character record wins over the first unlocked level. This works
        // because UpdateLocalSave has not yet raised version through UpdateCharInfoToClient.
        if (m_sCharInfo != null && m_sCharInfo.m_nVer > version)
        {
            SetLevelName(m_sCharInfo.m_strSceneID);
        }
        CheckAndFixCurrentLevel();
        Debug.Log("<DB Sync Local> : sceneinfo update, db ver = " + sInfo.m_nVer + ",file ver=" + version );
        return true;
    }

    /// <summary>
    /// 根据商店背包中数据加载
    /// (roleid,level,treasured)(roleid,level)
    /// </summary>
    public bool UpdateRoleInfoToClient(DBRoleInfo sInfo)
    {
        // Example: "(r1,3,T1)(r2,2)" turns into "r1,3,T1)r2,2)" once "(" is removed, then splits
        // into ["r1,3,T1", "r2,2", ""]; the trailing empty piece has one field and is skipped.
        if (sInfo == null || sInfo.m_nVer <= version)
        {
            Debug.Log("<DB Sync Local> : roleinfo not update,version less");
            return false;
        }

        // Roles are fully reset first, so any role missing from the string keeps its default
        // state.
        new RoleRefreshLogic(m_data, true);
        string strResult = sInfo.m_strRoleInfo.Replace("(", string.Empty);
        string[] strsRoleInfo = strResult.Split(')');
        for (int i = 0; i < strsRoleInfo.Length; i++)
        {
            String[] Value = strsRoleInfo[i].Split(',');
            string treasure;
            // Two fields mean no treasure, three include one. SyncBuyRoleInfoToServer always
            // writes three, leaving an empty third field for a role with no treasure.
            if (Value.Length == 2)
            {
                treasure = string.Empty;
            }
            else if (Value.Length == 3)
            {
                treasure = Value[2];
            }else {
                continue;
            }
            string roleid = Value[0];
            // int.Parse throws on a level that is not numeric, which stops the rest of the parse.
            int nLevel = int.Parse(Value[1]);
            // Ids not in the local role table are ignored; only the first matching role is
            // updated.
            for (int j = 0; j < m_data.roleTable.roles.Count; j++)
            {
                if (m_data.roleTable.roles[j].id.CompareTo(roleid) == 0 )
                {
                    m_data.roleTable.roles[j].level = nLevel;
                    m_data.roleTable.roles[j].treasurePid = treasure;
                    break;
                }
            }
        }
        Debug.Log("<DB Sync Local> : roleinfo update, db ver = " + sInfo.m_nVer + ",file ver=" + version );
        return true;
    }


    public bool UpdateAchievementInfoToClient( List<DBAchievementInfo> alist )
    {
        if (null == alist || alist.Count == 0)
        {
            return false;
        }

        // The first record's version stands for the whole batch.
        DBAchievementInfo info = alist[0];
        if (info.m_nVer <= version)
        {
            Debug.Log("<DB Sync Local> : achievementinfo not update,version less");
            return false;

        }

        // All achievements are reset before the server values are applied, so any not in the list
        // go back to their initial state.
        m_data.achieveMngr.ResetAll();
        for (int i = 0; i < alist.Count; i++)
        {
            DataSource.Achievement dataAch = m_data.achieveMngr.FindAchievement(alist[i].m_strAchievementid);
            m_data.achieveMngr.UpdateAchievement(alist[i].m_strAchievementid,
                alist[i].m_nCurPorgress,
                (AchievementState)alist[i].m_nState);

        }
        Debug.Log("<DB Sync Local> : achievementinfo update, db ver = " + info.m_nVer + ",file ver=" + version );
        return true;
    }

    
    public void UpdateTreasureInfoToClient()
    {
        if (m_strTreasureInfo.CompareTo(string.Empty) == 0)
        {
        }
    }

    /// <summary>
    /// 通过服务器同步道具
    /// </summary>
    public bool UpdateItemToClient( List<DBItem> alist )
    {
        // A null or empty list gives false, as AddItemInfo leaves it when the server reports no
        // items.
        if (null == alist || alist.Count == 0)
        {
            return false;
        }

        // Only the first record's version is checked for the whole list.
        DBItem info = alist[0];
        if (info.m_nVer <= version)
        {
            Debug.Log("<DB Sync Local> : item not update,version less");
            return false;
        }

        // Items are reset before the server items are written in, so local-only items do not
        // survive. Replace writes each server item into the manager.
        m_data.itemMngr.ResetItems();
        for (int i = 0; i < alist.Count; i++)
        {
            m_data.itemMngr.Replace(Item.Create(alist[i]));
        }
        Debug.Log("<DB Sync Local> : item update, db ver = " + info.m_nVer + ",file ver=" + version );

        return true;
    }

    /// <summary>
    /// Skipped at version 0. The server receives the current file version, which it later sends
    /// back with the record.
    /// </summary>
    public void SyncCharInfoToServer()
    {
        if (0 == version)
        {
            return;
        }
        C2GSSaveCharInfoData data = new C2GSSaveCharInfoData();
        data.dbid = m_nDBID;
        // An empty or null name is sent as "none".
        if (string.IsNullOrEmpty(main.info.CharName))
        {
            data.charname = "none";
        } else {
            data.charname = main.info.CharName;
        }
        data.userid = UserID;
        data.level = info.level;
        data.exp = info.exp;
        data.bestscroe = info.BestScore;
        // The best distance is truncated to int for the message.
        data.bestdistance = (int)info.BestDistance;
        data.bestmoney = info.BestGold;
        data.gold = itemMngr.Count("Money_Gold");
        data.diamond = itemMngr.Count("Money_Diamond");
        data.currole = currentRoleId;
        data.curscene = levelData.currentLevelName;
        data.version = version;
        SendData(data, (int)MsgType.C2GS_SAVE_CHARINFO);
    }

    /// <summary>
    /// Walks the configured levels in their config order and joins the unlocked ones with commas,
    /// e.g. "Level01,Level03". This is the format UpdateSceneInfoToClient splits.
    /// </summary>
    public void SyncSceneInfoToServer()
    {
        if (0 == version)
        {
            return;
        }
        string sceneinfo = string.Empty;

        for (int i = 0; i < CDataMngr.levelDataCount; ++i)
        {
            LevelData itl = CDataMngr.GetLevelDataByIndex(i);
            if (main.levelData.unlockLevel.Contains(itl.name))
            {
                sceneinfo = sceneinfo + itl.name + ",";
            }
        }
        // Removes the trailing comma left by the loop.
        if (sceneinfo.Length > 0)
        {
            sceneinfo = sceneinfo.Substring(0, sceneinfo.Length - 1);
        }
        if (sceneinfo.CompareTo(string.Empty) != 0)
        {
            C2GSSaveSceneInfoData data = new C2GSSaveSceneInfoData();
            data.version = version;
            data.info = sceneinfo;
            SendData(data, (int)MsgType.C2GS_SAVE_SCENEINFO);
        }
    }

    /// <summary>
    /// 同步角色的购买，升级，需要保存的只是roleid和现在的levelid即可
    /// </summary>
    public void SyncBuyRoleInfoToServer()
    {
        // Sends "(id,level,treasurePid)" for every role, e.g. "(r1,3,T1)(r2,2,)".
        // UpdateRoleInfoToClient parses this same format back.
        if (0 == version)
        {
            return;
        }
        string roleinfo = string.Empty;
        foreach (Role role in roles)
        {
            if (role == null) continue;
            roleinfo = roleinfo + "(" + role.id + "," + role.level.ToString() + "," + role.treasurePid + ")";
        }

        if (roleinfo.CompareTo(string.Empty) != 0)
        {
            C2GSSaveBuyRoleInfoData data = new C2GSSaveBuyRoleInfoData();
            data.info = roleinfo;
            data.version = version;
            SendData(data, (int)MsgType.C2GS_SAVE_BUYROLEINFO);
        }
    }

    /// <summary>
    /// Sends "(pid,level)" for each configured scene item that the player owns. Nothing is sent
    /// when the player owns none of them.
    /// </summary>
    public void SyncShopItemInfoToServer()
    {
        if (0 == version)
        {
            return;
        }
        string itemstrs = string.Empty;
        string[] pidList = CDataMngr.GetAllSceneItemPid();
        for (int i = 0; i < pidList.Length; ++i)
        {
            var item = itemMngr.Find(pidList[i]);
            if (null != item)
            {
                itemstrs = itemstrs + "(" + pidList[i] + "," + item.level.ToString() + ")";
            }
        }
        if (itemstrs.CompareTo(string.Empty) != 0)
        {
            C2GSSaveShopItemInfoData data = new C2GSSaveShopItemInfoData();
            data.info = itemstrs;
            data.version = version;
            SendData(data, (int)MsgType.C2GS_SAVE_SHOPITEMINFO);
        }
    }

    /// <summary>
    /// Sends "(pid,roleId)" for each owned treasure, with the literal text "null" when no role has
    /// it equipped, e.g. "(T1,r1)(T2,null)".
    /// </summary>
    public void SyncTreasureInfoToServer()
    {
        if (0 == version)
        {
            return;
        }
        string treasureStr = string.Empty;
        string[] pidList = CDataMngr.GetAllTreasurePid();
        foreach (string pid in pidList)
        {
            var titem = main.itemMngr.Find(pid);
            if (null != titem)
            {
                string equipRole = "null";
                var role = main.FindEquipTreasureRole(pid);
                if (null != role)
                {
                    equipRole = role.id;
                }
                treasureStr = treasureStr + "(" + pid + "," + equipRole + ")";
            }
        }
        if (treasureStr.CompareTo(string.Empty) != 0)
        {
            C2GSSaveTreasureInfoData data = new C2GSSaveTreasureInfoData();
            data.info = treasureStr;
            data.version = version;
            SendData(data, (int)MsgType.C2GS_SAVE_TREASUREINFO);
        }
    }

    /// <summary>
    /// Sends one message per achievement that has been started. Not-started ones and ids without
    /// config data are skipped.
    /// </summary>
    public void SyncAchievementInfoToServer()
    {
        if (version == 0)
        {
            return;
        }
        foreach (string strID in CDataMngr.AchievementList)
        {
            DataSource.AchievementState e = main.AchieveContainer.GetStateByID(strID);
            if (e == DataSource.AchievementState.E_STATE_NOT_START)
            {
                continue;
            }
            else
            {
                DataSource.AchievementData d = CDataMngr.GetAchievementByID(strID);
                if (d == null)
                {
                    continue;
                }
                // The state enum is sent as its integer value, and the total progress comes from
                // the config's m_nCondition2.
                int isget = (int)e;
                int curProgress = main.AchieveContainer.GetValueByID(strID);
                C2GSSaveAchievementInfoData data = new C2GSSaveAchievementInfoData();
                data.version = version;
                data.achieveid = strID;
                data.curprogress = curProgress;
                data.totalprogress = d.m_nCondition2;
                data.isget = isget;
                SendData(data, (int)MsgType.C2GS_SAVE_ACHIEVEMENTINFO);
            }
        }
    }

    /// <summary>
    /// Sends one save message per scene, counter or treasure item. The same fields are copied in
    /// each branch, read through the concrete type.
    /// </summary>
    public void syncItemToServer()
    {
        if (0 == version)
        {
            return;
        }
        var itemEnumerator = m_data.itemMngr.GetItemEnumerator();
        while (itemEnumerator.MoveNext())
        {
            var item = itemEnumerator.Current as Item;
            // A null entry, or any other item type, falls to Other, which has no case, so it is
            // not sent.
            ItemType itemType = ItemType.Other;
            if (null != item)
            {
                itemType = item.itemType;
            }

            switch (itemType)
            {
                case ItemType.SceneItem:
                    var si = item as SceneItem;
                    C2GSSaveItemData data = new C2GSSaveItemData();
                    data.pid = si.pid;
                    data.count = si.count;
                    data.type = (int)si.itemType;
                    data.level = si.level;
                    data.version = version;
                    SendData(data, (int)MsgType.C2GS_SAVE_ITEM);
                    break;
                case ItemType.Counter:
                    var cou = item as CounterItem;
                    C2GSSaveItemData data2 = new C2GSSaveItemData();
                    data2.pid = cou.pid;
                    data2.count = cou.count;
                    data2.type = (int)cou.itemType;
                    data2.level = cou.level;
                    data2.version = version;
                    SendData(data2, (int)MsgType.C2GS_SAVE_ITEM);
                    break;
                case ItemType.Treasure:
                    var trea = item as Treasure;
                    C2GSSaveItemData data3 = new C2GSSaveItemData();
                    data3.pid = trea.pid;
                    data3.count = trea.count;
                    data3.type = (int)trea.itemType;
                    data3.level = trea.level;
                    data3.version = version;
                    SendData(data3, (int)MsgType.C2GS_SAVE_ITEM);
                    break;

            }
        }
    }
    #endregion

}
