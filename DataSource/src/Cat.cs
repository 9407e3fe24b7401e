/*
 * Drives a runner along CurvySpline paths. Each Update advances a spline parameter by speed × time
 * scale × frame time, places the transform there facing the tangent, and tweens the child CatStage
 * sideways by lane. Streets are set from outside through SetStreet. At the end of a street's main
 * spline the lane picks a branch spline; when no branch is taken, a one-shot enter-next flag is
 * raised instead. Stretches covered by a CustomPath move the runner along that path's own spline
 * while mapping its progress back onto the base spline. Callers poll CheckLoadNext and
 * CheckEnterNext, each of which reports a raised flag once and clears it.
 */
using UnityEngine;

public class Cat : SingleBehaviour<Cat>
{
    //Stage值
    public static float mainStageValue
    {
        // Returns 0 while Cat.main is null, so the stage can be read before a runner exists.
        get { return (Cat.main == null) ? 0F : Cat.main.stageCtrl.stage; }
    }

    public static Street mainStreet
    {
        get { return (Cat.main == null) ? null : Cat.main.street; }
    }

    //移动速度
    public float speed = 10F;

    //速度系数
    public float flyTimeScale = 3F;
    public float slipTimeScale = 2F;

    /// <summary>
    /// Used instead of the global motion time scale while useFixedTimeScale is set; see
    /// StartFixedTimeScale.
    /// </summary>
    public float fixedTimeScale = 1F;

    public bool useFixedTimeScale = false;

    private CustomPath m_customPath = null;
    private float m_subPathScale;  //自定义轨道移动进度0-1
    /// <summary>
    /// Parameter on the current CustomPath's spline, kept in 0..1. Reaching 1 makes MoveLogic end
    /// that path, and OnCustomPathEnd resets it to 0.
    /// </summary>
    private float m_subTF;


    /// <summary>
    /// Point on the current spline at m_tf, drawn as a gizmo and exposed through basePathPosition.
    /// On a custom path it differs from the runner's actual position.
    /// </summary>
    private Vector3 m_basePathPosition;


    //CatStage控制器
    CatStage m_stageCtrl = null;

    public CatStage stageCtrl
    {
        get
        {
            if (null == m_stageCtrl)
            {
                // Cached after the first lookup among this object's children.
                m_stageCtrl = transform.GetComponentInChildren<CatStage>();
            }
            return m_stageCtrl;
        }
    }

    //进度
    private float m_tf = 0F;

    private Street m_street = null;
    public Street street
    {
        get { return m_street; }
    }

    private CurvySpline m_spline = null;
    public CurvySpline spline
    {
        get { return m_spline; }
        set
        {
            m_spline = value;

            // Every new spline restarts progress at its start and hands its lane width to the
            // stage controller, which scales the sideways tween.
            m_tf = 0F;
            stageCtrl.stageWidth = m_spline.stageWidth;
        }
    }
    public CurvySpline nextSpline
    {
        get {
            // Asks the street queue for the street after the current one and returns its main
            // spline, or null when there is none.
            Street street = SingleBehaviour<StreetMngr>.main.queue.GetNext(this.street);
            if (null != street)
            {
                return street.main;
            }
            return null;
        }
    }

    public Vector3 position
    {
        get { return stageCtrl.transform.position; }
    }
    public Vector3 forward
    {
        get { return transform.forward; }
    }

    public float stage
    {
        get { return stageCtrl.stage; }
        set
        {
            // Clamped to the lane range -1..1, so 1.5 becomes 1 and -3 becomes -1.
            stageCtrl.stage = Mathf.Max(-1F, Mathf.Min(value, 1F));
        }
    }

    public Quaternion rotation
    {
        get
        {
            if (null == spline)
            {
                // Read before any spline is set, so identity is returned instead of a tangent
                // lookup.
                Debug.LogWarning("Cat------------->时序问题!!!!!!!!");
                return Quaternion.identity;
            }
            return Quaternion.LookRotation(spline.GetTangent(m_tf), upward);
        }
    }
    Vector3 GetForward()
    {
        if (null == spline)
        {
            Debug.LogWarning("CatMotion------------->时序问题!!!!!!!!");
            return Vector3.forward;
        }
        return spline.GetTangent(m_tf);
    }
    public Vector3 upward
    {
        // Falls back to world up when no spline is set; otherwise it is the spline's up at m_tf,
        // normalized.
        get { return spline != null ? spline.GetOrientationUpFast(m_tf).normalized : Vector3.up; }
    }


    public float motionTimeScale
    {
        get
        {
            // A scale set by StartFixedTimeScale overrides the global motion time scale until
            // StopFixedTimeScale is called.
            return useFixedTimeScale ? fixedTimeScale : CalcTimeScale.currentMotionTimeScale;
        }
    }

    public void StartFixedTimeScale(float value)
    {
        fixedTimeScale = value;
        useFixedTimeScale = true;
    }

    public void StopFixedTimeScale()
    {
        useFixedTimeScale = false;
    }

    public void SetStreet(Street lastStreet)
    {
        if (null == lastStreet)
        {
            Debug.LogError("发现传入空引用");
        }

        //赋值
        m_street = lastStreet;
        // Assigning through the spline property resets m_tf to 0 on the street's first spline.
        spline = m_street.firstSpline;

        //加载
        if(false==m_street.hasBranch)
        {
            // A street without branches requests the next street at once. On a branching street
            // the request waits until BranchLogic picks a branch.
            m_loadNextStreet = true;
        }
    }

    private bool m_loadNextStreet = false;
    /// <summary>
    /// Consumes the flag: it returns true once per raise, then false until SetStreet or a branch
    /// switch raises it again.
    /// </summary>
    public bool CheckLoadNext()
    {
        if (m_loadNextStreet)
        {
            m_loadNextStreet = false;
            return true;
        }
        return false;
    }
    private bool m_enterNextStreet = false;
    /// <summary>
    /// Same one-shot pattern, for the flag Update raises when the spline ends with no branch to
    /// take.
    /// </summary>
    public bool CheckEnterNext()
    {
        if (m_enterNextStreet)
        {
            m_enterNextStreet = false;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Runs only in the Run game state and while m_tf is below 1. The end check follows MoveLogic,
    /// so a move that reaches the end is handled in the same frame.
    /// </summary>
    void Update()
    {
        //检查断裂
        if (false == CheckCanRun())
        {
            return;
        }
        //移动
        MoveLogic();
        // At the end of the spline a branch switch resets m_tf, so the next frame runs again.
        // Otherwise the enter-next flag is raised, m_tf stays at 1, and Update returns early until
        // a new spline is set.
        if (false == isRoadValid && false == BranchLogic())
        {
            m_enterNextStreet = true;
        }

        StageUpdate();
    }

    void Start()
    {
        // Subscribed for the object's lifetime and removed in OnDestroy, so the static event keeps
        // no handler for a destroyed Cat.
        GameEvents.OnGameRestart += Restart;
    }

    void OnDestroy()
    {
        GameEvents.OnGameRestart -= Restart;
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(m_basePathPosition, 0.3F);
        // Matrix reset so the up line is drawn in world space; OnDrawGizmosStage then switches to
        // the stage controller's space.
        Gizmos.matrix = Matrix4x4.identity;
        Gizmos.color = Color.cyan;
        Gizmos.DrawLine(transform.position, transform.position + upward * 10F);

        OnDrawGizmosStage();
    }


    public CustomPath customPath
    {
        get { return m_customPath; }
    }

    /// <summary>
    /// Called by MoveLogic after m_customPath already points at the new path. It puts the player in
    /// free movement on the centre lane, raises the path object's event, and pushes the path's
    /// camera mode and fly state, which OnCustomPathEnd undoes.
    /// </summary>
    void OnCustomPathBegin()
    {
        m_subPathScale = 0F;

        Player.main.state = RoleState.FreeMove;
        stageCtrl.stage = 0F;
        EventBase.RaiseEvent(customPath.gameObject);

        if (m_customPath.cameraMode != CameraMode.None)
        {
            CameraCtrl.main.PushMode(m_customPath.cameraMode);
        }
        if (m_customPath.useFlyState)
        {
            Player.main.motion.enabledFly = true;
            Player.main.motion.playerFlyHeight = m_customPath.flyStateHeight;
        }
        CameraMotionController.ctrlMode = CameraMotionController.Mode.FollowCat;
    }

    void OnCustomPathEnd(CustomPath origionPath)
    {
        // m_customPath still refers to the ending path here, because MoveLogic clears it only
        // after this call, so the same settings decide what to undo.
        if (m_customPath.cameraMode != CameraMode.None)
        {
            CameraCtrl.main.PopMode();
        }
        if (m_customPath.useFlyState)
        {
            Player.main.motion.enabledFly = false;
        }
        // After the camera is restored, the lane is set from the path's endStage, cast to a whole
        // number, before running resumes.
        CameraMotionController.ctrlMode = CameraMotionController.Mode.FollowPlayer;

        //阶段值赋值
        stageCtrl.stage = (int)origionPath.endStage;
        Player.main.state = RoleState.Run;

        // Resetting the sub-path parameter lets MoveLogic look up custom paths again.
        m_subTF = 0F;
    }

    Vector3 SubPathLogic()
    {
        //阶段值为中
        stage = 0F;
        Vector3 vb;
        int isOk = 1;

        // Distance per frame is global or fixed scale × the path's scale × speed × optional curve
        // factor × frame time; for example, 1 × 2 × 10 × 0.5 × 0.02 = 0.2 units.
        float timeScale = motionTimeScale * m_customPath.timeScale;
        float tmpRealSpeed = realForwardSpeed;
        if (null != m_customPath.speedCurve)
        {
            tmpRealSpeed *= m_customPath.speedCurve.Evaluate(m_subPathScale);
        }
        float dis = timeScale * tmpRealSpeed * Time.deltaTime;
        //移动
        vb = m_customPath.customSpline.MoveBy(ref m_subTF, ref isOk, dis, CurvyClamping.Clamp);
        // Kept in 0..1 so the distance fraction below stays between the path's start and end.
        m_subTF = Mathf.Clamp01(m_subTF);
        Debug.Log(m_subTF);
        // Progress as a fraction of the custom spline's length. It is also the input to speedCurve
        // on the next frame.
        m_subPathScale = m_customPath.customSpline.TFToDistance(m_subTF) / m_customPath.customSpline.Length;

        float startDistance = m_customPath.baseSpline.TFToDistance(m_customPath.start);
        float svalue = m_customPath.baseSpline.TFToDistance(m_customPath.end) - startDistance;
        // The same fraction is placed between the path's start and end on the base spline. Start
        // 100, end 140 and fraction 0.25 give distance 110, converted back to m_tf, so base
        // progress follows the detour.
        float mainD = startDistance + svalue * m_subPathScale;
        m_tf = m_customPath.baseSpline.DistanceToTF(mainD);
        return vb;
    }

    bool CheckHasBranch()
    {
        // Branching happens only from the street's main spline, so reaching the end of a branch
        // spline is never treated as another fork.
        return spline == m_street.main && m_street.hasBranch;
    }

    bool BranchLogic()
    {
        if (false == CheckHasBranch())
        {
            return false;
        }

        // A positive lane takes the street's right branch and a negative lane its left branch when
        // present, else the centre branch. Each choice raises the load-next flag and, through the
        // spline setter, resets m_tf to 0.
        if (stageCtrl.stage > 0F && m_street.hasRightBranch)
        {
            GotoBranchLeft();
        }
        else if (stageCtrl.stage < 0F && m_street.hasLeftBranch)
        {
            GotoBranchRight();
        }else if(m_street.hasCenterBranch)
        {
            GotoBranchCenter();
        }
        // With no branch on the runner's side and none in the centre, the one the street has is
        // taken, so the runner always goes on.
        else if (m_street.hasRightBranch)
        {
            GotoBranchLeft();
        }
        else
        {
            GotoBranchRight();
        }
        return true;
    }

    //进入右边分支
    private void GotoBranchRight()
    {
        m_loadNextStreet = true;
        spline = m_street.branchLeft;
    }

    //进入左边分支
    private void GotoBranchLeft()
    {
        m_loadNextStreet = true;
        spline = m_street.branchRight;
    }

    //进入中间分支
    private void GotoBranchCenter()
    {
        m_loadNextStreet = true;
        spline = m_street.branchCenter;
    }

    void MoveLogic()
    {
        //可用性检查
        if (!isRoadValid)
        {
            return;
        }
        
        CustomPath newCustomPath = null;
        // Once the sub path's parameter reaches 1 the lookup is skipped, so the active path ends
        // even while m_tf still lies in its range.
        if (1.0F > m_subTF)
        {
            newCustomPath = street.FindSubPath(m_tf);
        }

        // Entering any non-null path runs the begin step; leaving to no path runs the end step.
        if (m_customPath != newCustomPath)
        {
            CustomPath origionPath = m_customPath;
            if (null != newCustomPath)
            {
                m_customPath = newCustomPath;
                OnCustomPathBegin();
            }
            else
            {
                OnCustomPathEnd(origionPath);
                m_customPath = newCustomPath;
            }
        }

        // move
        if (null != m_customPath)
        {
            MoveTransform(SubPathLogic());

            // On a custom path the transform follows the custom spline, while the base point is
            // still read from m_tf.
            m_basePathPosition = spline.Interpolate(m_tf);
        }
        else
        {
            m_basePathPosition = BasePathLogic();
            MoveTransform(m_basePathPosition);
        }

    }

    Vector3 BasePathLogic()
    {
        Vector3 vb;
        int isOk = 1;
        float dis = motionTimeScale * realForwardSpeed * Time.deltaTime;
        // MoveBy advances m_tf in place by dis, using CurvyClamping.Clamp at the spline's end;
        // isRoadEnd then sees m_tf at 1.
        vb = spline.MoveBy(ref m_tf, ref isOk, dis, CurvyClamping.Clamp);
        return vb;
    }

    public Vector3 basePathPosition
    {
        get { return m_basePathPosition; }
    }

    void MoveTransform(Vector3 prePos)
    {
        //位置更新
        transform.position = prePos;
        // Rotation uses the current spline's tangent at m_tf, so on a custom path the runner faces
        // along the base spline.
        transform.rotation = Quaternion.LookRotation(GetForward(), upward);

        // The distance actually moved this frame is added to the odometer. Restart resets
        // m_lastPosition so its jump to the origin is not counted.
        Odometer.Add((transform.position - m_lastPosition).magnitude);

        m_lastPosition = transform.position;
    }

    //检查是否可以开始赛跑
    bool CheckCanRun()
    {
        return Game.gameState == GameState.Run && false == isRoadEnd;
    }

    //重启
    void Restart()
    {
        transform.position = Vector3.zero;

        m_lastPosition = transform.position;
    }

    //是否抵达终点
    bool isRoadEnd
    {
        get { return m_tf >= 1.0F; }
    }

    //距离
    float distance
    {
        get { return spline.TFToDistance(m_tf); }
    }

    bool isRoadValid
    {
        get { return null != spline && false == isRoadEnd; }
    }

    float realForwardSpeed
    {
        // Base speed plus the shared extra forward speed from PlayerMotionOption.
        get { return speed + PlayerMotionOption.plusForwardSpeed; }
    }

    Vector3 m_lastPosition = Vector3.zero;



    //给定偏移量，获取position,forward
    public void GetPositionByOffset(float offset, float stage, out Vector3 position, out Vector3 forward, out Vector3 upward)
    {
        // The offset is a distance along the current spline, so 5 means five units ahead of the
        // runner's base point.
        float distance = m_spline.TFToDistance(m_tf) + offset;
        float tf = m_spline.DistanceToTF(distance);
        float d = m_spline.stageWidth * stage;
        forward = m_spline.GetTangent(tf);
        upward = m_spline.GetOrientationUpFast(tf);

        // Rotating forward 90 degrees about up gives the spline's right side, so with stageWidth 3
        // a stage of -1 lands 3 units to the left.
        Vector3 right = Quaternion.AngleAxis(90.0F, upward) * forward;
        position = m_spline.Interpolate(tf) + right.normalized * d;
    }

    void OnDrawGizmosStage()
    {
        Gizmos.matrix = stageCtrl.transform.localToWorldMatrix;
        Gizmos.color = Color.cyan;
        Gizmos.DrawWireSphere(Vector3.zero, 1F);
    }

    //test regular add
    public void StageUpdate()
    {
        // Keys A and D step the lane by one per press, clamped by the stage setter; the tween then
        // runs every frame.
        if (Input.GetKeyDown(KeyCode.A))
        {
            stage -= 1;
        }
        if (Input.GetKeyDown(KeyCode.D))
        {
            stage += 1;
        }
        stageCtrl.CatTweenMotion();
    }
}
