/*
 * Moves the NPC toward `targetPosition` at `npc.speed` while facing it. Once within `minMoveStep`,
 * it plays the stop animation and stops updating. The task counts as finished only when both the
 * hold time has passed and the move has ended.
 */
using UnityEngine;

public class NpcTaskMove : NpcTask
{
    public Vector3 targetPosition
    {
        get;
        set;
    }
    public Vector3 upward
    {
        get;
        set;
    }
    public float minMoveStep = 0.1f;
    bool m_isRun = false;
    protected bool isMoving
    {
        get
        {
            return (targetPosition - transform.position).magnitude > minMoveStep;
        }
    }

    
    protected override void OnEnable()
    {
        base.OnEnable();
        // Each enable resumes moving toward the current target.
        m_isRun = true;
    }

    protected virtual void Start()
    {
        // The target defaults to the start position, so nothing moves until a caller sets one.
        targetPosition = transform.position;
    }


    protected virtual void Update()
    {
        if (!m_isRun)
        {
            return;
        }
        if (isMoving)
        {
            var npctran = ((Component)npc).transform;
            var step = (targetPosition - transform.position).normalized;
            npc.LockAt(step,upward);
            // The step goes along `forward` after `LockAt`, so it follows the direction to the
            // target.
            npctran.position += npctran.forward * npc.speed * Time.deltaTime;

            npc.AnimRun();
        }
        else
        {
            npc.AnimStop();
            m_isRun = false;
        }
    }

    public override bool taskFinish
    {
        get
        {
            // Requires arrival as well as the base hold time.
            return base.taskFinish && !m_isRun;
        }
    }
}
