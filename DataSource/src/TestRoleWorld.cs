/*
 * Each frame adds one clone of prefab or destroys the first child until the child count equals
 * roleCount, so a change of N roles takes about N frames.
 */
using UnityEngine;

/// <summary>
/// 测试角色世界.
/// </summary>
/// <remarks>
/// 由某世界创建指定数量的单元角色。
/// </remarks>
public class TestRoleWorld : MonoBehaviour
{
	public GameObject prefab;
	public int roleCount;

	void AddChild()
	{
		CreateUtility.CloneTo( prefab, transform ).SetActive( true );
	}

	void RemoveChild()
	{
		if( 0 < transform.childCount )
		{
			Transform trans = transform.GetChild( 0 );
			if( null != trans )
			{
				CreateUtility.Destroy( trans.gameObject );
			}
		}
	}

	void Update () 
	{
		if( transform.childCount < roleCount )
		{
			AddChild();
		}
		else if( transform.childCount > roleCount )
		{
			RemoveChild();
		}
	}
}
