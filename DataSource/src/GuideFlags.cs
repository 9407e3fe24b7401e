/*
 * Keeps the set of guide IDs the player has seen and persists it in PlayerPrefs as a
 * comma-separated list of enum names. Load runs in Start. Save runs every 10 seconds, on every Add
 * and Remove, and on destroy. Before writing, each Group removes all its members from a copy of
 * the list when only some of them are present, so a partly seen group is stored as unseen while
 * the in-memory list stays as it is.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;

public class GuideFlags : MonoBehaviour
{
    [Serializable]
    public class Group
    {
        /// <summary>
        /// IDs that are saved either all together or not at all.
        /// </summary>
        public GuideID[] member;
        public void Fix(List<GuideID> flags)
        {
            if (IsValid(flags) == false)
            {
                Remove(flags);
            }
        }

        private void Remove(List<GuideID> flags)
        {
            for (int i = 0; i < member.Length; i++)
            {
                flags.Remove(member[i]);
            }
        }

        private bool IsValid(List<GuideID> flags)
        {
            int counter = 0;
            for (int i = 0; i < member.Length; i++)
            {
                if (flags.Contains(member[i]))
                {
                    counter++;
                }
            }
            // True when all members or none are present; for example, 3 members with 2 present
            // gives false, and Fix then removes all three.
            return (counter == member.Length || counter == 0);
        }
    }
    private const float GroupLogicIntervals = 1f;
    private const string SaveKey = "GuideData";
    public bool debugClearFlag;
    [SerializeField]
    private List<Group> groupCtrl = new List<Group>();
    /// <summary>
    /// Copy of the last saved list after group filtering, so the effect of the groups can be
    /// inspected.
    /// </summary>
    public List<GuideID> m_debugSaveResult = new List<GuideID>();

    [SerializeField]
    private List<GuideID> m_guideFlag = new List<GuideID>();

    private void GroupLogic(List<GuideID> flags)
    {
        for (int i = 0; i < groupCtrl.Count; i++)
        {
            groupCtrl[i].Fix(flags);
        }
    }

    private void Start()
    {
        Load();
        // First call after 10 seconds, then every 10 seconds, looked up by method name.
        InvokeRepeating("Save", 10f, 10f);
    }

    private void OnDestroy()
    {
        Save();
    }

    public bool Has(GuideID id)
    {
        // None counts as always seen, so a guide with no prerequisite is never blocked.
        if (id == GuideID.None)
        {
            return true;
        }
        for (int i = 0; i < m_guideFlag.Count; i++)
        {
            if (m_guideFlag[i] == id)
            {
                return true;
            }
        }
        return false;
    }

    public void Add(GuideID id)
    {
        if (!Has(id))
        {
            m_guideFlag.Add(id);
        }
        // Saves even when nothing changed.
        Save();
    }

    public void Remove(GuideID id)
    {
        if (Has(id))
        {
            m_guideFlag.Remove(id);
        }
        Save();
    }

    public void Clear()
    {
        // Does not save on its own; the next periodic, Add, Remove or destroy save writes the
        // empty list.
        m_guideFlag.Clear();
    }

    private void Load()
    {
        string[] array;
        string @string = PlayerPrefs.GetString("GuideData");
        // An empty or missing value loads no flags; otherwise each comma-separated entry is parsed
        // back into a GuideID, matching the names Save writes.
        if (string.IsNullOrEmpty(@string))
        {
            array = new string[0];
        }
        else
        {
            array = @string.Split(new char[]
            {
				','
            });
        }
        m_guideFlag.Clear();
        for (int i = 0; i < array.Length; i++)
        {
            GuideID item = (GuideID)(int)Enum.Parse(typeof(GuideID), array[i]);
            m_guideFlag.Add(item);
        }
    }

    public void Save()
    {
        StringBuilder stringBuilder = new StringBuilder();
        // Group filtering works on a copy so that only the saved data loses partial groups.
        List<GuideID> list = new List<GuideID>(m_guideFlag.ToArray());
        GroupLogic(list);
        m_debugSaveResult.Clear();
        m_debugSaveResult.AddRange(list);
        for (int i = 0; i < list.Count; i++)
        {
            if (i > 0)
            {
                stringBuilder.Append(',');
            }
            stringBuilder.Append(list[i].ToString());
        }
        PlayerPrefs.SetString("GuideData", stringBuilder.ToString());
        PlayerPrefs.Save();
    }

    public void Update()
    {
        if (debugClearFlag)
        {
            debugClearFlag = !debugClearFlag;
            Clear();
        }
    }
}
