/*
 * Moves this object toward target so that it arrives time seconds after Start. After that, or once
 * target is gone, it sends OnTweenMoveEnd every frame.
 */
using UnityEngine;

public class TweenMoveToTarget : MonoBehaviour
{
    public Transform target;
    public float time = 1;

    private float m_endTime;
    // Use this for initialization
    void Start()
    {
        m_endTime = Time.time + time;
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.time > m_endTime || null == target)
        {
            SendTweenMoveEnd();
            return;
        }

        Vector3 v0 = target.position - transform.position;

        // Speed is the remaining distance divided by the remaining time. For example, 4 units with
        // 0.5 s left gives 8 units per second, so the object keeps pace with a moving target.
        float fSpeed = v0.magnitude / (m_endTime - Time.time);
        Vector3 move = v0.normalized * fSpeed * Time.deltaTime;
        transform.position += v0.normalized * fSpeed * Time.deltaTime;
    }

    void SendTweenMoveEnd()
    {
        this.gameObject.SendMessage("OnTweenMoveEnd", SendMessageOptions.DontRequireReceiver);
    }
}
