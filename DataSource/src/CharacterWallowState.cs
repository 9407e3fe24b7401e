/*
 * Shrinks the `CharacterController` to this wallow height and radius on Start, then removes itself
 * after `wallowTime` seconds. Its `OnDestroy` restores the saved original size.
 */
using UnityEngine;
using System.Collections;

public class CharacterWallowState : MonoBehaviour
{
    float m_oriRadius;
    float m_oriHeight;

    public float height = 0.5f;
    public float radius = 0.25f;
    public float wallowTime = 3;

    public CharacterController ctrl
    {
        get
        {
            // Not cached, so each access calls `GetComponent` again.
            return GetComponent<CharacterController>();
        }
    }
    void Start()
    {
        var ctrl = this.ctrl;
        m_oriHeight = ctrl.height;
        m_oriRadius = ctrl.radius;

        ctrl.height = height;
        ctrl.radius = radius;
        StartCoroutine(taskWaitOver());
    }

    void OnDestroy()
    {
        var ctrl = this.ctrl;
        ctrl.height = m_oriHeight;
        ctrl.radius = m_oriRadius;
    }

    IEnumerator taskWaitOver()
    {
        yield return new WaitForSeconds(wallowTime);
        // Destroying this component triggers `OnDestroy`, which restores the size.
        CreateUtility.Destroy(this);
    }
}
