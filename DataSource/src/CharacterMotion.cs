using System;
using UnityEngine;

#region helper

public class CharacterMotionOrigionState
{
    float jumpSpeed;
    float runSpeed;
    public CharacterMotionOrigionState(CharacterMotion motion)
    {
        jumpSpeed = motion.jumpSpeed;
        runSpeed = motion.speedRun;
    }

    public void Restore(CharacterMotion motion)
    {
        motion.jumpSpeed = jumpSpeed;
        motion.speedRun = runSpeed;
    }
}

[Serializable]
public class ControlMask
{
    public static ControlMask all
    {
        get
        {
            return new ControlMask { Jump = true, Left = true, Right = true, Wallow = true, Horizontal = true };
        }
    }
    public static ControlMask none
    {
        get
        {
            var obj = new ControlMask();
            obj.Jump = false;
            obj.Left = false;
            obj.Right = false;
            obj.Wallow = false;
            obj.Horizontal = false;
            return obj;
        }
    }
    public static ControlMask onlyHorizontal
    {
        get
        {
            var obj = new ControlMask();
            obj.Jump = false;
            obj.Left = false;
            obj.Right = false;
            obj.Wallow = false;
            obj.Horizontal = true;
            return obj;
        }
    }

    public static ControlMask leftAndRightOnly
    {
        get
        {
            var obj = new ControlMask();
            obj.Jump = false;
            obj.Left = true;
            obj.Right = true;
            obj.Wallow = false;
            obj.Horizontal = false;
            return obj;
        }
    }

    public static ControlMask normal
    {
        get
        {
            var obj = new ControlMask();
            obj.Jump = true;
            obj.Left = true;
            obj.Right = true;
            obj.Wallow = true;
            obj.Horizontal = false;
            return obj;
        }
    }
    public ControlMask() { }

    public override string ToString()
    {
        return "Jump=" + this.Jump + ", Left=" + this.Left + ", Right=" + this.Right + ", Wallow=" + this.Wallow + ", Horizontal=" + this.Horizontal;
    }

    public bool Jump = true;
    public bool Left = true;
    public bool Right = true;
    public bool Wallow = true;
    public bool Horizontal = true;
}

#endregion



public class CharacterMotion : MonoBehaviourEx
{
    public static event System.Action onUserOperate;


    #region settings


    public float speedJump
    {
        get
        {
            return player.terrainGravity.jumpSpeed;
        }
        set
        {
            player.terrainGravity.jumpSpeed = value;
        }
    }

  
    const float     firstRunFloatingHeight = 1;
    const float     gameFailHeight = -10;
    [HideInInspector]
    public bool debugRunEnable = true;
    [HideInInspector]
    public bool debugJumpSpeedEnable = true;
    [HideInInspector]
    public bool debugGEnable = true;
    [HideInInspector]
    public bool debugTSEnable = true;
    [HideInInspector]
    public float minJumpHeight = 1;
    [HideInInspector]
    public float playerFlyHeight = 5;
    [HideInInspector]
    public float jumpSpeed = 18;
    public float moveCooldown = 0.5f;
    public float AccelerationMoveScale = 2;
    public bool horizontalReverse = false;

    public void SetRoleHeight(float height)
    {
        player.terrainGravity.SetRoleHeight(height);
    }

    void OnEnable()
    {
        if (null != Cat.main)
        {
            Cat.main.enabled = true;
        }
        else
        {
            Debug.LogWarning("CharactMotion------->时序问题。");
        }
    }

    void OnDisable()
    {
        if (null != Cat.main)
        {
            Cat.main.enabled = false;
        }
        else
        {
            Debug.LogWarning("CharactMotion------->时序问题。");
        }
    }

    void Start()
    {
        GameEvents.OnGameRestart += Restart;
        CharacterColliderHit colliderHit = GetComponent<CharacterColliderHit>();
        if (null != colliderHit)
        {
            colliderHit.OnLand += OnLand;
        }
        m_origionState = new CharacterMotionOrigionState(this);
    }

    void FixedUpdate()
    {
        if (null == cat)
        {
            return;
        }
        if (m_isFirstRun)
        {
            m_isFirstRun = !m_isFirstRun;
            OnFirstRun();
        }
        ProcHorizontalMove();
    }

    void ProcRotate()
    {
        transform.rotation = Quaternion.LookRotation(Cat.main.forward, cat.upward);
    }

    void OnDestroy()
    {
        GameEvents.OnGameRestart -= Restart;
        enableInput = false;
        CharacterColliderHit colliderHit = GetComponent<CharacterColliderHit>();
        if (null != colliderHit)
        {
            colliderHit.OnLand -= OnLand;
        }
    }
#endregion



    #region controllable
    float m_speedRun = 10;
    public float speedRun
    {
        get
        {
            return m_speedRun;
        }
        set
        {
            m_speedRun = value;
            if (null != cat)
            {
                cat.speed = m_speedRun;
            }
        }
    }

    [SerializeField]
    ControlMask m_controlMask = ControlMask.all;

    bool m_enabledFly;

    public bool enabledFly
    {
        get
        {
            return m_enabledFly;
        }
        set
        {
            if (m_enabledFly != value)
            {
                m_enabledFly = value;
            }
        }
    }

    public bool enabledHorizontalMove
    {
        get
        {
            return m_enabledHorizontalMove;
        }
        set
        {
            if (value != m_enabledHorizontalMove)
            {
                m_enabledHorizontalMove = value;
                if (!m_enabledHorizontalMove)
                {
                    if (-0.5f > cat.stage)
                    {
                        cat.stage = -1f;
                    }
                    else if (0.5f < cat.stage)
                    {
                        cat.stage = 1f;
                    }
                    else
                    {
                        cat.stage = 0f;
                    }
                }
            }
        }
    }
    public ControlMask controlMask
    {
        get
        {
            if (player.state == RoleState.Fail || Game.gameState != GameState.Run)
            {
                return ControlMask.none;
            }
            return m_controlMask;
        }
        set
        {
            m_controlMask = value;
        }
    }
    #endregion



    #region collider



    public CharacterControllerSetting GetColliderInfo()
    {
        CharacterControllerSetting info = new CharacterControllerSetting();
        info.Backup(player);
        return info;
    }

    public void SetColliderInfo(CharacterControllerSetting info)
    {
        info.Restore(player);
    }


    #endregion


    #region position


    #region properties

    CharacterController m_charCtrl;

    CharacterController charCtrl
    {
        get
        {
            if (null == m_charCtrl)
            {
                m_charCtrl = GetComponent<CharacterController>();
            }
            return m_charCtrl;
        }
    }
    public float realUpwardSpeed
    {
        get
        {
            return jumpSpeed + PlayerMotionOption.plusUpwardSpeed;
        }
    }
    #endregion
    #endregion



    #region operation
    public static void NotifyUserOperate()
    {
        if (onUserOperate != null)
        {
            onUserOperate();
        }
    }

    bool isStand
    {
        get
        {
            Ray ray = new Ray(transform.position, -cat.upward);
            return Physics.Raycast(ray, 1f, standLayers);
        }
    }

    float m_speedY;
    bool m_jumping;
    float m_startFloatTime;

    public void OnLand()
    {
        m_speedY = 0;
        m_jumping = false;
        m_startFloatTime = Time.time;

        switch (player.state)
        {
            case RoleState.Run: break;
            case RoleState.Stand:
                {
                    player.animCtrl.state = AnimStateID.Run;
                }
                break;
        }

        origionState.Restore(this);
    }
    #endregion


    CharacterMotionOrigionState m_origionState;

    CharacterMotionOrigionState origionState
    {
        get
        {
            if (m_origionState == null)
            {
                m_origionState = new CharacterMotionOrigionState(this);
            }
            return m_origionState;
        }
    }

    [SerializeField]
    Player m_player;

    Player player
    {
        get
        {
            return Player.main;
        }
    }


    


    #region test

    static int standLayers
    {
        get
        {
            return 1 << (int)Layer.Wall | 1 << (int)Layer.Obstacle;
        }
    }

#endregion


    void OnFirstRun()
    {
        transform.position = cat.position + cat.upward * firstRunFloatingHeight;
    }

    float updownSpeed
    {
        get
        {
            float speed = 0;
            if (m_jumping)
            {
                speed += realUpwardSpeed;
            }
            if (useG)
            {
                float fallTime = Time.time - m_startFloatTime;
                speed = -Physics.gravity.magnitude * fallTime * fallTime;
            }
            return speed;
        }
    }

    public bool useG
    {
        get
        {
            float floatTime = Time.time - m_startFloatTime;
            return floatTime > 2 * Time.fixedDeltaTime;
        }
    }

    float frameMotionTimeScale
    {
        get
        {
            return Time.deltaTime * Cat.main.motionTimeScale;
        }
    }



    void OnCollisionStay()
    {
        OnLand();
    }


    void ProcMove()
    {
        var upward = cat.upward;
         
        m_floatingTestRay = new Ray(transform.position + upward * 1.5f, -upward);
        m_isFloating = !Physics.Raycast(m_floatingTestRay, m_floatingTestDistance, 1 << LayerMask.NameToLayer("RoadSurface"));
        
        if (enabledFly)
        {
            ProceMoveFly();
        }
    }

    Vector3 ProceMoveFly()
    {
        var targetPosition = cat.position + cat.upward * playerFlyHeight;
        return targetPosition - transform.position;
    }

     

    void ProcHorizontalMove()
    {
        if (!controlMask.Horizontal)
        {
            return;
        }
        if (enabledHorizontalMove)
        {
            cat.stage += horizontalMoveScale * frameMotionTimeScale;
            CameraCtrl.main.slipOffset += (cat.stage - CameraCtrl.main.slipOffset) * CameraCtrl.main.slipOffsetTweenSpeed * Time.deltaTime;
            NotifyUserOperate();
        }
    }

    void OnGameFail()
    {
        player.state = RoleState.Fail;
    }
    bool CheckGameFail()
    {
        if (gameFailHeight > height)
        {
            return true;
        }
        return false;
    }

    #region debug 
    #region auto
#if UNITY_EDITOR
    void OnDrawGizmos()
    {
        if (!LevelMngr.loaded)
        {
            return;
        }
        if (Application.isPlaying)
        {
            Ray ray = GetHorizontalMoveTestRay(-1);
            Gizmos.matrix = Matrix4x4.identity;
            Gizmos.color = Color.green;
            Gizmos.DrawLine(ray.origin, ray.origin + ray.direction * 10);
            Gizmos.DrawLine(ray.origin, ray.origin + -ray.direction * 10);
        }
    }
#endif
#endregion
#endregion


    #region input component

 bool m_enableInput = false;

    public bool enableInput
    {
        get
        {
            return m_enableInput;
        }
        set
        {
            if (value != m_enableInput)
            {
                m_enableInput = value;
                if (value)
                {
                    InputControl.onUp += InputJump;
                    InputControl.onDown += InputWallow;
                    InputControl.onLeft += InputMoveLeft;
                    InputControl.onRight += InputMoveRight;
                }
                else
                {
                    InputControl.onUp -= InputJump;
                    InputControl.onDown -= InputWallow;
                    InputControl.onLeft -= InputMoveLeft;
                    InputControl.onRight -= InputMoveRight;
                }
            }
        }
    }

    public void InputJump()
    {
        if (!controlMask.Jump)
        {
            return;
        }
        if (!canJump)
        {
            return;
        }
        Jump();
    }
    public void InputMoveLeft()
    {
        if (!controlMask.Left)
        {
            return;
        }
        MoveLeft();
    }
    public void InputMoveRight()
    {
        if (!controlMask.Right)
        {
            return;
        }
        MoveRight();
    }
    public void InputWallow()
    {
        if (!controlMask.Wallow)
        {
            return;
        }
        Wallow();
    }
    #endregion



    [HideInInspector]
    public bool m_isFloating = false;
    public bool m_enabledHorizontalMove = false;
    [HideInInspector]
    public Vector3 forwardStep;
    [HideInInspector]
    public float fallSpeed;
    [HideInInspector]
    public float m_floatingTestDistance = 1.6f;
    bool m_isFirstRun = true;
    Cat m_cat;


    Ray m_floatingTestRay;


    #region properties

    public float horizontalMoveScale
    {
        get
        {
            float acc = GetAccelerationValue();
            var result =acc * AccelerationMoveScale;
            if (horizontalReverse)
            {
                result = -result;
            }
            return result;
        }
    }
    #endregion

    #region accelate
    public static float GetAccelerationValue()
    {
        float acc;
        switch (Application.platform)
        {
            case RuntimePlatform.WindowsEditor:
            case RuntimePlatform.WindowsPlayer:
                {
                    var mousePosition = Input.mousePosition;
                    acc = mousePosition.x / Screen.width;
                    acc = acc * 2 - 1;
                }
                break;

            default:
                {
                    acc = Input.acceleration.x;

                }
                break;
        }
        return acc;
    }
    #endregion


#region input event

    float m_moveCooldownTime = 1;

    void SetMoveCooldown()
    {
        m_moveCooldownTime = Time.time + moveCooldown;
    }

    bool isMoveCooldown
    {
        get
        {
            return Time.time >= m_moveCooldownTime;
        }
    }
    void OnMoveLeft()
    {
        SetRunState();
        player.animCtrl.PlayAction(AnimActionID.MoveLeft);
    }
    void OnMoveRight()
    {
        SetRunState();
        player.animCtrl.PlayAction(AnimActionID.MoveRight);
    }

    void OnMoveLeftHit()
    {
        player.animCtrl.PlayAction(AnimActionID.MoveLeftHit);
    }

    void OnMoveRightHit()
    {
        player.animCtrl.PlayAction(AnimActionID.MoveRightHit);
    }
#endregion
    PlayerStateWallow m_wallow;

    #region 核心属性

#region 帮助函数
    [HideInInspector]
    public Vector3 motionDir;

    #region axis stage cross test

    public Ray GetHorizontalMoveTestRay(int dir)
    {
        Vector3 local = player.transform.localToWorldMatrix.MultiplyVector(new Vector3(dir, 0, 0));
        return new Ray(player.transform.position + cat.upward * player.bodyCollider.radius, local.normalized);
    }
    bool HorizontalMoveTest(int dir)
    {
        int layerHorizontalMask = 1 << (int)Layer.Obstacle | 1 << (int)Layer.Wall;
        return Physics.Raycast(GetHorizontalMoveTestRay(dir), cat.spline.stageWidth, layerHorizontalMask);
    }
#endregion

    Vector3 riderPosition
    {
        get
        {
            return cat.position;
        }
    }
    #endregion


    #region input callback
    public void MoveLeft()
    {
        if (!isCanMove)
        {
            return;
        }
        if (isMoveCooldown)
        {
            bool result = HorizontalMoveTest(-1);
            if (result)
            {
                OnMoveLeftHit();
            }
            else
            {
                OnMoveLeft();
                cat.stage--;
                SetMoveCooldown();
            }
        }
        NotifyUserOperate();
    }

    public void Jump()
    {
        player.terrainGravity.Jump();
    }

    bool canJump
    {
        get
        {
            return player.terrainGravity.canJump;
        }
    }
    void SetRunState()
    {
        switch (Player.main.state)
        {
            case RoleState.Wallow:
            case RoleState.Stand:
                {
                    player.state = RoleState.Run;
                }
                break;
        }
    }
    bool isCanMove
    {
        get
        {
            switch (player.state)
            {
                case RoleState.StartFly:
                case RoleState.RisingFly:
                case RoleState.Fly:
                    {
                        return false;
                    }
            }
            return true;
        }
    }
    public void MoveRight()
    {
        if (!isCanMove)
        {
            return;
        }
        if (isMoveCooldown)
        {
            bool result = HorizontalMoveTest(1);
            if (result)
            {
                OnMoveRightHit();
            }
            else
            {
                OnMoveRight();
                cat.stage++;
                SetMoveCooldown();
            }
        }
        NotifyUserOperate();
    }

    PlayerStateWallow wallow
    {
        get
        {
            if (null == m_wallow)
            {
                m_wallow = player.GetComponentInChildren<PlayerStateWallow>();
            }
            return m_wallow;
        }
    }

    public void Wallow()
    {
        switch (Player.main.state)
        {
            case RoleState.Fly:
            case RoleState.Slip:
            case RoleState.Fail:
            case RoleState.StartFly:
            case RoleState.Robot:
            case RoleState.Stand:
            case RoleState.RisingFly:
                {
                    return;
                }

            case RoleState.Wallow:
                {
                    wallow.ReEnter();
                }
                break;
            default:
                {
                    player.state = RoleState.Wallow;
                    NotifyUserOperate();
                }
                break;
        }
    }
#endregion
#endregion


    #region restart

    public void Restart()
    {
        controlMask = ControlMask.all;
        enabled = true;
        if (null != cat)
        {
            cat.speed = speedRun;
        }
        transform.position = Vector3.zero + new Vector3(0, 2, 0);
        OnLand();
        //recover player layer
        gameObject.layer = (int)Layer.Player;
    }

    public void Rising()
    {
        var pos = transform.position;
        pos += SingleBehaviour<Cat>.main.upward * 5;
        transform.position = pos;
        enabled = true;
        OnLand();
    }
    #endregion


    #region properties
    public Vector3 footPosition
    {

        get
        {
            return transform.position;
        }
    }
    static int roadLayerMask
    {
        get
        {
            return (1 << LayerMask.NameToLayer("Default")) | (1 << LayerMask.NameToLayer("RoadSurface"));
        }
    }
    public bool isFloating
    {
        get
        {
            if (Physics.Raycast(floatingCheckRay, minJumpHeight, roadLayerMask))
            {
                return false;
            }
            return true;
        }
    }
    
    public float height
    {
        get
        {
            return transform.position.y - cat.position.y;
        }
        set
        {
            var pos = transform.position;
            pos.y = value + cat.position.y;
            transform.position = pos;
        }
    }

    Ray floatingCheckRay
    {
        get
        {
            var upward = cat.upward;
            return new Ray(transform.position + upward * 1f, -upward);
        }
    }

    CurvySpline currentSpline
    {
        get
        {
            return cat.spline;
        }
    }

    Cat cat
    {
        get
        {
            if (null == m_cat)
            {
                m_cat = SingleBehaviour<Cat>.main;
            }
            return m_cat;
        }
    }
    #endregion



    #region unit

    public void ForceLand()
    {
        if (!player.terrainGravity.isFall)
        {
            SetRoleHeight(height);
            player.terrainMotion.ResetToWalkerPosition();
        }
    }
#endregion


#region damageble

    private void Move(Vector3 step)
    {
        RaycastHit hit;
        if (Physics.Raycast(new Ray(transform.position, step.normalized), out hit, step.magnitude))
        {
            step -= ((transform.position + step) - hit.point);
        }
        transform.position += step;
    }
#endregion
}
