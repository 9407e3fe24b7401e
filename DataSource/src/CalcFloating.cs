/*
 * Moves a vertical offset that rises at `speed` once `Jump` is called while a gravity term grows
 * with the time since the jump. The offset is snapped back to -1 by `Land` when it drops to that
 * floor. Whether it is floating is stored only as the jump start time, and gizmos draw the offset.
 */
using UnityEngine;

public class CalcFloating : MonoBehaviour
{
    public float offset
    {
        get;
        private set;
    }

    public float speed;
    public float plusTimeScale = 1.0f;
    float              m_startFloatingTime = -1;

    public void Land(float y = 0)
    {
        offset = y;
        isFloating = false;
    }

    public void Jump()
    {
        isFloating = true;
    }

    void Update()
    {
        if (isFloating)
        {
            // The net rate is speed minus g times the airborne time. For example, with speed 10, g
            // 9.81 and scale 1, the offset climbs at 10 at first and starts falling after about
            // 1.02 s.
            offset += Time.deltaTime * plusTimeScale * (speed + dropSpeedNow);
        }
        float lowerLimit = -1;
        if (lowerLimit >= offset)
        {
            Land(lowerLimit);
        }
    }

    void OnDrawGizmos()
    {
        Gizmos.matrix = transform.localToWorldMatrix;
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(new Vector3(0, offset, 0), 0.5f);
        Gizmos.color = Color.green;
        Gizmos.DrawWireSphere(new Vector3(0, offset, 0), 0.3f);
    }

    bool isFloating
    {
        get
        {
            // A negative start time means landed, and `Land` writes -1 to mark it.
            return 0 <= m_startFloatingTime;
        }
        set
        {
            // Setting true while already floating keeps the first start time, so repeated `Jump`
            // calls do not restart the fall curve.
            if (isFloating != value)
            {
                if (value)
                {
                    m_startFloatingTime = Time.time;
                }
                else
                {
                    m_startFloatingTime = -1;
                }
            }
        }
    }
    float dropSpeedNow
    {
        get
        {
            return dropTimeNow * plusTimeScale * -Physics.gravity.magnitude;
        }
    }
    float dropTimeNow
    {
        get
        {
            return Time.time - m_startFloatingTime;
        }
    }
}
