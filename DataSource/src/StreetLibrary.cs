/*
 * Picks a StreetGroup from table at random, with odds in proportion to each group's power. In
 * Dynamic mode the weights are rebuilt on every call, so changes to power take effect at once.
 */
using System.Collections.Generic;
using UnityEngine;

public class StreetLibrary : MonoBehaviour
{
    PowerRandom m_powerRandomTable;



    [SerializeField()]
    List<StreetGroup> m_table;


    public enum Mode
    {
        /// <summary>
        /// Static builds the weighted table once and keeps it, so later changes to power are not
        /// seen.
        /// </summary>
        Static,//一次洗牌,适宜性能追求/重复游玩时
        Dynamic,//动态缓存，适宜容量追求
    }
    public Mode mode = Mode.Dynamic;

    /// <summary>
    /// 取得一个随机的街道组
    /// </summary>
    /// <returns></returns>
    public StreetGroup GetRandom()
    {
        if (0 == table.Count)
        {
            return null;
        }
        if (mode == Mode.Dynamic)
        {
            m_powerRandomTable = null;
        }
        if (null == m_powerRandomTable)
        {
            m_powerRandomTable = PowerRandom.Create(table, group => group.power);
        }

        // Example: powers {1, 1, 2} give the third group a one-in-two chance.
        return table[m_powerRandomTable.RandomIndex()];
    }

    public List<StreetGroup> table { get { return m_table; } }

  
}
