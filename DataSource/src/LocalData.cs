/*
 * Wraps one PlayerPrefs entry whose key is the key object's type name, a dot, and its ToString
 * text. Setters raise a static flag shared by every instance, and Flush saves to disk only when
 * that flag is set.
 */
using UnityEngine;
using System;

// 基于key的类型将抹平原有数据中的差异
[Serializable]
public class LocalData
{
	public LocalData(object dataKey)
	{
		m_key = dataKey.GetType ().Name + "." + dataKey.ToString ();
	}

	public static void Flush()
	{
		if (m_changed) {
			PlayerPrefs.Save (); 
			m_changed = false;
		}
	}

	public static void Clear()
	{
		// This removes every PlayerPrefs key, including keys not written through this class.
		PlayerPrefs.DeleteAll();
		m_changed = false;
	}

	public void DeleteSelf ()
	{
		PlayerPrefs.DeleteKey (m_key);
		m_changed = true;
	}

	public bool valid {
		get { 
			return PlayerPrefs.HasKey(m_key);
		}
	}

	public bool GetBool()
	{
		return 0 == PlayerPrefs.GetInt (m_key, 0) ? false : true;
	}

	public void SetBool(bool value)
	{
		this.SetInt (value ? 1 : 0);
		m_changed = true;
	}
    
	public int GetInt()
	{
		// A missing key reads as -1, and GetFloat returns NaN for one; check valid to tell an
		// absent entry from a stored value.
		return PlayerPrefs.GetInt (m_key, -1);
	}

	public void SetInt(int value)
	{
		PlayerPrefs.SetInt (m_key, value);
		m_changed = true;
	}

	public float GetFloat()
	{
		return PlayerPrefs.GetFloat (m_key, float.NaN);
	}

	public void SetFloat(float value)
	{
		PlayerPrefs.SetFloat (m_key, value);
		m_changed = true;
	}

	public string GetString()
	{
		return PlayerPrefs.GetString (m_key);
	}

	public void SetString(string value)
	{
		PlayerPrefs.SetString (m_key, value);
		m_changed = true;
	}

	private string m_key;
	private static bool m_changed = false;
}
