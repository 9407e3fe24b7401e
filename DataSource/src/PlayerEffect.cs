/*
 * A timed player buff: on start it reads its remaining duration from the user snapshot for its
 * type, may switch the player's state and registers with PlayerEffectMngr. Once Time.time passes
 * the end time, OnFinish destroys, disables or keeps the object per finishOp. On destroy it
 * unregisters, exits flight through PlayerStateFly when its state is Fly, and restores
 * resumeState.
 */
using UnityEngine;
using DataSource;

public class PlayerEffect : UnityEngine.MonoBehaviour 
{
    public enum FinishOperate
    {
        None,
        Destroy,
        Disable,
    }

    public FinishOperate finishOp = FinishOperate.Destroy;
    private float m_endTime;
    public RoleState state = RoleState.None;
    public RoleState resumeState = RoleState.None;
    public EffectType effectType = EffectType.NONE;

    public string iconId { get { return "ICON_" + effectType.ToString(); } }

    public float time { 
        get { return m_endTime - Time.time; }
        set
        { 
            // Stores an absolute end time, e.g. time 5 at Time.time 10 gives 15, and notifies the
            // manager only when it changes.
            float endTime = Time.time + value;
            if(m_endTime != endTime)
            {
                m_endTime = endTime; 
                PlayerEffectMngr.Change(this);
            }
        }
    }

    public float endTime { get { return m_endTime; } }

    void Start()
    {
        // Without a type nothing is registered, and OnDestroy returns early on the same check.
        if (effectType == EffectType.NONE)
        {
            Debug.LogError(ExtendTransformGetPath.GetHierarchyPath(transform) + "未设定EffectType.");
            return;
        }
        time = User.main.snapshot.Get(effectType);

        if (state != RoleState.None)
            Player.main.state = state;

        PlayerEffectMngr.Add(this);
    }

    public void Update()
    {
        // Under FinishOperate.None the object stays active, so OnFinish runs again every frame
        // after expiry.
        if (Time.time > endTime)
        {
            OnFinish();
        }
    }

    void OnGameFail()
    {
        OnFinish();
    }

    void OnFinish()
    {
        switch (finishOp)
        {
            case FinishOperate.Destroy:
                CreateUtility.Destroy(gameObject);
                break;
            case FinishOperate.Disable:
                gameObject.SetActive(false);
                break;
        }
    }

    void OnDestroy()
    {
        if (effectType == EffectType.NONE)
            return;

        PlayerEffectMngr.Remove(this);

        if(null != Player.main)
        {
            // Leaving Fly goes through the fly state's SafeExit before resumeState is applied.
            if(state == RoleState.Fly)
            {
                Player player = Player.main;
                if(null != player)
                {
                    PlayerStateFly flyScript = player.GetComponentInChildren<PlayerStateFly>();
                    if (null != flyScript)
                    {
                        flyScript.SafeExit();
                    }
                }
               
            }

            if(resumeState != RoleState.None)
                Player.main.state = resumeState;
        }
    }
}
