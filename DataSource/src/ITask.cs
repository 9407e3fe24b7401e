using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 任務類型
/// </summary>
public abstract class ITask
{
	/// <summary>
	/// 構造函數
	/// </summary>
	protected ITask()
	{
	}
	/// <summary>
	/// 任務回調
	/// </summary>
	public event System.Action onDone;
	/// <summary>
	/// 任務狀態編號, 0表示成功, 非0表示不同對象的自定義狀態
	/// </summary>
	public TaskState state
	{
		get
		{
			return m_state;
		}
		protected set
		{
			m_state = value;
		}
	}
	private TaskState m_state;
	/// <summary>
	/// 任務失敗的描述信息
	/// </summary>
	public string error
	{
		get
		{
			return m_error;
		}
		protected set
		{
			m_error = value;
		}
	}
	private string m_error = string.Empty;
	/// <summary>
	/// 任務完成
	/// </summary>
	protected void Done( TaskState state )
	{
		this.state = state;
		if( null != onDone )
			onDone();
	}
}

/// <summary>
/// 可以一定延時後自動開始
/// </summary>
public abstract class TaskBase : ITask
{
	/// <summary>
	/// Registers OnTask at construction; TaskMngr starts it on its next Update, not here.
	/// </summary>
	public TaskBase()
	{
		SingleBehaviourAuto< TaskMngr >.main.Add( OnTask );
	}
	protected abstract IEnumerator OnTask();
	/// <summary>
	/// Coroutines run on the shared TaskMngr, since a task is not a MonoBehaviour.
	/// </summary>
	protected Coroutine StartCoroutine( IEnumerator routine )
	{
		return SingleBehaviourAuto< TaskMngr >.main.StartCoroutine( routine );
	}
}
