/*
 * Collects coroutine factories and starts them all on the next Update, then empties the queue.
 * TaskBase queues itself from its constructor, so its coroutine starts only after construction has
 * completed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class TaskMngr : SingleBehaviourAuto< TaskMngr >
{
	public delegate IEnumerator OnTask();
	private List< OnTask > m_tasks = new List< OnTask >();
	public void Add( OnTask task )
	{
		m_tasks.Add( task );
	}
	private void Update()
	{
		for( int i = 0; i < m_tasks.Count; ++i )
			StartCoroutine( m_tasks[ i ]() );
		m_tasks.Clear();
	}
	private void OnAutoCreate()
	{
		name = "Task Mngr";
	}
}
