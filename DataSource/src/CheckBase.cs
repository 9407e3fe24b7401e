/*
 * Base for condition components: each subclass answers OnCheck, Check may invert that answer, and
 * CheckTarget requires every checker on one GameObject to pass.
 */
using UnityEngine;

public abstract class CheckBase : MonoBehaviour
{
    public bool not;
    private Player m_player;

    protected Player player
    {
        get
        {
            if (null == m_player) m_player = transform.GetComponentUpward<Player>();
            return m_player;
        }
    }

    protected abstract bool OnCheck();

    public bool Check()
    {
        // Works as XOR: with not set, a true OnCheck becomes false.
        return OnCheck() != not;
    }

    public static bool CheckTarget(GameObject target)
    {
        if (null != target)
        {
            CheckBase[] checkers = target.GetComponents<CheckBase>();
            if (null != checkers)
            {
                foreach (var v in checkers)
                {
                    if (!v.Check()) return false;
                }
            }
        }
        // A null target, or one with no checkers, passes.
        return true;
    }
}
