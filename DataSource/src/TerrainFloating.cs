/*
 * Keeps a vertical offset m_y above a controller's baseY and advances it in Move each physics
 * step. It snaps to baseY when it is within 0.25 of it and no jump cooldown is running; otherwise
 * it falls with a pull that grows with the time since the last landing, plus jumpSpeed while a
 * jump lasts. Jump starts the cooldown, so the first steps of a jump are not treated as a landing.
 */
using UnityEngine;

[RequireComponent(typeof(TerrainMotionController))]
public class TerrainFloating : MonoBehaviour {
    public float jumpSpeed = 10;
    public float jumpCooldown = 0.125f; 

    public bool isJump = false;

    public float m_startFloatingTime = 0f;

    public float m_y = 0f;
    public float m_height = 0f;
    float m_jumpToLandCooldown = 0f;
    // Use this for initialization
    void Start () {
        m_y = 0;
        m_startFloatingTime = Time.time;
	}
    public void OnLand()
    {
    }

    public void Move(TerrainMotionController self)
    {
        if (0 < m_jumpToLandCooldown)
        {
            m_jumpToLandCooldown -= Time.fixedDeltaTime;
        }
        m_height = m_y - self.baseY;
        if (m_height < 0.25f && 0 >= m_jumpToLandCooldown)
        {
            LogicLand(self);
        }
        else
        {
            LogicGravity(self);
        }
    }

    void LogicGravity(TerrainMotionController self)
    {
        float floatingTime = Time.time - m_startFloatingTime;
        if (0 < floatingTime)
        {
            // The fall speed is gravity times the time since landing, so with gravity 9.81, 0.5 s
            // in the air and a 0.02 s step, m_y drops by about 0.098 in this step.
            m_y += -Physics.gravity.magnitude * floatingTime * Time.fixedDeltaTime;
            m_y = Mathf.Max(self.baseY, m_y);
        }
        if (isJump)
        {
            m_y += jumpSpeed * Time.fixedDeltaTime;
        }
    }
    void LogicLand(TerrainMotionController self)
    {
        m_startFloatingTime = Time.time;
        if (isJump)
        {
            isJump = false;
            Debug.Log("Jump:End");
        }
        m_y = self.baseY;
        OnLand();
    }

    public void Jump()
    {
        m_jumpToLandCooldown = jumpCooldown;
        isJump = true;
        Debug.Log("Jump:Begin");
    }

    private void OnDrawGizmos()
    {
        Gizmos.matrix = transform.localToWorldMatrix;
        Gizmos.color = Color.green;
        Gizmos.DrawWireSphere(Vector3.zero, 1f);
    }
}
