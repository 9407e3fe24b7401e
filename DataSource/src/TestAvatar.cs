/*
 * Simulates a jump height in m_yPos without moving the transform, and shows it with a gizmo
 * sphere. W starts a jump, UpdateMove adds gravity and upSpeed to the speed each frame, and
 * reaching 0 lands and restarts the float timer.
 */
using UnityEngine;

/** 
 * 可实施跳跃动作
 * 以及掉落动画
 **/
public class TestAvatar : MonoBehaviour
{
	private float m_yPos = default(float);
	private float m_floatStartTime = default(float);

	public float y{ get{return m_yPos;} }

	public float upSpeed = 8;
    public float timeScale = 1;
    bool m_landed = true;

    public bool landed
    {
        get
        {
            return m_landed;
        }
        set
        {
            m_landed = value;

            if( m_landed )
            {
                m_landed = true;
                m_yPos = 0;
				m_floatStartTime = Time.time + Time.deltaTime;// 补偿半帧(防止浮起)
            }
            else
            {
                m_landed = false;
            }
        }
    }

    // 下有支撑
	public bool floating{ get{ return (Time.time - m_floatStartTime) > Time.deltaTime * 2; } }
	
	// Update is called once per frame
	void Update()
	{
		if( Input.GetKeyDown( KeyCode.W ) )
		{
			Jump();
		}

		UpdateMove();
	}
	
    void OnDrawGizmos()
    {
        Gizmos.matrix = transform.localToWorldMatrix;
		Gizmos.color = new Color(1,0,0,0.5f);
		Gizmos.DrawSphere( new Vector3( 0, m_yPos - transform.localPosition.y, 0 ), 1 );
    }

	float deltaTime{ get { return Time.deltaTime * timeScale; } }
	float floatTime{get{return Time.time - m_floatStartTime;}}

	void Jump()
	{
        // Writes the field directly, so the float timer set at the last landing keeps running.
        m_landed = false;
	}

    void UpdateMove()
    {
        // 重力
        float newSpeed = Physics.gravity.y * floatTime;

		if( !landed )
		{
            // 上升
            newSpeed += upSpeed;
		}
  
        // With the default gravity of -9.81 and upSpeed 8, speed is 8 - 9.81 t: the peak is about
        // 3.3 at 0.82 s, and the ground is reached again near 1.63 s.
        m_yPos += newSpeed * deltaTime;

		// While grounded the speed stays near 0, so y stays at 0 and the landing setter runs every
		// frame.
		if( 0 >= m_yPos )
        {
			landed = true;
		}
    }
}
