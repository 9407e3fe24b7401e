/*
 * Clones rolePrefab under this object and loops forever: stand, play a random stand action, then
 * tween linearly to a random point in the round box in the parent's space. While tweening it faces
 * the target and runs with a random run action until the tween time passes.
 */
using UnityEngine;
using System.Collections;

public class TestRole : MonoBehaviour
{
	public GameObject rolePrefab;
	AnimatorController m_animCtrl;
	public Vector3 round = new Vector3( 4, 4, 0 );
	public AnimActionID[] standRandomAction = new AnimActionID[]{ AnimActionID.Misc1, AnimActionID.Misc2, AnimActionID.Misc3 };
	public AnimActionID[] runRandomAction = new AnimActionID[]{ AnimActionID.RunMisc1 };
	public float waitTime = 1;
	public float speed = 1;

	static AnimActionID GetRandomAction( AnimActionID[] table )
	{
		// The int Random.Range excludes the upper bound, so a non-empty table always yields a
		// valid index; an empty table gives 0, which fails the check and returns None.
		int index = Random.Range( 0, table.Length );
		if( 0 <= index && index < table.Length )
		{
			return table[index];
		}
		return AnimActionID.None;
	}

	void Start()
	{
		m_animCtrl = CreateUtility.CloneTo( rolePrefab, transform ).GetComponent<AnimatorController>();
		//删除第一方案.
		CreateUtility.Destroy( m_animCtrl.gameObject.GetOrAddComponent<RoleMiscAction>() );
		StartCoroutine( randomWalk() );
	}

	IEnumerator randomWalk()
	{
		while( true )
		{
			m_animCtrl.state = AnimStateID.Stand;
			yield return new WaitForSeconds( waitTime / 2 );
			m_animCtrl.PlayAction( GetRandomAction( standRandomAction ) );
			yield return new WaitForSeconds( waitTime / 2 );
			Vector3 pos = transform.parent.localToWorldMatrix.MultiplyPoint( randomPos() );
			// dir points from the target back to this object, so LookRotation(-dir) faces the
			// target; from the origin to (3,0,4) the distance is 5 and the walk takes 5/speed
			// seconds.
			Vector3 dir = transform.position - pos;
			float distance = ( transform.position - pos ).magnitude;
			float time = distance / speed;
			iTween.MoveTo( gameObject, iTween.Hash( "position", pos, "time", time, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.none ) );
			transform.rotation = Quaternion.LookRotation( -dir );
			m_animCtrl.state = AnimStateID.Run;
			m_animCtrl.PlayAction( GetRandomAction( runRandomAction ) );
			yield return new WaitForSeconds( time );
		}
	}

	void OnDrawGizmos()
	{
		Gizmos.color = Color.cyan;
		Gizmos.matrix = transform.parent.localToWorldMatrix;
		Gizmos.DrawWireCube( Vector3.one, round * 2 );
	}

	Vector3 randomPos()
	{
		Vector3 pos = Vector3.zero;
		pos.x = Random.Range( -round.x, round.x );
		pos.y = Random.Range( -round.y, round.y );
		pos.z = Random.Range( -round.z, round.z );
		return pos;
	}
}
