/*
 * Timed effect state. On Start it sets the end time to the current time plus the duration the
 * user's snapshot returns for effectType, and each frame it switches the player back to running
 * once that time is reached.
 */
using UnityEngine;

public abstract class PlayerStateEffectBase : PlayerStateBase
{
    /// <summary>
    /// 道具所用于效果夹
    /// </summary>
    public DataSource.EffectType effectType;

    /// <summary>
    /// 获取持续时间
    /// </summary>
    private float m_endTime;
    public override float endTime
    {
        get
        {
            return m_endTime;
        }
    }

    protected void Start()
    {
        m_endTime = Time.time + User.main.snapshot.Get(effectType);
    }

    protected void Update()
    {
        if (Time.time >= m_endTime)
        {
            player.state = RoleState.Run;
        }
    }
}
