/*
 * Holds a first-login flag, true until changed, on a scene object that the static main accessor
 * finds and caches on first use.
 */
using UnityEngine;

public class UserLogin : MonoBehaviour {

	private  bool m_bFirstLogin = true;
	private static UserLogin m_main = null;
	// Use this for initialization
	void Start () {
	
	}

	public static UserLogin main
	{
		get
		{
			if(m_main==null)
			{
				m_main = GameObject.FindObjectOfType(typeof(UserLogin)) as UserLogin;
			}
			return m_main;
		}
	}

	public bool FirstLogin{
		get{
			return m_bFirstLogin;
		}
		set{
			m_bFirstLogin = value ;
		}
	}
}
