/*
 * Keeps one hidden clone of each role model the user has under parentObj and shows only the
 * selected one. LoadRole builds the id-keyed dictionary at Start and then shows
 * User.main.currentRoleId. SetRole swaps which clone is active, and GetRole returns a clone by id.
 */
using System.Collections.Generic;
using UnityEngine;

using DataSource;

public class MainRoleChange : MonoBehaviour
{
    private static MainRoleChange m_main = null;
    /// <summary>
    /// Finds the scene instance on first access and caches it; returns null while none exists.
    /// </summary>
    public static MainRoleChange main
    {
        get
        {
            if (null == m_main)
            {
                m_main = GameObject.FindObjectOfType<MainRoleChange>();
            }
            return m_main;
        }
    }
	
	public GameObject parentObj;
    private Dictionary<string, GameObject> m_dictRole = new Dictionary<string, GameObject>();
    private string m_strRoleId = string.Empty;

    // Use this for initialization
    void Start()
    {
        LoadRole();
    }

    void LoadRole()
    {
        foreach (var v in User.main.roles)
        {
            GameObject rolePrefab = AssetMngr.GetRole(v.id);
            if (null != rolePrefab)
            {
                GameObject cloneObj = CreateUtility.CloneTo(rolePrefab, parentObj.transform);
                MountUtility.Reset(cloneObj.transform);
                // After the reset, the clone is pushed 2 units along its own z axis.
                // Dictionary.Add throws if two roles share an id.
                cloneObj.transform.Translate(0f, 0f, 2);
                cloneObj.SetActive(false);
                m_dictRole.Add(v.id, cloneObj);
            }
        }
        SetRole(User.main.currentRoleId);
    }

    public void SetRole(string strRoleId)
    {
        // Unknown ids are ignored, leaving the current model shown. On the first call m_strRoleId
        // is empty, so there is no previous model to hide.
        if (m_dictRole.ContainsKey(strRoleId))
        {
            if (strRoleId != m_strRoleId)
            {
                if (m_dictRole.ContainsKey(m_strRoleId))
                {
                    m_dictRole[m_strRoleId].SetActive(false);
                }
            }
            m_dictRole[strRoleId].SetActive(true);
            m_strRoleId = strRoleId;
        }
    }


    public GameObject GetRole(string strRoleId)
    {
        if (m_dictRole.ContainsKey(strRoleId))
        {
            return m_dictRole[strRoleId];
        }

        return null;
    }
    
}
