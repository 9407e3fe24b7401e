/*
 * Treats this object's children as mutually exclusive states. Setting state to a child name
 * deactivates every child with another name, then activates every child named exactly that value.
 * membersInspector puts "(Null)" at index 0, so child i sits at index i + 1.
 */
using UnityEngine;

public class StateGroup : MonoBehaviourEx
{
	private string m_current = string.Empty;
	public string state
	{
		get
		{
			return m_current;
		}
		set
		{
			// Setting the same value twice does nothing, so children toggled by other code stay as
			// they are.
			if( m_current != value )
			{
				m_current = value;
				UpdateState( value );
			}
		}
	}
	private void UpdateState( string value )
	{
		GameObject[] go = new GameObject[ transform.childCount ];
		for ( int i = 0; i < transform.childCount; ++i )
		{
			go[ i ] = transform.GetChild( i ).gameObject;
		}
		// Deactivating before activating means a name shared by two children turns both on, and an
		// unknown name leaves all of them off.
		for ( int i = 0; i < transform.childCount; ++i )
		{
			if( go[ i ].name != value )
			{
				go[ i ].SetActive( false );
			}
		}
		for ( int i = 0; i < transform.childCount; ++i )
		{
			if( go[ i ].name == value )
			{
				go[ i ].SetActive( true );
			}
		}
	}
	public string[] members
	{
		get
		{
			string[] s = new string[ transform.childCount ];
			for ( int i = 0; i < transform.childCount; ++i )
			{
				s[ i ] = transform.GetChild( i ).name;
			}
			return s;
		}
	}
	public string[] membersInspector
	{
		get
		{
			string[] s = new string[ transform.childCount + 1 ];
			s[ 0 ] = "(Null)";
			for ( int i = 0; i < transform.childCount; ++i )
			{
				s[ i + 1 ] = transform.GetChild( i ).name;
			}
			return s;
		}
	}
}
