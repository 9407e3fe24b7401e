/*
 * Computes the player's height offset along the walker's up direction for TerrainMotion; Logic
 * runs each physics step and returns the rotation and world position. Fly mode eases the height
 * toward flyHeight, Run mode either lands or applies time-scaled gravity and jump lift, and Free
 * mode leaves the height as it is. The offset restarts at 2 on start and on game restart, and
 * isFall reports when it is below checkFallY. A jump with its own speeds overrides the player's
 * run speed until landing.
 */
using UnityEngine;

[RequireComponent(typeof(TerrainWalker))]
public class TerrainGravity : MonoBehaviour
{
    public bool useTimeScale = true;
    public float checkFallY = -8;
    public float flyTweenScale = 0.25f;
    public float flyHeight = 6;
    public float jumpSpeed = 10f;
    public float jumpCooldown = 0.125f;
    public float debugRealHeight = 0f;
    public System.Action onLand;


    public enum Mode
    {
        Run,
        Fly,
        Free,
    }

    public Mode mode;

    public bool isFall
    {
        get
        {
            return checkFallY > m_y;
        }
    }

    public void SetRoleHeight(float height)
    {
        // The height is taken relative to the base that the terrain motion computes: height 1 over
        // a base of 3 stores 4.
        m_y = height + Player.main.terrainMotion.CalcBaseY();
    }

    float m_startFloatingTime = 0f;

    float m_height = 0f;
    float m_y = 0f;
    float m_jumpToLandCooldown = 0f;
    float m_gravityTime;
    public bool m_isJump = false;
    TerrainMotion m_motion;
    void Start()
    {
        m_startFloatingTime = Time.time;
        GameEvents.OnGameRestart += GravityRestart;
        m_y = 2f;
        m_motion = GetComponent<TerrainMotion>();
    }
    void OnDestroy()
    {
        GameEvents.OnGameRestart -= GravityRestart;
    }
    private float m_overrideRunSpeed = -1f;
    public void GravityRestart()
    {
        m_y = 2f;
    }
    private float m_currentUpSpeed = 10;

    public void Jump()
    {
        Player.main.animCtrl.Jump();
        m_jumpToLandCooldown = jumpCooldown;
        m_isJump = true;
        m_currentUpSpeed = jumpSpeed;
    }
    public void Jump(float runSpeed, float jumpSpeed)
    {
        if (0 > m_overrideRunSpeed)
        {
            m_overrideRunSpeed = Player.main.motion.speedRun;
        }
        Player.main.motion.speedRun = runSpeed;
        Player.main.animCtrl.Jump();
        m_jumpToLandCooldown = jumpCooldown;
        m_isJump = true;
        m_currentUpSpeed = jumpSpeed;
    }
    public bool canJump
    {
        get
        {
            return !this.isFloating;
        }
    }
    public bool isFloating
    {
        get
        {
            // m_height is refreshed only in Run mode, so outside Run this reports the last value
            // it had there.
            return m_height > 0.25f;
        }
    }

    public void Logic(TerrainMotion self, out Quaternion rotation, out Vector3 position)
    {
        if (mode == Mode.Fly)
        {
            m_isJump = false;
            // With flyTweenScale 0.25 a quarter of the gap closes each step, so starting at 2
            // toward 6 it goes 3, 3.75, 4.31; resetting the floating time stops gravity from
            // starting strong after flight.
            m_y = m_y + (flyHeight - m_y) * flyTweenScale;
            m_startFloatingTime = Time.time;
        }
        else if(mode == Mode.Run)
        {
            if (0 < m_jumpToLandCooldown)
            {
                m_jumpToLandCooldown -= Time.fixedDeltaTime;
            }
            m_height = m_y - self.CalcBaseY();
            // Landing needs both nearness to the base and an expired cooldown, so the lift has
            // jumpCooldown seconds to carry the player past 0.25 before a landing can end the
            // jump.
            if (canJump && 0 >= m_jumpToLandCooldown)
            {
                LogicLand(self);
            }
            else
            {
                LogicGravity(self);
            }
        }
        rotation = Quaternion.LookRotation(self.walker.forward, self.walker.upward);
        position = self.transform.position + self.walker.upward * m_y;
        // Distance from the Cat's position to the result, stored only for display.
        debugRealHeight = (position - SingleBehaviour<Cat>.main.position).magnitude;
    }

    void LogicGravity(TerrainMotion self)
    {
        float motionDelta = GetMotionTimeScale();
        // With useTimeScale the step is scaled by the motion time scale; without a Cat the scale
        // is 0, which makes both the gravity time and the step zero.
        float deltaTime = Time.fixedDeltaTime * (useTimeScale? motionDelta : 1f);
        var deltaY = 0f;
        m_gravityTime = (Time.time - m_startFloatingTime) * motionDelta;
        if (0 < m_gravityTime)
        {
            var gravity = Physics.gravity.magnitude * m_gravityTime;
            deltaY += -gravity * deltaTime;
        }
        if (m_isJump)
        {
            deltaY += m_currentUpSpeed * deltaTime;
        }
        SetVelocity(deltaY);
        // The offset never goes below the base: with base 0, m_y 0.1 and deltaY -0.3 it becomes 0.
        m_y = Mathf.Max(self.GetBaseY(), m_y + deltaY);
    }
    static void SetVelocity(float step)
    {
        var player = Player.main;
        if (null != player)
        {
            player.animCtrl.localVelocity = new Vector3(0, step, 0);
        }
    }
    static float GetMotionTimeScale()
    {
        if (null != Cat.main)
        {
            return Cat.main.motionTimeScale;
        }
        return 0;
    }

    void LogicLand(TerrainMotion self)
    {
        m_startFloatingTime = Time.time;
        if (m_isJump)
        {
            m_isJump = false;
        }
        m_y = Mathf.Max(self.GetBaseY(), m_y);
        // Restores the run speed saved by the overriding Jump and marks the override as finished
        // with -1.
        if (0f < m_overrideRunSpeed)
        {
            Player.main.motion.speedRun = m_overrideRunSpeed;
            m_overrideRunSpeed = -1f;
        }
        OnLand();
    }

    void OnLand()
    {
        if (null != onLand)
        {
            onLand();
        }
    }

    void OnDrawGizmos()
    {
        if (Application.isPlaying)
        {
            Gizmos.matrix = transform.localToWorldMatrix;
            Gizmos.color = Color.green;
            Gizmos.DrawWireSphere(GetComponent<TerrainWalker>().upward * m_y, 1f);
        }
    }

    public float offsetY { get { return m_y; } }

    void ForceDown()
    {
        m_isJump = false;
    }
}
