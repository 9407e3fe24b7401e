/*
 * Persists the ids of finished guides in PlayerPrefs as a single comma-joined string. Start loads
 * the string and splits it. Set adds an id without duplicates. Save writes the list back on
 * destroy or on a debug clear. The static accessor finds the instance lazily and caches it.
 */
using System;
using System.Collections.Generic;
using System.Text;

using UnityEngine;


public class GuideDB : MonoBehaviour
{
    const string SaveKey = "GuideInfo";
    static GuideDB m_main = null;

    public bool debugClear = false;

    public List<string> m_guideData = new List<string>();

    void Start()
    {
        m_guideData.Clear();
        var content = PlayerPrefs.GetString(SaveKey);
        if (!string.IsNullOrEmpty(content))
        {
            // Ids must not contain commas, because "a,b" reloads as two entries.
            var guideDBArray = content.Split(',');
            m_guideData.AddRange(guideDBArray);
        }
    }

    void Update()
    {
        if (debugClear)
        {
            debugClear = !debugClear;
            m_guideData.Clear();
            Save();
        }
    }

    void OnDestroy()
    {
        Save();
    }

    void Save()
    {
        StringBuilder content = new StringBuilder();
        for(int i = 0; i < m_guideData.Count; ++i)
        {
            // Separators go only between items, so [a, b] is saved as "a,b".
            if (0 < content.Length)
            {
                content.Append(',');
            }
            content.Append(m_guideData[i]);
        }
        PlayerPrefs.SetString(SaveKey, content.ToString());
    }

    static GuideDB main
    {
        get 
        {
            if (null == m_main)
            {
                // The search happens only while no instance is cached. Later calls reuse the
                // cached instance.
                m_main = FindObjectOfType<GuideDB>();
            }
            return m_main;
        }
    }

    public static bool Has(string id)
    {
        return main.m_guideData.Contains(id);
    }

    /// <summary>
    /// Set changes only the in-memory list. The record reaches PlayerPrefs when Save runs.
    /// </summary>
    public static void Set(string id)
    {        
        if (!main.m_guideData.Contains(id))
        {
            main.m_guideData.Add(id);
        }
    }
}
