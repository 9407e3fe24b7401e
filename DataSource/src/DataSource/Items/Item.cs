/*
 * Models the player's inventory. Item and its three subclasses (counted stacks, levelled scene
 * items and levelled treasures) store only a pid plus a count or level, and look up their config
 * through CDataMngr. ItemMngr holds the list, creates entries lazily on Add, checks and applies
 * consumption, and round-trips the list through an ISerializer as a count followed by a type tag
 * and the data for each element. Buy, ShopBuy and SceneItemUpgrade wrap a check, then consume,
 * then grant sequence behind IBuyController. The Roll namespace picks weighted random rewards from
 * named bags that may reference other bags, and guards against reference cycles.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using NetWork;

namespace DataSource.Items
{
	[Serializable]
	public abstract class Item : IUpgrade, ICounter, Serializer.ISerializeData
	{
		public Item()
		{
		}

		public Item (string pid)
		{
			m_pid = pid;
		}
		
		/// <summary>
		/// Maps a database row to the subclass for its numeric type. Any other type value yields
		/// null, so callers must check the result. Counter rows supply a count; scene item and
		/// treasure rows supply a level.
		/// </summary>
		public static Item Create(DBItem data)
		{
			switch ((ItemType)data.m_nType) {
			case ItemType.Counter:
				return CounterItem.CreateCounterItem (data);
			case ItemType.SceneItem:
				return SceneItem.CreateSceneItem (data);
			case ItemType.Treasure:
				return Treasure.CreateTreasure (data);
			default:
				return null;
			}
		}

		// IUpgrade implementation
		public virtual bool canUpgrade {
			// Base items are not upgradeable: the getter logs an error and answers false, and only
			// the SceneItem and Treasure overrides can report true.
			get {
				Debug.LogError ("不应该这个");
				return false;
			}
		}

		/// <summary>
		/// An empty pair means no cost, and CheckConsume and Consume skip empty pairs.
		/// </summary>
		public virtual ItemPair upgradeConsume {
			get {
				return ItemPair.Empty;
			}
		}
		
		public virtual int level {
			get {
				return 0;//Empty
			}
		}

		public virtual bool Upgrade()
		{
			Debug.LogError ("Item \"" + pid + "\" cannot be levelup!"); 
			return false;
		}

		public virtual Item nextLevelItem {
			get {
				Debug.LogError("不能取得下一级对象");
				return null;
			}
		}

		// ICounter implementation
		public virtual int count {
			get {
				return 1;
			}
			set {
				Debug.LogError ("不能加");
			}
		}

		/// <summary>
		/// True means the item is not stacked: Add leaves its count alone and Consume removes it
		/// from the manager after use.
		/// </summary>
		public virtual bool isSingle {
			get {
				return true;
			}
		}

		public SkillName skillEffect {
			get {
				return SkillName.None;
			}	
		}

		/// <summary>
		/// Only the pid is written here. Subclasses call this first and then append their own
		/// field, so the stream holds the pid followed by the count or level.
		/// </summary>
		public virtual void Serialize(Serializer.ISerializer so)
		{
			so.Convert (ref m_pid);
		}

		/// <summary>
		/// Compares stored data, not identity. The base checks the pid only; subclass overrides
		/// call this first and then also require the same subclass and the same count or level.
		/// </summary>
		public virtual bool DataEquals(object other)
		{
			Item otherItem = other as Item;
			if (otherItem == null) {
				return false;
			}

			if (m_pid != otherItem.m_pid) {
				return false;	
			}
			return true;
		}

		//Getter&Setters
		public ItemType itemType {
			get { 
				return data.itemType;
			}
		}

		public string name {
			get {
				return CDataMngr.GetString (data.nameIndex);
			}
		} 
		
		public string text {
			get {
				return CDataMngr.GetString (data.textIndex);
			}
		}

		public string pid {
			get {
				return m_pid;
			}
		}	

		public string icon {
			get {
				return data.iconID;
			}
		}

		/// <summary>
		/// Looked up from config by pid on each access. itemType, name, text and icon all go
		/// through it, so they need the pid to exist in config.
		/// </summary>
		public ItemData data {
			get {
				return CDataMngr.GetItemData (m_pid);
			}
		}


		/// <summary>
		/// Only Treasure overrides this; on other items it logs an error and returns null.
		/// </summary>
		public virtual TreasureData treasureData {
			get {
				Debug.LogError ("Item \"" + pid + "\" Cannot be access \"treasureData\" property!"); 
				return null;
			}
		}

		public virtual SceneItemData sceneItemData {
			get {
				return null;
			}
		}

		/// <summary>
		/// Starts empty so that a parameterless instance created for deserialization has a non-null
		/// pid before Serialize fills it.
		/// </summary>
		private string m_pid = string.Empty;
	}

	[Serializable]
	public class CounterItem : Item, Serializer.ISerializeData
	{
		private int m_count;

		public CounterItem()
		{
		}

		public CounterItem(string pid) : base(pid)
		{
		}

		public static Item CreateCounterItem(DBItem itemData)
		{
			// The object initializer sets the private count after the pid constructor runs, since
			// no constructor takes a count.
			return new CounterItem (itemData.m_strPID){ m_count = itemData.m_nCount };
		}

		public override int count {
			get {
				return m_count;
			}
			set {
				m_count = value;
			}
		}

		/// <summary>
		/// Stackable, so ItemMngr.Add raises this item's count, and Consume keeps the entry even
		/// when its count drops to zero.
		/// </summary>
		public override bool isSingle {
			get {
				return false;	
			}
		}

		public override void Serialize(Serializer.ISerializer so)
		{
			base.Serialize(so);
			so.Convert (ref m_count);
		}

		public override bool DataEquals (object other)
		{
			if (!base.DataEquals (other)) {
				return false;	
			}

			CounterItem otherCounterItem = other as CounterItem;
			if (otherCounterItem == null) {
				return false;
			}

			if (m_count != otherCounterItem.m_count) {
				return false;
			}

			return true;
		}
	}

	[Serializable]
	public class SceneItem : Item, Serializer.ISerializeData
	{
		/// <summary>
		/// The current level. Config is looked up by (pid, level), so a level with no config entry
		/// makes sceneItemData null.
		/// </summary>
		private int m_level;
		public SceneItem()
		{
		}

		public SceneItem(string pid) : base(pid)
		{
		}

		public static Item CreateSceneItem(DBItem itemData)
		{
			return new SceneItem (itemData.m_strPID){ m_level = itemData.m_nLevel };
		}


		public override SceneItemData sceneItemData {
			get {
				return CDataMngr.GetSceneItemData (pid, level);
			}
		}

		public override void Serialize (Serializer.ISerializer so)
		{
			base.Serialize(so);
			so.Convert (ref m_level);
		}

		public override bool DataEquals (object other)
		{
			if (!base.DataEquals (other)) {
				return false;	
			}
			
			SceneItem otherItem = other as SceneItem;
			if (otherItem == null) {
				return false;
			}

			if (m_level != otherItem.m_level) {
				return false;
			}
			return true;
		}
	
		// IUpgrade Implementation
		public override bool canUpgrade {
			get {
				// An upgrade is possible only while config has an entry for the next level; for
				// example, at level 2 it asks for (pid, 3).
				return (null != CDataMngr.GetSceneItemData(pid, level+1));
			}
		}

		public override ItemPair upgradeConsume {
		get {
			// The cost comes from the current level's entry, so the data for level n holds the
			// price of going from n to n+1.
			SceneItemData data = CDataMngr.GetSceneItemData (pid, level);
			if (data == null)
				return ItemPair.Empty;
			return data.upgradeConsume;
			}
		}

		public override int level {
			get {
				return m_level;
			}
		}

		/// <summary>
		/// Raises the level by one, refreshes the user and raises the scene-item-upgrade event. No
		/// cost is taken here; SceneItemUpgrade.Execute consumes it beforehand.
		/// </summary>
		public override bool Upgrade()
		{
			if (canUpgrade) {
				this.m_level++;
				User.main.RefreshNow();
				User.main.events.NotifySceneItemUpgrade(this);
				return true;
			}
			return false;
		}

		public override Item nextLevelItem {
			get {
				if (canUpgrade) {
					// Returns a preview copy one level higher without changing this item or the
					// manager's list.
					return new SceneItem (pid) { m_level = m_level + 1 };
				}
				return null;
			}
		}
	}

	[Serializable]
	public class Treasure : Item, Serializer.ISerializeData
	{
		private int m_level;
		public Treasure() 
		{
		}

		public Treasure(string pid) : base(pid)
		{
		}

		public static Item CreateTreasure(DBItem itemData)
		{
			return new Treasure (itemData.m_strPID) { m_level = itemData.m_nLevel };
		}

		public override TreasureData treasureData {
			get {
				return CDataMngr.GetTreasureData (pid, level);
			}
		}

		// IUpgrade Implementation
		public override bool canUpgrade {
			get {
				return (null != CDataMngr.GetTreasureData(pid, level+1));
			}
		}

		public override ItemPair upgradeConsume {
		get {
			// The cost comes from the next level's entry, so the data for level n+1 holds the
			// price of reaching it.
			TreasureData data = CDataMngr.GetTreasureData (pid, level+1);
			if (data == null) {
				return ItemPair.Empty;
			}
			return data.consume;
		}
	}
		
		public override int level {
			get {
				return m_level;
			}
		}
		
		/// <summary>
		/// Raises the level and refreshes the user; unlike SceneItem, it raises no upgrade event.
		/// </summary>
		public override bool Upgrade()
		{
			if (canUpgrade) {
				this.m_level++;
				User.main.RefreshNow();
				return true;
			}
			return false;
		}


		public override void Serialize (Serializer.ISerializer so)
		{
			base.Serialize (so);
			so.Convert (ref m_level);
		}

		public override bool DataEquals (object other)
		{
			if (!base.DataEquals (other)) {
				return false;	
			}
			
			Treasure otherItem = other as Treasure;
			if (otherItem == null) {
				return false;
			}
			
			if (m_level != otherItem.m_level) {
				return false;
			}
			return true;
		}
	}

	/// <summary>
	/// A flat tally of ItemPairs keyed by pid, holding one entry per pid as long as entries arrive
	/// only through Add.
	/// </summary>
	public class SceneItemBag
	{
		public SceneItemBag ()
		{
		}

		/// <summary>
		/// Linear search; an unknown pid reads as 0.
		/// </summary>
		public int Count(string pid)
		{
			foreach (var p in m_bag) {
				if (p.pid == pid)
					return p.count;
			}
			return 0;
		}

		public void Add(ItemPair amount)
		{
			for (int i = 0; i < m_bag.Count; ++i) {
				if (m_bag[i].pid == amount.pid) {
					// ItemPair is a struct, so the summed value must be written back into the list
					// slot; changing a copy would leave the bag unchanged.
					m_bag[i] = m_bag[i] + amount.count;
					return;
				}
			}
			m_bag.Add (amount);
		}

		public List<ItemPair> Filter(Predicate<ItemPair> func)
		{
			var ret = new List<ItemPair> ();
			foreach (var v in m_bag) {
				if (func.Invoke(v)) {
					ret.Add(v);
				}
			}
			return ret;
		}

		private List<ItemPair> m_bag = new List<ItemPair>();
	}
	
	[Serializable]
	public class ItemMngr : Serializer.ISerializeData
	{
		public ItemMngr()
		{
		}

		/// <summary>
		/// Created on first access from User.main.itemMngr rather than from this instance, so
		/// User.main must be set by then.
		/// </summary>
		public SkillController skillCtrl {
			get {
				if (null == m_startSkillCtrl) {
					m_startSkillCtrl = new SkillController (SkillType.Begin, User.main.itemMngr);
				}
				return m_startSkillCtrl;
			}
		}


		public void Serialize(Serializer.ISerializer so)
		{
			// Convert exchanges the count by reference. When it comes back larger than the list,
			// as when loading into an empty manager, the list is padded with nulls so each stored
			// element has a slot.
			int count = m_items.Count;
			so.Convert (ref count);
			while (count > m_items.Count) {
				m_items.Add (null);
			}

			for(int i = 0; i < m_items.Count; ++i) {
				//先要方法确定struct类型
				ItemType itemType = ItemType.Other;
				if (null != m_items [i]) {
					itemType = m_items [i].itemType;
				}
				//设定, 间接影响到Item的签名
				so.ConvertEnum<ItemType>(ref itemType); 
				
				//构建道具
				switch(itemType) {
				case ItemType.SceneItem:
				{
					var sItem = m_items[i] as SceneItem;
					if (null == sItem) {
						sItem = new	SceneItem();
					}
					so.Convert<SceneItem>(ref sItem);
					m_items[i] = sItem;
					break;
				}
				case ItemType.Counter:
				default:
				{
					var cItem = m_items[i] as CounterItem;
					if (null == cItem) {
						cItem = new CounterItem();
					}
					so.Convert<CounterItem>(ref cItem);
					m_items[i] = cItem;
					break;
				}
				case ItemType.Treasure:
				{
					var t = m_items[i] as Treasure;
					if (null == t) {
						t = new	Treasure();
					}
					so.Convert<Treasure>(ref t);
					m_items[i] = t;
					break;
				}
				}
			}
		}

		/// <summary>
		/// Compares element by element in order, so the same items in a different order are not
		/// equal.
		/// </summary>
		public bool DataEquals(object other)
		{
			var otherMngr = other as ItemMngr;
			if (null == otherMngr) {
				return false;
			}
			if (m_items.Count != otherMngr.m_items.Count) {
				return false;
			}

			for (int i = 0; i < m_items.Count; ++i) {
				if (!m_items[i].DataEquals(otherMngr.m_items[i])) {
					return false;
				}
			}
			return true;
		}

		public void ResetItems()
		{
			m_items.Clear ();
			ChangeRestoreDefaultSceneItem ();
		}

		/// <summary>
		/// For each scene item pid in config that the player lacks and that has level 0 data, adds
		/// one unit; owned pids are left alone. Because scene items are single, the count of 1 is
		/// not stored, and the new item starts at level 0.
		/// </summary>
		public void ChangeRestoreDefaultSceneItem()
		{
            string[] pidList = CDataMngr.GetAllSceneItemPid();

			foreach (string pid in pidList) {
				if (null == Find(pid)) {
                    if (null != CDataMngr.GetSceneItemData(pid, 0))
                    {
                        this.Add(new ItemPair(pid, 1));
                    }
                    
				}
			}
		}

		//IBuyController
		public IBuyController GetBuyController(ItemPair[] reward, ItemPair consume)
		{
			return new Buy (this, reward, consume);
		}

		//IBuyController
		public IBuyController GetSceneItemUpgradeController(string pid)
		{
			return new SceneItemUpgrade (this, pid);
		}
		
		//IBuyController
		public IBuyController GetShopBuyController(int shopId)
		{
			return new ShopBuy (this, shopId);
		}

		public Item Find(string pid)
		{
			for (int i = 0; i < m_items.Count; ++i) {
				if (m_items[i].pid == pid) {
					return m_items[i];	
				}
			}
			return null;
		}

		/// <summary>
		/// Reports through UT.Test when the item is missing, then returns Find's result unchanged.
		/// </summary>
		public Item Get(string pid)
		{
			var ret = Find (pid);
			UT.Test (null != ret, "Item not found!"+pid);
			return ret;
		}

		public int Count(string pid)
		{
			var ret = Find (pid);
			if (null != ret) {
				return ret.count;
			}
			return 0;
		}

		public void Add(string pid, int count)
		{
			Add (new ItemPair(pid, count));
		}

		/// <summary>
		/// Each pair first ensures an entry exists, creating it from config if needed. Only
		/// stackable items get their count raised, so adding a scene item or treasure simply grants
		/// it. The change event fires once after all pairs, and only when User.main exists.
		/// </summary>
		public void Add(params ItemPair[] pairs)
		{
			foreach (var p in pairs) {
				var item = QueryItem(p.pid);
				if (!item.isSingle) {
					item.count += p.count;
				}
			}

			if (null != User.main) {
				User.main.events.NotifyItemChanged ();
			}
		}

		/// <summary>
		/// Returns the existing entry or builds a new one whose class follows the config type and
		/// appends it. An unknown pid logs the current pids and throws ArgumentException, which
		/// stops Add partway through its pairs.
		/// </summary>
		private Item QueryItem(string pid)
		{
			var i = Find (pid);
			if (null == i) {
				//物品数据是策划填的, 如果错了, 这里会返回null
				ItemData itemData = CDataMngr.GetItemData(pid);  
				if( null == itemData) {
					Debug.Log("m_items.count="+m_items.Count);  
					foreach(var vi in m_items)
					{
						Debug.Log(vi.pid);   
					}

					Debug.LogError ("ItemData not found!pid="+pid); 
					//抛出错误
					throw new ArgumentException();
				}
				
				switch (itemData.itemType) {
				case ItemType.SceneItem:
					i = new SceneItem (pid);
					break;
				case ItemType.Treasure:
					i = new Treasure (pid);
					break;
				default:
					i = new CounterItem (pid);
					break;
				}
				m_items.Add (i);	
			}		
			return i;	
		}

		public bool CheckConsume(params ItemPair[] consumes)
		{
			foreach (var v in consumes) {
				// Empty pairs always pass. The first short pair stops the check and leaves its pid
				// in NotEnoughItem; for example, owning 30 and needing 50 fails here.
				if (!v.IsEmpty && Count(v.pid) < v.count) {
					NotEnoughItem = v.pid;
					return false;
				}
			}
			return true;
		}

		public static void Save()
		{
			User.NotifySave ();
		}

		/// <summary>
		/// All pairs are checked before any is taken, so a failed check leaves the inventory
		/// untouched. A single item ignores the count change and is then removed outright. Each
		/// pair raises its own notifications, followed by one change event.
		/// </summary>
		public bool Consume(params ItemPair[] consumes)
		{
			if (!CheckConsume(consumes)) {
				return false;	
			}
			foreach (var v in consumes) {
				if (!v.IsEmpty) {
					var item = Get(v.pid);
					item.count -= v.count;
					if (item.isSingle) {
						Remove(v.pid);
					}
					User.main.NotifyConsumeItem(v);
					User.main.events.NotifyItemConsumed(v);
				}
			}

			User.main.events.NotifyItemChanged();
			return true;
		}

		public void Foreach(Action<Item> func)
		{
			foreach (var v in m_items) {
				func.Invoke(v);
			}
		}

			
		public List<Item> Filter(Predicate<Item> func)
		{
			var ret = new List<Item> ();
			foreach (var v in m_items) {
				if (func.Invoke(v)) {
					ret.Add(v);
				}
			}
			return ret;
		}

		public bool Remove(string pid)
		{
			for (int i = 0; i < m_items.Count; ++i) {
				if (m_items[i].pid == pid) {
					m_items.RemoveAt(i);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Removing first keeps one entry per pid; the replacement goes to the end of the list, so
		/// its position changes.
		/// </summary>
		public void Replace(Item item)
		{
			Remove (item.pid);
			m_items.Add (item);
		}

		/// <summary>
		/// Set by CheckConsume when it fails and not cleared when it succeeds.
		/// </summary>
		public string NotEnoughItem {
			get {
				return m_strNotEnoughItemPID;
			}
			set {
				m_strNotEnoughItemPID = value;
			}
		}

		public List<Item>.Enumerator GetItemEnumerator()
		{
			return m_items.GetEnumerator ();
		}

		private SkillController m_startSkillCtrl;
		private List<Item> m_items = new List<Item>();
		private string m_strNotEnoughItemPID = string.Empty;
	}

	public class SceneItemUpgrade : IBuyController
	{
		public SceneItemUpgrade(ItemMngr mngr,  string inPid)
		{
		m_mngr = mngr;
		m_pid = inPid;
	}

		public ItemPair consume {
		get {
			// Read live, so after an upgrade this reports the cost of the next step.
			var item = m_mngr.Find (m_pid);
			if (item != null) {
				return item.upgradeConsume;
			}
			return ItemPair.Empty;	
		}
	}

		/// <summary>
		/// Passes only when the item exists, can gain a level and its upgrade cost is held; each
		/// failing branch logs why.
		/// </summary>
		public bool Check()
		{
			Item item = m_mngr.Get (m_pid);
			if (item != null) {
				if (item.canUpgrade) {
					if(m_mngr.CheckConsume(new ItemPair[]{item.upgradeConsume})) {
						return true;	
					} else {
						Debug.LogError ("钱不够升,需要:" + item.upgradeConsume.ToString () + ", 现有:" + m_mngr.Count (item.upgradeConsume.pid));
					}
				} else {
					Debug.LogError(item.itemType.ToString()+"升到头了:pid="+m_pid+", level="+item.level);
				}
			} else {
				Debug.LogError("找不到道具");
			}
			return false;
		}

		public bool Execute()
		{
			// The cost is read and consumed before Upgrade raises the level, because
			// upgradeConsume depends on the current level. When the configured channel matches,
			// the purchase is also reported to that channel's SDK.
			if (Check () && m_mngr.Consume (new ItemPair[]{consume })) {
                if (CDataMngr.GetConfig().ChannelName == ChannelName.channel360)
                {
                    Qihoo360SDK.buy(m_pid, "buy from shop:level up", 1, consume.pid, consume.count);  
                }
				m_mngr.Get (m_pid).Upgrade ();
				return true;
			}
			return false;
		}

		private string m_pid;
		private ItemMngr m_mngr;
	}

	public class Buy : IBuyController
	{
		public Buy(ItemMngr mngr, ItemPair[] reward, ItemPair consume)
		{
			m_mngr = mngr;
			m_reward = reward;
			m_consume = consume;
		}

		public ItemPair consume {
			get {
				return m_consume;
			}
		}

		public bool Check()
		{
			if (m_mngr.CheckConsume(new ItemPair[]{m_consume})) {
				return true;	
			}
			Debug.LogError("钱不够买!");
			return false;
		}
		
		public bool Execute()
		{
			// Rewards are added only after the cost has been taken.
			if (Check () && m_mngr.Consume (new ItemPair[]{m_consume})) {
				m_mngr.Add (m_reward);
				return true;
			}
			return false;
		}

		private ItemPair[] m_reward;
		private ItemPair m_consume;
		private ItemMngr m_mngr;
	}

	public class ShopBuy : IBuyController
	{
		public ShopBuy(ItemMngr mngr, int shopId)
		{
			m_mngr = mngr;
			m_shopId = shopId;
		}
		
		public ItemPair consume {
			get {
                // Cost and rewards are read from shop config by id on each call, so config changes
                // apply between calls.
                ShopData shopData = CDataMngr.GetShopDataByID(m_shopId);
				if (shopData != null) {
					return shopData.consume;
				}
				// An unknown shop id yields a default pair with a null pid and zero count, which
				// IsEmpty treats as empty.
				return new ItemPair ();
			}
		}

		public bool Check()
		{
			ShopData shopData = CDataMngr.GetShopDataByID (m_shopId);
			// An unknown shop id fails without logging.
			if (shopData == null) {
				return false;
			}
			if (m_mngr.CheckConsume (new ItemPair[]{ shopData.consume })) {
				return true;	
			}
			
			Debug.LogError("钱不够买!");
			
			return false;
		}
		
		public bool Execute()
		{	
			if (Check ()) {
				ShopData shopData = CDataMngr.GetShopDataByID(m_shopId);
				bool ret = m_mngr.Consume (new ItemPair[]{shopData.consume});
				if (!ret) {
					Debug.LogError ("出售异常!");
					return false;		
				}
				//如果Add出异常那是自己的问题 -_-||
				m_mngr.Add (shopData.reward.ToArray ());
				return true;
			}
			
			return false;	
		}
		
		private int m_shopId;
		private ItemMngr m_mngr;
	}

	
	public static class ItemPairNormalize
	{
		/// <summary>
		/// Merges pairs with the same pid and keeps the order in which each pid first appears; for
		/// example, (a,2),(b,1),(a,3) becomes (a,5),(b,1).
		/// </summary>
		static private ItemPair[] NormalizeArray(ItemPair[] source)
		{	
			var list = new List<ItemPair>();
			foreach(var pair in source) {
				int index = list.FindIndex(delegate(ItemPair obj){return obj.pid == pair.pid;});
				if (index >= 0) {
					list[index] = list[index] + pair.count;
				} else {
					list.Add(pair);	
				}
			}	
			
			return list.ToArray ();
		}

		static public ItemPair[] Normalize(this ItemPair[] self)
		{
			return NormalizeArray (self);	
		}
	}

	/// <summary>
	/// 这个结构输处理配置, 非玩家道具
	/// </summary>
	public class SceneItemData
	{
		public string pid;
		public int level;
		
		//个性属性
		public EffectPair effect;
		
		//升级属性配置
		public ItemPair upgradeConsume;
	}

	[Serializable]
	public struct ItemPair
	{
		public string pid;
		public int count;
		
		public ItemPair(ItemPair other)
		{
			pid = other.pid;
			count = other.count;
		}
		
		public ItemPair(string inPid, int inCount)
		{
			pid = inPid;
			count = inCount;
		}

		public ItemData data {
			get { 
				return CDataMngr.GetItemData (pid);
			}
		}
		
		/// <summary>
		/// A missing pid or a zero count makes a pair empty; a negative count does not.
		/// </summary>
		public bool IsEmpty {
			get {
				return string.IsNullOrEmpty (pid) || 0 == count;
			}
		}

		public static ItemPair Empty
		{
			get {
				var ret = new ItemPair ();
				ret.pid = string.Empty; 
				ret.count = 0;
				return ret;
			}
		}

		public override string ToString()
		{
			return "(" + pid + "," + count + ")";
		}

		/// <summary>
		/// Adds to the count and keeps the pid, so (a,5)+3 gives (a,8).
		/// </summary>
		public static ItemPair operator+(ItemPair self, int value)
		{
			return new ItemPair(){pid = self.pid, count = self.count + value};
		}
	}
}


namespace DataSource.Items.Roll
{
	/// <summary>
	/// Base for roll table entries, with power as the weight. appear is true for power zero or
	/// below, and such nodes are always emitted rather than drawn.
	/// </summary>
	public abstract class IBagNode  
	{	
		public float power;
		
		public bool appear { 
			get {
				return 0f >= power;
			} 
		}

		public abstract void GetPair (RollTable table, List<ItemPair> output);
	}
	

	public class LeafNode : IBagNode
	{
		public string pid;
		public int count;
		public int randomCount;
		
		public LeafNode (float inPower, string inPid, int inCount, int inRandomCount = 0)
		{
			this.power = inPower;
			this.pid = inPid;
			this.count = inCount;
			this.randomCount = inRandomCount;
		}

		public int rollCount {
			get { 
				// Each read rolls again: count plus a random extra from 0 to randomCount-1,
				// because Unity's integer Range excludes the upper bound. For example, count 2
				// with randomCount 3 yields 2 to 4.
				return count + (0 < randomCount ? UnityEngine.Random.Range(0, randomCount) : 0);
			}
		}

		public override void GetPair (RollTable table, List<ItemPair> output)
		{
			output.Add (new ItemPair (pid, rollCount)); 
		}
	}

	public class RefNode : IBagNode
	{
		public string nodeId;

		public RefNode (float inPower, string inNodeId)
		{
			this.power = inPower;
			this.nodeId = inNodeId;
		}


		public override void GetPair (RollTable table, List<ItemPair> output)
		{	//返回一个子bag的结果
			 // Expands to the full result of another bag in the same table, where Get also guards
			 // against cycles.
			 output.AddRange (table.Get (nodeId));
		}
	}

	public class Bag
	{
		public Bag (IBagNode[] cells)
		{
			m_childs = new List<IBagNode> (cells);
		}

		public void GetPair (RollTable table,  List<ItemPair> output)
		{
			//未初始化数据则计算
			if (0f > m_sum) {
				// The sum is cached on first use, with -1 marking it as not yet computed, so later
				// changes to child weights are not picked up.
				m_sum = 0f;
				for (int i = 0; i < m_childs.Count; ++i) {
					if (!m_childs[i].appear) {  // true出概率为0, 只出一次
						m_sum += m_childs[i].power;
					}
				}
			}


			// Walks a running total over the weighted children before the last. For example,
			// weights 1, 2, 3 give a sum of 6, and a roll of 2.5 passes 1 and stops at 3, picking
			// the second child. If no earlier child is picked, the last child is emitted instead.
			float index = 0f;
			float roll = UnityEngine.Random.Range (0f, m_sum);
			bool result = false;
			for (int i = 0; i < m_childs.Count - 1; ++i) {
				// Zero-weight children before the last are always emitted, even after a weighted
				// child has been picked.
				if (m_childs [i].appear) {
					m_childs [i].GetPair (table, output);
				} else if(!result) {
					index += m_childs [i].power; 
					if (roll <= index) {
						result = !result;
						m_childs [i].GetPair (table, output);
					}
				}
			}
			if (!result) {
				m_childs [m_childs.Count - 1].GetPair (table, output);
			}
		}

		private List<IBagNode> m_childs;
		
		private float m_sum = -1f;	
	}

	public class RollTable
	{
		public RollTable()
		{

		}

		public ItemPair[] Get (string bagName)
		{
			// Returns an empty array when the name is already being expanded higher in the call
			// chain, so cyclic references stop instead of recursing without end.
			if (CheckLoopRef (bagName)) {
				return new ItemPair[0];
			}
			
			m_defenceStack.Add (bagName);
			// Each call reseeds Unity's random generator from the current clock ticks.
			UnityEngine.Random.seed = (int)DateTime.Now.Ticks; 
			
			List<ItemPair> ret = new List<ItemPair> ();
			if (m_table.ContainsKey (bagName)) {
				m_table [bagName].GetPair (this, ret); 
			} 
			// The name is popped once its bag is expanded, so sibling references to the same bag
			// are allowed; an unknown name yields an empty array.
			m_defenceStack.RemoveAt (m_defenceStack.Count - 1);
			return ret.ToArray ();
		}

		public void Add (string bagName, params IBagNode[] cells)
		{
			// Dictionary.Add throws on a duplicate bag name.
			m_table.Add (bagName, new Bag (cells));
		}

		private bool CheckLoopRef (string rollId)
		{
			if (0 <= m_defenceStack.IndexOf (rollId)) {
				UnityEngine.Debug.LogError ("侦测到RollTable中存在循环引用:");
				for (int i = 0; i < m_defenceStack.Count; ++i) {
					UnityEngine.Debug.LogError ("[" + i + "]" + m_defenceStack [i]);
				}
				return true;
			}
			return false;
		}

		private Dictionary<string, Bag> m_table = new Dictionary<string, Bag> ();
		/// <summary>
		/// Names of the bags currently being expanded, innermost last.
		/// </summary>
		private List<string> m_defenceStack = new List<string> ();	
	}
}
