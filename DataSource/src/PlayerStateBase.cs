/*
 * Abstract base for player state components. It finds the owning Player by searching upward from
 * this transform, caches it, and reports an end time of zero unless a subclass overrides it.
 */
using UnityEngine;

public abstract class PlayerStateBase : MonoBehaviour
{
    Player m_player;
    protected Player player
    {
        get
        {
            if (null == m_player)
            {
                m_player = transform.GetComponentUpward<Player>();
            }
            return m_player;
        }
    }

    public virtual float endTime
    {
        get
        {
            return 0;
        }
    }

    protected abstract void OnEnable();

    protected abstract void OnDisable();
}
