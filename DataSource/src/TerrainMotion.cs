/*
 * Moves the main player over the terrain each physics step while the game runs and a level is
 * loaded. The walker advances along the path, a downward probe finds the ground point and its
 * normal, and a base height is set: zero in flight, the signed ground distance when running. The
 * gravity component then turns this into the final rotation and position. Update picks the gravity
 * mode from the player's flying flag. Restart and Rising reset the base height and the hit point.
 */
using UnityEngine;

/// <summary>
/// 地形角色移动
/// </summary>
public class TerrainMotion : MonoBehaviour
{
    /// <summary>
    /// 使用地形的法线方向作为角色对象的上方向
    /// </summary>
    public bool useHitNormal = false;

    /// <summary>
    /// Signed distance from this object to the last ground point: positive when that point lies
    /// along the up direction, negative when it lies below.
    /// </summary>
    public float m_baseY;
    public float GetBaseY()
    {
        return m_baseY;
    }

    /// <summary>
    /// 角色的前方向
    /// </summary>
    Vector3 forward { get { return walker.forward; } }
    /// <summary>
    /// 角色的上方向
    /// </summary>
    Vector3 upward { get { return walker.upward; } }

    public Transform target;
    public CapsuleCollider capsuleCollider;

    /// <summary>
    /// These accessors call GetComponent on every access and do not cache the result.
    /// </summary>
    TerrainRaycast raycast { get { return this.GetComponent<TerrainRaycast>(); } }
    public TerrainWalker walker { get { return this.GetComponent<TerrainWalker>(); } }
    public TerrainGravity gravity { get { return this.GetComponent<TerrainGravity>(); } }
    public void Restart() 
    {
        
        // Restart and Rising both set a base height of 2 and a hit point at the current position;
        // only Restart also moves the player to the cat.
        m_baseY = 2;
        m_hitPoint = transform.position;

        this.ResetToWalkerPosition();
    }

    public void Rising()
    {
        
        m_baseY = 2;
        m_hitPoint = transform.position;
    }
    private void Start ()
    {

        // Requires Player.main to exist at Start; OnDestroy removes the same handler.
        gravity.onLand += Player.main.motion.OnLand;
	}
    private void OnDestroy()
    {
        gravity.onLand -= Player.main.motion.OnLand;

    }
    /// <summary>
    /// Caches base.transform on first access.
    /// </summary>
    private Transform m_tranform;
    public new Transform transform
    {
        get
        {
            if (null == m_tranform)
            {
                m_tranform = base.transform;
            }
            return m_tranform;
        }
    }

    Vector3 m_hitPoint;
    void FixedUpdate()
    {
        // 游戏不是游戏运行时候,不工作
        if (Game.gameState != GameState.Run || !LevelMngr.loaded)
        {
            return;
        }

        // 追踪世界样条
        walker.Move();
        
        // 按照 walker 的方向raycast地块,取得地块的上方向
        Vector3 upward;
        // The hit point goes into a field so CalcBaseY and the gizmos can read it later.
        raycast.Raycast(out m_hitPoint, out upward);

        // In any other gravity mode, the previous base height is kept.
        if (gravity.mode == TerrainGravity.Mode.Fly)
        {
            m_baseY = 0;
        }
        else if(gravity.mode == TerrainGravity.Mode.Run)
        {
            m_baseY = CalcBaseY();
        }

        

        Quaternion rotation;
        Vector3 position;
        // The gravity component produces the final rotation and position.
        gravity.Logic(this, out rotation, out position);

        Transform player = Player.main.transform;
        if (useHitNormal)
        {
            // 作用角色的上方向
            Quaternion adjustRotation = Quaternion.LookRotation(walker.forward, upward);
            // Each step covers a quarter of the remaining turn, so about 56% of a gap remains
            // after two steps (0.75 squared).
            player.rotation = Quaternion.Lerp(player.rotation, adjustRotation, 0.25f);
        }
        else
        {
            // 直接保持角色向前
            player.rotation = rotation;
        }

        // 位置设置在碰撞点
        player.position = position;
    }
    public void ResetToWalkerPosition()
    {
        Player player = Player.main;
        Cat cat=SingleBehaviour<Cat>.main;
        if (null != cat && null != player)
        {
            // Places the player exactly on the cat's path position.
            Player.main.transform.position = SingleBehaviour<Cat>.main.position;
        }
    }
    void Update()
    {
        if (Player.main.isFlying)
        {
            gravity.mode = TerrainGravity.Mode.Fly;
        }
        else
        {
            gravity.mode = TerrainGravity.Mode.Run;
        }
    }
    public float CalcBaseY()
    {
        // Example: a hit point 3 units straight below along up gives a dot of -1 and a result of
        // -3; 3 units above gives +3.
        Vector3 vecPointB = m_hitPoint - this.transform.position;
        float offsetY = Vector3.Dot(vecPointB.normalized, upward);
        float height = vecPointB.magnitude;
        float baseY = offsetY > 0 ? height : -height;

        // Without a level manager or a current level, the value is returned unclamped.
        if (null == SingleBehaviour<LevelMngr>.main || null == SingleBehaviour<LevelMngr>.main.currentLevel)
        {
            return baseY;
        }

        // baseY修正
        if (!LevelMngr.loaded && !SingleBehaviour<LevelMngr>.main.currentLevel.enableFall)
        {
            // The height is clamped only while the level is not loaded and falling is off, so -3
            // becomes 0.
            baseY = Mathf.Max(baseY, 0);
        }
        return baseY;
    }

    void OnDrawGizmos()
    {
        // 调试的时候才有
        if (!Application.isPlaying)
        {
            return;
        }

        // 加载完毕
        if (!SingleBehaviour<LevelMngr>.main.isDone)
        {
            return;
        }

        if (Application.isPlaying)
        {
            Gizmos.matrix = this.transform.localToWorldMatrix;
            Gizmos.color = Color.cyan;
            Gizmos.DrawLine(Vector3.zero, this.upward * 10);

            
            Gizmos.color = Color.red;
            // Draws a red marker along the local up axis at the base height.
            Gizmos.DrawWireSphere(upward * CalcBaseY(), 0.5f);
        }
    }
}
