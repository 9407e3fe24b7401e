/*
 * Base for task components that a caller polls; subclasses set state, isDone and progress as their
 * work advances.
 */
using UnityEngine;

public abstract class ITaskBehaviour : MonoBehaviour
{
	[SerializeField]
	private TaskState m_state;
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
	public bool isDone { get; protected set; }

	public virtual float progress { get; protected set; }
}
