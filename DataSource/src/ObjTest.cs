/*
 * Runs item-system checks on Start: an upgrade test for a gun item, add, consume and count checks
 * on the item manager, and a drop-table lookup whose normalized result is logged. Every test uses
 * the one static ItemMngr, so items added by an earlier test are still present for the later ones,
 * and the call order in Start matters.
 */
using System;
using System.Linq;

using UnityEngine;

using DataSource;
using DataSource.Items;

public  class ObjTest : MonoBehaviour
{
	/// <summary>
	/// 道具管理器
	/// </summary>
	static private DataSource.Items.ItemMngr m_itemMngr = new DataSource.Items.ItemMngr();

	void TestRollTable()
	{
		// 物品掉落
		var rolltable = new DataSource.Items.Roll.RollTable();
		// Bag1 lists two LeafNode entries and two RefNode entries naming Bag2 and Bag3, which are
		// added to the table below.
		rolltable.Add( "Bag1", new DataSource.Items.Roll.IBagNode[]
			{
				new DataSource.Items.Roll.LeafNode( 0, "Item1", 10, 0 ),
				new DataSource.Items.Roll.LeafNode( 0, "Item2", 15, 0 ),
				new DataSource.Items.Roll.RefNode ( 1, "Bag2" ),
				new DataSource.Items.Roll.RefNode ( 1, "Bag3" ),

			}
		);
		rolltable.Add( "Bag2", new DataSource.Items.Roll.IBagNode[]
			{
				new DataSource.Items.Roll.LeafNode( 0, "Item1", 1, 0 ),
				new DataSource.Items.Roll.LeafNode( 0, "Item1", 2, 0 ),
			}
		);
		rolltable.Add( "Bag3", new DataSource.Items.Roll.IBagNode[]
			{
				new DataSource.Items.Roll.LeafNode( 0, "Item4", 1, 0 ),
				new DataSource.Items.Roll.LeafNode( 0, "Item5", 2, 0 ),
			}
		);

		// The table's result for Bag1 goes through Normalize before each pid and count is logged.
		ItemPair[] resultList = ItemPairNormalize.Normalize( rolltable.Get( "Bag1" ) );

		Debug.Log( "-----------------------------------------------------" );
		foreach( ItemPair pair in resultList )
		{
			Debug.Log( pair.pid + ":" + pair.count );
		}
		Debug.Log( "-----------------------------------------------------" );
	}
	
	void TestItemMngr()
	{
		Debug.Log( "-----------------------------------------------------" );

		m_itemMngr.Add( new ItemPair( "Money2", 5 ) );
		// Money2 is added and consumed in equal amounts, so the check below expects a count of 0.
		m_itemMngr.Consume( new ItemPair( "Money2", 5 ) );

		m_itemMngr.Add( new ItemPair( "Money1", 1 ) );
		m_itemMngr.Add( new ItemPair( "Money1", 2 ) );

		// UT.Test gets the condition and a value to go with it; Money1 was added as 1 and then 2,
		// and the check expects 3.
		UT.Test( m_itemMngr.Count( "Money1" ) == 3, m_itemMngr.Find( "Money1" ).count );
		UT.Test( m_itemMngr.Count( "Money2" ) == 0, m_itemMngr.Find( "Money2" ) );

		Debug.Log( "-----------------------------------------------------" );
	}

	// Use this for initialization
	void Start()
	{
		// TestGun runs first and leaves Item1 and Money_Gold in the shared manager for the checks
		// after it.
		new TestGun().Test();
		TestItemMngr();
		TestRollTable();
	}

	public abstract class ITest
	{
		public abstract void Test();

		/// <summary>
		/// Logs an item's fields; the effect lines are written only when sceneItemData is not null.
		/// </summary>
		static protected void ShowInfo( Item item )
		{
			Debug.Log( "Pid:" + item.pid );
			Debug.Log( "Count:" + item.count );
			Debug.Log( "Name:" + item.name );
			Debug.Log( "Text:" + item.text );
			Debug.Log( "Level:" + item.level );
			Debug.Log( "ModleId:" + item.data.modelID );
			Debug.Log( "UpgradeConsume:" + item.upgradeConsume.ToString() );

			if( null != item.sceneItemData )
			{
				Debug.Log( "EffectOp:" + item.sceneItemData.effect.op.ToString() );
				Debug.Log( "EffectValue:" + item.sceneItemData.effect.value.ToString() );
			}
		}
	}

	/// <summary>
	/// 测试Money;
	/// </summary>
	public class TestMoney : ObjTest.ITest
	{
		private string m_item = default(string);

		public override void Test()
		{
			m_item = "Money";

			New();
			Count();

			Item item = ObjTest.m_itemMngr.Find( m_item );

			ITest.ShowInfo( item );
		}

		void Count()
		{
			// Runs after New has added 10 Money twice, and asserts that Count reports 1.
			UT.Test( ObjTest.m_itemMngr.Count( m_item ) == 1 );
		}

		void New()
		{
			ObjTest.m_itemMngr.Add( new ItemPair( m_item, 10 ) );
			ObjTest.m_itemMngr.Add( new ItemPair( m_item, 10 ) );
		}
	}

	/// <summary>
	/// 测试Gun;
	/// </summary>
	public class TestGun : ObjTest.ITest
	{
		string m_item = default(string);

		public override void Test()
		{
			m_item = "Item1";
			New();

			// 添加材料
			ObjTest.m_itemMngr.Add( "Money_Gold", 2500 );

			var item = ObjTest.m_itemMngr.Find( m_item );
			ITest.ShowInfo( item );
			Upgrade( item );

			CheckSearch();
		}
		
		/// <summary>
		/// Logs the pid lists that CDataMngr returns for treasures, scene items and counter items,
		/// one pid per line.
		/// </summary>
		static void CheckSearch()
		{
			Debug.Log( "------------------------Treasure-------------------------" );
			string[] treasures = CDataMngr.GetAllTreasurePid();
			foreach( string s in treasures ){ Debug.Log( s ); }

			Debug.Log( "------------------------SceneItem-------------------------" );
			string[] sceneitems = CDataMngr.GetAllSceneItemPid();
			foreach( string s in sceneitems ){ Debug.Log( s ); }

			Debug.Log( "------------------------CounterItem-------------------------" );
			string[] counteritems = CDataMngr.GetAllCounterPid();
			foreach( string s in counteritems ){ Debug.Log( s ); }
		}

		void Upgrade( Item item )
		{
			Debug.Log( "原属性:" );
			ObjTest.ITest.ShowInfo( item );

			// A false result from Execute logs an error and skips the second ShowInfo.
			if( !ObjTest.m_itemMngr.GetSceneItemUpgradeController( m_item ).Execute() )
			{
				Debug.LogError( "Unable to upgrade!" );
				return;
			}

			Debug.Log( "升级成功!" );

			// 新的属性成功
			ObjTest.ITest.ShowInfo( item );
		}

		void New()
		{
			ObjTest.m_itemMngr.Add( new ItemPair( m_item, 10 ) );
		}
	}
}
