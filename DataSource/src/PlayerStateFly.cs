/*
 * Flight state. Enabling it scales time, turns on flying and horizontal-only control, sets the
 * terrain gravity's fly height, pushes an optional camera mode, makes the player invisible without
 * blinking and speeds up the stage tween. Disabling it undoes these and hands over to a timed
 * invisibility with blinking. A safe-exit request made through SafeExit is polled in Update every
 * safeTestInterval seconds. The player returns to running only when a forward sphere cast finds no
 * wall and every downward probe ahead along the path hits ground. Gizmos redraw the last probes.
 */
using UnityEngine;

public class PlayerStateFly : PlayerStateBase
{
	public CameraMode camMode = CameraMode.CarrierFly;
	public float flyHeight = 4f;
    public float flyTimeScale = 1.0f;


	//用于空中加速
	public float AccelerationMoveScale = 3f;


    public float invisibleTime = 3.0f;

    /// <summary>
    /// Sized from safeCheckFallRaycastCount on first access; changing the count afterwards does not
    /// resize the array.
    /// </summary>
    private CheckFallResult[] m_fallResult;
    CheckFallResult[] fallResult{
        get
        {
            if (m_fallResult == null)
            {
                m_fallResult = new CheckFallResult[safeCheckFallRaycastCount];
            }
            return m_fallResult;
        }
    }
    /// <summary>
    /// One downward probe: its start and end points and whether the ray hit Default or RoadSurface
    /// geometry, kept so the gizmos can redraw it.
    /// </summary>
    public  struct CheckFallResult
    {
        public Vector3 p1;
        public Vector3 p2;
        public bool hit;
    }

    /// <summary>
    /// 角色踩空的raycast条数
    /// </summary>
    public int safeCheckFallRaycastCount = 7;
    /// <summary>
    /// 角色踩空的raycast 距离
    /// </summary>
    public float safeTestDistance = 50.0f;
    /// <summary>
    /// 角色踩空的raycast 每条的间距
    /// </summary>
    public float safeCheckFallRaycastSpace = 4.0f;

    /// <summary>
    /// 墙体检测 角色每次趴下的前方向的旋转角度
    /// </summary>
    public float safeTestRotate = 10.0f;
    /// <summary>
    /// 墙体检测 latency 角色的半径
    /// </summary>
    public float safeTestRadius = 1.0f;
    /// <summary>
    /// 墙体检测 延迟时间
    /// </summary>
    public float safeTestInterval = 0.5f;

    /// <summary>
    /// Set by SafeExit and cleared once a safe road is found. SerializeField shows this private
    /// flag in the inspector.
    /// </summary>
    [SerializeField]
    private bool m_safeExit = false;
    /// <summary>
    /// Result of the last CheckFall; true means at least one probe found no ground.
    /// </summary>
    private bool m_safeFallResult = false;

    public float safeTestOffsetY = 0.0f;
    public float stageTweenSpeed = 15.0f;
    void Update()
    {
        SafeExitLogic();
    }
    public void SafeExit()
    {
        m_safeExit = true;
    }
    private float m_nextCheckSafeExitTime=0;
    private void SafeExitLogic()
    {
        // Throttles the checks. With an interval of 0.5 and a request at time 10.2, checks run at
        // about 10.2, 10.7 and 11.2 until one passes.
        if (m_safeExit && Time.time > m_nextCheckSafeExitTime)
        {
            m_nextCheckSafeExitTime = Time.time + safeTestInterval;
            if (CheckSafeRoad())
            {
                // The flag was true to get here, so toggling it always clears it.
                m_safeExit = !m_safeExit;
                player.state = RoleState.Run;
            }
        }
    }
    private bool CheckSafeRoad()
    {
        m_safeFallResult = CheckFall();
        // CheckFall always runs first and stores its probes, so the fall gizmos stay current even
        // when a wall already blocks the exit.
        if (CheckWall() || m_safeFallResult)
        {
            return false;
        }
        return true;
    }
    

    protected override void OnEnable()
    {
        // Slows or speeds the game clock by flyTimeScale for the whole flight; StopFixedTimeScale
        // in OnDisable ends it.
        SingleBehaviour<Cat>.main.StartFixedTimeScale(flyTimeScale);

        player.motion.enabledFly = true;
        player.motion.enabledHorizontalMove = true;
        player.motion.AccelerationMoveScale = AccelerationMoveScale;
        player.motion.controlMask=ControlMask.onlyHorizontal;

        // 纵坐标调整到指定的高度
        player.terrainGravity.flyHeight = flyHeight;
        if (camMode != CameraMode.None)
        {
            CameraCtrl.main.PushMode(camMode);
        }

        // The player stays invisible, without blinking, for the whole flight. On exit
        // StartInvisible(invisibleTime) takes over with blinking on.
        player.invisible = true;
        player.blink = false;
        SingleBehaviour<Cat>.main.stageCtrl.SetTweenSpeed(stageTweenSpeed);
    }

    /// <summary>
    /// Restores the values changed on enable. Control goes back to normal rather than to whatever
    /// mask was set before.
    /// </summary>
    protected override void OnDisable()
    {
        SingleBehaviour<Cat>.main.stageCtrl.ResetTweenSpeed();
        SingleBehaviour<Cat>.main.StopFixedTimeScale();
        if (camMode != CameraMode.None)
        {
            CameraCtrl.main.PopMode();
        }
        player.motion.controlMask = ControlMask.normal;
        player.motion.enabledFly = false;
        player.motion.enabledHorizontalMove = false;
        player.StartInvisible(invisibleTime);
        player.blink = true;
    }

    private bool DrawGizmosFall( Vector3 p1,Vector3 p2)
    {
        Gizmos.color = FallRaycast(p1, p2) ? Color.red : Color.green;
        Gizmos.DrawLine(p1, p2);


        return true;
    }
    private bool FallRaycast(Vector3 p1, Vector3 p2)
    {
        // Only the Default and RoadSurface layers count as ground.
        int layerMask = 1 << (int)Layer.Default | 1 << (int)Layer.RoadSurface;
        
        // The length is fixed. In CheckFall the start point is 10 units above the path and the end
        // point 2 below, so this 12-unit ray covers exactly that segment.
        float distance = 12;
        Ray ray = new Ray(p1, (p2 - p1).normalized);
        return Physics.Raycast(ray, distance, layerMask);
    }

    /// <summary>
    /// The start is the cat's position raised by safeTestOffsetY along its up axis. The direction
    /// is the cat's forward tilted safeTestRotate degrees about its right axis, and the end lies
    /// safeTestDistance along it. With the defaults: no offset, 10 degrees and 50 units.
    /// </summary>
    private void GetSafeTest(out Vector3 p1, out Vector3 p2)
    {
        Vector3 catUp = SingleBehaviour<Cat>.main.upward;
        Vector3 catPos = SingleBehaviour<Cat>.main.position;
        Vector3 right = SingleBehaviour<Cat>.main.transform.right;
        Vector3 playerForward = Quaternion.AngleAxis(safeTestRotate, right) * SingleBehaviour<Cat>.main.forward;
        p1 = catPos + catUp * safeTestOffsetY;
        p2 = p1 + playerForward * safeTestDistance;
    }
    void OnDrawGizmos()
    {
        if (m_safeExit)
        {
            DrawGizmosCheckWall();
            DrawGizmosCheckFall();
        }
    }
    private bool CheckWall()
    {
        Vector3 p1, p2;

        GetSafeTest(out p1, out p2);

        Vector3 dir = p2 - p1;

        // Only the wall layer counts.
        int weightlayerMask = 1 << (int)Layer.Wall;

        // Sweeps a sphere of safeTestRadius along the full start-to-end length, testing the Wall
        // layer only.
        return Physics.SphereCast(new Ray(p1, dir.normalized), safeTestRadius, dir.magnitude, weightlayerMask);
    }
    private bool CheckFall()
    {
        // 踩空检测
        Cat cat = SingleBehaviour<Cat>.main;
        // Becomes true when any probe misses the ground; a missing cat leaves it false.
        bool hit=false;
        if (null != cat)
        {
            for (int i = 0; i < fallResult.Length; i++)
            {
                // With 7 probes spaced 4 apart, the probes sit at path offsets 0, 4, 8 and so on
                // up to 24.
                float start = i * safeCheckFallRaycastSpace;

                // 泪滴世界坐标系
                Vector3 position;
                Vector3 forward;
                Vector3 upward;
                // Gets the path position and its forward and up axes at offset start on the cat's
                // current stage.
                cat.GetPositionByOffset(start, SingleBehaviour<Cat>.main.stage, out position, out forward, out upward);

                Gizmos.color = Color.green;

                // 开始点
                Vector3 p1 = position + upward.normalized * 10f;
                // 结束点
                Vector3 p2 = position - upward.normalized * 2f;

                fallResult[i].p1 = p1;
                fallResult[i].p2 = p2;
                // Casts from 10 units above the path point to 2 units below it.
                fallResult[i].hit = FallRaycast(p1, p2);
                if (!fallResult[i].hit)
                {
                    hit = true;
                }
            }
        }
        return hit;
    }
    /// <summary>
    /// Redraws the stored probes from the last check: green where ground was hit, red where it was
    /// missed.
    /// </summary>
    private void DrawGizmosCheckFall()
    {
        if (m_safeExit)
        {
            for (int i = 0; i < fallResult.Length; i++)
            {
                Gizmos.color = fallResult[i].hit ? Color.green : Color.red;
                Gizmos.DrawLine(fallResult[i].p1, fallResult[i].p2);
            }
        }
    }
    /// <summary>
    /// A yellow line with a wire sphere at each end shows the swept wall probe.
    /// </summary>
    private void DrawGizmosCheckWall()
    {
        Gizmos.color = Color.yellow;
        Vector3 p1, p2;

        GetSafeTest(out p1, out p2);
        Gizmos.DrawLine(p1, p2);
        Gizmos.DrawWireSphere(p1, safeTestRadius);
        Gizmos.DrawWireSphere(p2, safeTestRadius);
    }
}
