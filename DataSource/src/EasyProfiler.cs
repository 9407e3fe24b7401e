/*
 * Shows an on-screen memory panel that survives scene loads. MemoryView snapshots six Profiler
 * memory figures in megabytes. Update refreshes that snapshot at most every half second of real
 * time, and OnGUI draws the latest list inside a box.
 */
using System.Collections.Generic;
using UnityEngine;

public class EasyProfiler : MonoBehaviour
{
	float m_nextRefreshTime;
	MemoryView m_memoryView;

	class MemoryView
	{
		List<KeyValuePair<string,float>> m_list = new List<KeyValuePair<string, float>>();
		public MemoryView(){ Refresh(); }
		void Add( string key, uint size )
		{
			// Converts bytes to MB in two steps and drops any partial kilobyte: 5,242,880 bytes >>
			// 10 is 5120 KB, and 5120 / 1024 shows as 5.00 MB.
			uint tmp = size >> 10;
			float zoom = (float)tmp / 1024f;
			m_list.Add( new KeyValuePair<string, float>( key, zoom ) );
		}
		public void Draw()
		{
			foreach( var item in m_list )
			{
				GUILayout.Label( item.Key + " : " + item.Value.ToString( "0.00" ) + " MB" );
			}
		}
		public void Refresh()
		{
			m_list.Clear();
			Add( "MonoHeapSize", UnityEngine.Profiler.GetMonoHeapSize() );
			Add( "MonoUsedSize", UnityEngine.Profiler.GetMonoUsedSize() );
			Add( "TAllocatedMemory", UnityEngine.Profiler.GetTotalAllocatedMemory() );
			Add( "TReservedMemory", UnityEngine.Profiler.GetTotalReservedMemory() );
			Add( "TUReservedMemory", UnityEngine.Profiler.GetTotalUnusedReservedMemory() );
			Add( "usedHeapSize", UnityEngine.Profiler.usedHeapSize );
		}
	}
	
	void Start()
	{
		m_nextRefreshTime = Time.realtimeSinceStartup;
		m_memoryView = new MemoryView();
		DontDestroyOnLoad( gameObject );
	}
	void Update()
	{
		if( m_nextRefreshTime < Time.realtimeSinceStartup )
		{
			m_nextRefreshTime = Time.realtimeSinceStartup + 0.5f;
			m_memoryView.Refresh();
		}
	}
	void OnGUI()
	{
		GUILayout.BeginVertical( GUI.skin.box );
		m_memoryView.Draw();
		GUILayout.EndVertical();
	}
}
