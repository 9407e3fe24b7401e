/*
 * Runs its initially active children as sequential tasks. Awake hides them and sorts them by
 * ordinal name. Task then activates each one in turn, waits until that child deactivates itself,
 * and finally deactivates this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
 
public class EasyTaskCtrl : MonoBehaviourEx
{
	public List<GameObject> m_taskList = new List<GameObject>();
 
	void Awake()
	{
		for( int i = 0; i < transform.childCount; i ++ )
		{
			GameObject taskObj = transform.GetChild( i ).gameObject;
			// Children already inactive at Awake never run.
			if( taskObj.activeSelf != false )
			{
				taskObj.SetActive( false );
				m_taskList.Add( taskObj );
			}
		}
		m_taskList.Sort(( GameObject a , GameObject b ) =>
		{
			return string.CompareOrdinal( a.name, b.name );
		});
	}
	
	void Start()
	{
		StartCoroutine( Task() );
		Debug.Log( name );
	}
	
	IEnumerator Task()
	{
		for( int i = 0; i < m_taskList.Count; i ++ )
		{
			m_taskList[i].SetActive( true );
			while( m_taskList[i].activeSelf )
			{
				yield return new WaitForEndOfFrame();
			}
		}
		gameObject.SetActive( false );
	}
}
