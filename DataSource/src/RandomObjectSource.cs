/*
 * Returns an object picked by weight from table, but only if a one-time chance roll for this
 * component succeeds. Outside play mode it always returns null.
 */
using UnityEngine;

public class RandomObjectSource : ObjectSource
{
	enum State
	{
		Valid,
		Invalid,
		Unknown,//不知道

	}
	[System.Serializable()]
	public class Node
	{
		public Object obj;
		public float power = 1;
	}

	public Node[] table;
	[HideInInspector()]
	public float chance = 1;
	State m_state = State.Unknown;
	/// <summary>
	/// Built on first use in play mode and then kept, so changes to table or power later on are not
	/// seen.
	/// </summary>
	PowerRandom m_randomTable;

	public override Object Get ()
	{
		//检查游戏有效性
		if( !Application.isPlaying || !CheckValid())
		{
			return null;
		}



		int idx = randomTable.RandomIndex();

		// An empty table makes RandomIndex return -1, so this gives null instead of an
		// out-of-range read.
		if (0 > idx)
		{
			return null;
		}


		return table[idx].obj;
	}

	/// <summary>
	/// 检查概率，成功时固定结果
	/// </summary>
	bool CheckValid()
	{
		// The roll happens once and is then latched. Every later Get on this component gets the
		// same pass or fail. With chance at 1 it always passes.
		if (m_state == State.Unknown)
		{
			m_state = Random.Range(0f,1f) <= chance? State.Valid: State.Invalid;
			
		}
		return m_state == State.Valid;
	}

	PowerRandom randomTable
	{
		get{
			if(Application.isPlaying)
			{
				if(null == m_randomTable)
				{
					m_randomTable = PowerRandom.Create(table,node=>node.power);
				}
				return m_randomTable;

			}else{
				//编辑器下不保存数据
				return PowerRandom.Create(table,node=>node.power);
			}
		}

	}
}
