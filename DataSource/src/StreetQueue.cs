/*
 * A list of instantiated streets, oldest first. Append clones a prefab under this object and adds
 * it at the back. PopFront removes the oldest street and clears it. PopFrontStreet trims the list
 * to MaxStreetInsCount, and GetNext finds the street that follows a given one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 街道队列
/// </summary>
public class StreetQueue : MonoBehaviour
{
    /// <summary>
    /// Numbers each instance's name as "[n]" plus the prefab name. Clear does not reset it.
    /// </summary>
    int m_streetSerialNumber = 0;
    List<Street> m_queue = new List<Street>();
	/// <summary>
	/// Append does not enforce this; only PopFrontStreet trims to it.
	/// </summary>
	public int MaxStreetInsCount = 3;
    public Street front
    {
        get
        {
            if (0 < Count)
            {
                return m_queue[0];
            }
            return null;
        }
    }

    public Street back
    {
        get
        {
            // An empty queue gives null.
            if (0 == m_queue.Count || null == m_queue)
            {
                return null;
            }
            return m_queue[m_queue.Count - 1];
        }
    }


    //总共有多少
    public int Count
    {
        get { return m_queue.Count; }
    }

    /// <summary>
    /// 清空整列
    /// </summary>
    public void Clear()
    {
        while (PopFront()) ;
    }

    //弹出最前面的街道
    public bool PopFront()
    {
        if (Count == 0) return false;

        Street top = m_queue[0];
        Debug.Log("PopFront:" + top.name);
        // The street is taken out of the list before Clear destroys it.
        m_queue.RemoveAt(0);
        top.Clear();
        return true;
    }

    //追加一段路程
    public Street Append(Street streetPrefab)
    {

        if (null == streetPrefab)
        {
            throw new System.ArgumentNullException("路断了！检查当前场景。");
        }

        // A clone of the prefab; the prefab itself is never added to the queue.
        var streetGO = Instantiate(streetPrefab.gameObject) as GameObject;
        streetGO.name = "["+m_streetSerialNumber.ToString()+"]"+ streetPrefab.name;
        m_streetSerialNumber = m_streetSerialNumber + 1;

        var street = streetGO.GetComponent<Street>();

        street.transform.parent = this.transform;
        m_queue.Add(street);

        return street;

    }


    public Street Get(int index)
    {
        if (0 <= index && index < m_queue.Count)
        {
            return m_queue[index];
        }
        return null;
    }

    /// <summary>
    /// 特定街道的下一段
    /// </summary>
    /// <param name="street"></param>
    /// <returns></returns>
    public Street GetNext(Street street)
    {
        // The loop stops before the last slot, so the back street, or a street not in the queue,
        // gives null.
        for (int i = 0; i < m_queue.Count - 1; i++)
        {
            if (m_queue[i] == street) return m_queue[i + 1];
        }
        return null;
    }



    /// <summary>
    /// 超出数量的街道 按队列释放
    /// </summary>
	public void PopFrontStreet()
	{
        // Removes from the front, the oldest streets, until no more than MaxStreetInsCount remain.
        while (Count > MaxStreetInsCount)
        {
            PopFront();
        }
	}
}
