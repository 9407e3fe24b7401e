/*
 * Holds a role and an index on a component, exposed through plain read-write properties.
 */
using UnityEngine;

public class uiroledata : MonoBehaviour {
	private DataSource.Role m_role;
	private int m_nIndex;

	public DataSource.Role role
	{
		get{ return m_role; }
		set{ m_role = value; }
	}
	public int nIndex
	{
		get{ return m_nIndex; }
		set{ m_nIndex = value; }
	}

}
