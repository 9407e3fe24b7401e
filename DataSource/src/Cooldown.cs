/*
 * Rate limit on Time.time: Lock succeeds, and starts a new window, only once the last window has
 * passed; m_unlockTime starts at 0, so the first Lock succeeds.
 */
using UnityEngine;

/// <summary>
/// 强制冷却
/// </summary>
public class Cooldown
{
    private float m_cooldownLength;
    private float m_unlockTime;

    public Cooldown(float length)
    {
        m_cooldownLength = length;
    }

    public bool isLock
    {
        get { return Time.time < m_unlockTime; }
    }

    public bool Lock()
    {
        if (!isLock)
        {
            m_unlockTime = Time.time + m_cooldownLength;
            return true;
        }
        return false;
    }
}
