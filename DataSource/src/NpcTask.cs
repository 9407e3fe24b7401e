/*
 * Base for timed NPC tasks. Each enable sets an end time of now plus `holdTime` plus a random
 * extra in `[0, holdRandomRange]`, and `taskFinish` turns true once that time passes. `raiseType`
 * chooses whether an event is raised when the task is enabled, when it is disabled, or not at all.
 */
using UnityEngine;

public class NpcTask : MonoBehaviourEx
{
    public enum RaiseCmdType
    {
        None,
        OnEnable,
        OnDisable,
    }

    public RaiseCmdType raiseType;


    public float holdTime;
    public float holdRandomRange;

    Npc m_npc;
    protected Npc npc 
    {
        get
        {
            if (null == m_npc)
            {
                m_npc = this.FindComponent<Npc>();
            }
            return m_npc;
        }
    }
    float m_endTime;

    protected virtual void OnEnable()
    {
        m_endTime = calcHoldTime();
        if (raiseType == RaiseCmdType.OnEnable)
        {
            EventBase.RaiseEvent(this.gameObject);
        }
    }
    protected virtual void OnDisable()
    {
        if (raiseType == RaiseCmdType.OnDisable)
        {
            EventBase.RaiseEvent(this.gameObject);
        }
    }

    protected virtual float calcHoldTime()
    {
        // For example, holdTime 2 and range 1, enabled at time 10, gives an end time between 12
        // and 13.
        return Time.time + holdTime + UnityEngine.Random.Range(0, holdRandomRange);
    }

    public virtual bool taskFinish
    {
        get
        {
            return (m_endTime <= Time.time);
        }
    }
}
