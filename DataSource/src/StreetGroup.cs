/*
 * A named, ordered run of Street prefabs with a type and a selection weight. GetNextStreet walks
 * the run in order.
 */
using UnityEngine;

public class StreetGroup : MonoBehaviour 
{
    /// <summary>
    /// 稀有街道组默认场地
    /// </summary>
    public const float RareStreetGroupBaseField = 80000f;

    public StreetGroupType type;
    public Street[] streets;



    [SerializeField()]
    float m_power = 1;

    public float power 
    { 
        get 
        {
            if (type == StreetGroupType.Rare)
            {
                float distanceKM = 0f;
                // The extra term is distanceKM squared over RareStreetGroupBaseField. With
                // distanceKM at 0 it adds nothing, so Rare groups also get m_power.
                return m_power + distanceKM * distanceKM / RareStreetGroupBaseField; 
            }
            return m_power;
        }
    }

    /// <summary>
    /// 取得第一段街道
    /// </summary>
    public Street firstStreet { get { return streets[0]; ; } }

    /// <summary>
    /// 获取当前街道的下一段
    /// </summary>
    /// <param name="lastStreet"></param>
    /// <returns></returns>
    public Street GetNextStreet(Street lastStreet)
    {
        // Matches by reference. Returns null when lastStreet is the final entry or is not in
        // streets.
        for (int i = 0; i < streets.Length; i++)
        {
            if (lastStreet == streets[i])
            {
                int idx = i + 1;
                if (idx < streets.Length)
                {
                    return streets[idx];
                }
                break;
            }
        }
        return null;
    }
}
