/*
 * Hands out streets one at a time. It walks the current group in order and, when the group runs
 * out, draws a new group from StreetLibrary. When that group is Rare, it records the run distance
 * so rareDistance counts from there.
 */
using UnityEngine;

/// <summary>
/// 为街道提供生成顺序
/// </summary>
[RequireComponent(typeof(StreetLibrary))]
public class StreetLibraryIterator:MonoBehaviour
{
    public StreetGroup defaultGroup;

    float m_rareBaseDistance = 0f;



    StreetGroup m_group;
    StreetLibrary m_library;
    int m_index = 0;

    /// <summary>
    /// 重置迭代器
    /// </summary>
    public void Restart()
    {
        m_index = 0;
        m_group = defaultGroup;
        m_rareBaseDistance = 0;
    }

    StreetLibrary library
    {
        get { return (null != m_library) ? m_library : ( m_library = GetComponent<StreetLibrary>()); }
    }

    public float rareDistance
    {
        get
        {
            // Example: a Rare group was drawn at 1200 and the player is now at 1500, which gives
            // 300.
            return GameScore.playerRunDistance - m_rareBaseDistance;
        }
    }

    /// <summary>
    /// 返回下一个街道
    /// </summary>
    /// <param name="mngr"></param>
    /// <returns></returns>
    public Street GetNextStreet(StreetMngr mngr)
    {
        // The index passes the end only after the last street has been returned. The new group
        // then starts again at its first street.
        if(m_index >= m_group.streets.Length)
        {    
            m_index = 0;
            m_group = library.GetRandom();
            UpdateRare();
        }
        return m_group .streets[m_index++];
    }

    void UpdateRare()
    {
        if (m_group.type == StreetGroupType.Rare)
        {
            ClearRareDistance();
        }
    }

    float ClearRareDistance()
    {
        return m_rareBaseDistance = GameScore.playerRunDistance;
    }


}
