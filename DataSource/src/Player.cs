/*
 * Central player component, found through the Player-tagged object and cached, that holds the role
 * state and pushes its name into the state group, while a lazily created PlayerEntityCtrl handles
 * the role model, renderer, animation and sound. Each Update ends timed invisibility, toggles
 * blinking, fails the game when gravity reports a fall during a run, and reverses horizontal input
 * in the Robot state. Reset, also hooked to the game-restart event, clears mounted effects, sets
 * the user's current role, switches to Run and restarts gravity and terrain motion. Invisibility
 * is a layer change, and the body collider swaps between a normal and a wallow capsule.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(CharacterColliderHit))]
public class Player : MonoBehaviourEx
{
    public static Player main
    {
        get
        {
            // The tag lookup runs only while nothing is cached, so a missing player is searched
            // for again on every access.
            if (null == m_main) {
                var go = GameObject.FindGameObjectWithTag("Player");
                if (null != go) {
                    m_main = go.GetComponent<Player>();
                }
            }
            return m_main;
        }
    }
    static Player m_main = null;

    #region Fields

    #region Inspector.

    [SerializeField]
    StateGroup playerStateCtrl;

    [SerializeField]
    CapsuleCollider normalCollider;

    [SerializeField]
    CapsuleCollider wallowCollider;

    public CapsuleCollider bodyCollider
    {
        get
        {
            return useWallowBody ? wallowCollider : normalCollider;
        }
    }

    PlayerEntityCtrl m_entityCtrl;
    
    [SerializeField]
    bool m_blink = false;

    public bool blink
    {
        get
        {
            return m_blink;
        }
        set
        {
            // Turning blink off makes the renderer visible at once so the model is not left hidden
            // in the middle of a toggle; turning it on only takes effect in LogicBlink.
            if (m_blink != value) {
                m_blink = value;
                if (!m_blink) {
                    entityCtrl.rendererCtrl.blinkVisible = true;
                }
            }
        }
    }

    public bool show
    {
        get
        {
            return entityCtrl.rendererCtrl.visible;
        }
        set
        {
            entityCtrl.rendererCtrl.visible = value;
        }
    }

    #endregion

    #region 逻辑.

    [SerializeField, HideInInspector]
    RoleState m_state = RoleState.None;

    public RoleState state
    {
        get
        {
            return m_state;
        }
        set
        {
            // The state group is driven by the enum's name, so its entries must match RoleState
            // names; assigning the current state again does nothing.
            if (m_state != value) {
                playerStateCtrl.state = value.ToString();
                m_state = value;
            }
        }
    }
    public bool isFreeMove
    {
        get
        {
            return state == RoleState.FreeMove;
        }
    }
    public bool isFlying
    {
        get
        {
            return state == RoleState.Fly
                || state == RoleState.RisingFly
                || state == RoleState.StartFly
                || state == RoleState.Robot;
        }
    }

    public float roleScale
    {
        get
        {
            return m_roleScale;
        }
        set
        {
            // A changed scale is applied to the loaded model through entityCtrl.UpdateScale; an
            // equal value is ignored.
            if (m_roleScale != value) {
                m_roleScale = value;
                entityCtrl.UpdateScale();
            }
        }
    }
    
    [HideInInspector, SerializeField]
    float m_roleScale = 1f;

    public void Fail()
    {
        // Sets the state on the tagged main player rather than on this instance, then restarts
        // gravity.
        main.state = RoleState.Fail;
        terrainGravity.GravityRestart();
    }

    public void EntityReset()
    {
        entityCtrl.Reset();
    }

    /// <summary>
    /// Created on first access and kept for the component's lifetime; the model, renderer,
    /// animation and sound accessors all go through it.
    /// </summary>
    private PlayerEntityCtrl entityCtrl
    {
        get
        {
            if (m_entityCtrl == null) {
                m_entityCtrl = new PlayerEntityCtrl(this);
            }
            return m_entityCtrl;
        }
    }

    #endregion

    #region 角色子物体的组件

    CharacterController m_charCtrl;
    [SerializeField]
    CharacterMotion m_motion;

    public AnimatorController animCtrl
    {
        get
        {
            return entityCtrl.animCtrl;
        }
    }
    
    public RoleSoundController roleSoundCtrl
    {
        get
        {
            return entityCtrl.roleSoundCtrl;
        }
    }

    /// <summary>
    /// The entity is only set once a model has been loaded through roleName.
    /// </summary>
    public Transform role
    {
        get
        {
            return entityCtrl.entity.transform;
        }
    }

    public CharacterMotion motion
    {
        get
        {
            return m_motion;
        }
    }
    #endregion


    TerrainGravity m_motionGravity;
    TerrainMotion m_terrainMotion;

    public TerrainGravity terrainGravity
    {
        get
        {
            if (null == m_motionGravity)
            {
                // Searched among the children on first access; like terrainMotion, the search
                // repeats while nothing is found.
                m_motionGravity = transform.GetComponentInChildren<TerrainGravity>();
            }
            return m_motionGravity;
        }
    }

    public TerrainMotion terrainMotion
    {
        get
        {
            if (null == m_terrainMotion)
            {
                m_terrainMotion = transform.GetComponentInChildren<TerrainMotion>();
            }
            return m_terrainMotion;
        }
    }
    #endregion

    #region 初始化

    // Use this for initialization
    void Start()
    {
        // Reset runs on every game restart; OnDestroy unsubscribes it so the static event stops
        // calling a destroyed player.
        GameEvents.OnGameRestart += Reset;

        motion.enableInput = true;

        terrainGravity.GravityRestart();
    }

    void OnDestroy()
    {
        motion.enableInput = false;
        GameEvents.OnGameRestart -= Reset;
    }
    #endregion

    #region Logic

    void Update()
    {
        // Invisibility is checked first, so when it ends it clears blink and LogicBlink restores
        // the renderer in the same frame.
        LogicInvisible();
        LogicBlink();
        LogicFall();
        LogicReverseOperate();
    }

    void LogicInvisible()
    {
        // Ends invisibility once the time set by StartInvisible has passed; started at 10 s for 3
        // s, it ends on the first frame after 13 s.
        if (invisible && m_invisibleEndTime < Time.time)
        {
            invisible = false;
            m_invisibleEndTime = -1;
        }
    }

    void LogicBlink()
    {
        if (blink)
        {
            // Time times 10, rounded, changes parity every 0.1 s, so the model flips between shown
            // and hidden: at 1.23 s i is 12 and the model is hidden, at 1.31 s i is 13 and it is
            // shown.
            int i = Mathf.RoundToInt(Time.time * 10);
            bool blinkToggle = ((i & 1) != 0);
            // entityCtrl creates the entity controller on first use if no earlier access did.
            if (entityCtrl.rendererCtrl != null)
            {
                entityCtrl.rendererCtrl.blinkVisible = blinkToggle;
            }
        }
        else if (entityCtrl.rendererCtrl != null)
        {
            entityCtrl.rendererCtrl.blinkVisible = true;
        }
    }

    void LogicReverseOperate()
    {
        motion.horizontalReverse = RoleState.Robot == state;
    }

    void LogicFall()
    {
        // The fall only fails the game while the game state is Run; the fall threshold is
        // TerrainGravity.checkFallY.
        if (Game.gameState == GameState.Run && terrainGravity.isFall)
        {
            Debug.Log("坠楼身亡");
            Game.ctrl.GameFail();
        }
    }
    public bool LogicShiled()
    {
        // Returns whether a POWER_SHIELD effect exists, and when it still has time left, takes 7
        // off that time: 10 becomes 3 and 5 becomes -2.
        var effects = PlayerEffectMngr.Get(DataSource.EffectType.POWER_SHIELD);
        if (null != effects)
        {
            if (0 < effects.time)
            {
                effects.time -= 7f;
            }
            return true;
        }
        return false;
    }
    #endregion

    #region 碰撞

    public bool ignoreWall;
    public void OnHitWall(GameObject targetWall)
    {
        // With ignoreWall set the hit is only logged; otherwise the state becomes Fail and the
        // wall may react through an optional OnPlayerFailShow handler.
        if (ignoreWall)
        {
            UnityEngine.Debug.Log("忽略撞墙!");
            return;
        }
        Debug.Log("撞墙失败");
        state = RoleState.Fail;
        targetWall.SendMessage("OnPlayerFailShow", SendMessageOptions.DontRequireReceiver);
    }
    #endregion

    #region 无敌
    public bool useWallowBody
    {
        get
        {
            return wallowCollider.enabled;
        }
        set
        {
            // The getter reads only the wallow collider, and a change always leaves exactly one of
            // the two capsules enabled.
            if (useWallowBody != value)
            {
                wallowCollider.enabled = value;
                normalCollider.enabled = !value;
            }
        }
    }

    public bool invisible
    {
        get
        {
            // Invisibility is the object's layer, so layer masks and collisions see it directly;
            // entering it starts blinking and leaving it stops blinking.
            return gameObject.layer == (int)Layer.InvisiblePlayer;
        }
        set
        {
            if (invisible != value)
            {
                if (value)
                {
                    this.gameObject.layer = (int)Layer.InvisiblePlayer;
                    blink = true;
                }
                else
                {
                    this.gameObject.layer = (int)Layer.Player;
                    blink = false;
                }
            }
        }
    }
    #endregion

    #region Mount
    public void Rising()
    {
        RemoveAllEffect();
        motion.Rising();
        state = RoleState.RisingFly;
        motion.Rising();
        terrainGravity.GravityRestart();
        terrainMotion.Rising();
    }
    #endregion

    public void StartInvisible(float time)
    {
        invisible = true;
        // Calling this again while invisible restarts the end time from now instead of adding to
        // what is left.
        m_invisibleEndTime = Time.time + time;
    }

    public void RemoveAllEffect()
    {
        MountUtility.Clear(transform);
    }
    float m_invisibleEndTime = -1;

    #region 皮肤
    Dictionary<RoleState, PlayerStateBase> m_stateCtrlCache = new Dictionary<RoleState, PlayerStateBase>();


    public void Reset()
    {
        // Effects are cleared before the role is set from the user's current role id, and this
        // transform goes through MountUtility.Reset before gravity and terrain motion restart.
        RemoveAllEffect();
        roleName = User.main.currentRoleId.ToString();
        state = RoleState.Run;
        MountUtility.Reset(this.transform);
        terrainGravity.GravityRestart();
        terrainMotion.Restart();
    }

    [SerializeField, HideInInspector]
    string m_roleName = string.Empty;
    public string roleName
    {
        get
        {
            return m_roleName;
        }
        set
        {
            if (m_roleName != value)
            {
                // Only a changed name reaches entityCtrl.Set, which loads the model through a
                // coroutine, so the new model appears later.
                m_roleName = value;
                entityCtrl.Set(roleName);
            }
        }
    }
    #endregion
}
