/*
 * Moves a point along a looping base spline, detouring onto a separate clamped spline while its
 * parameter is inside the path's [start, end) window. Inside the window, progress on the detour
 * spline (m_subTF, 0..1) is mapped back linearly onto the base parameter m_tf. When the detour
 * reaches its end, m_tf equals end, the window test fails and base movement resumes from there.
 * The current position is drawn as a green gizmo.
 */
using UnityEngine;
public class FreeWalker:MonoBehaviour
{
    public Street  current;
    public CustomPath path;

    public Vector3 position;
    public float  m_tf;
    public float m_subTF;
    /// <summary>
    /// Passed by ref to MoveBy, which may change it.
    /// </summary>
    int m_direction = 1;

    public float speed = 1;
    public float timeScale = 1;
    public float subTimeScale = 5;

    private void Update()
    {
        if (CheckSubPath()) {
            CustomPathLogic();
        }
        else {
            BasePathLogic();
        }
    }

    bool CheckSubPath()
    {
        // Half-open window: m_tf equal to end counts as outside, which lets the walker leave the
        // detour.
        if (this.m_tf >= this.path.start && this.m_tf < this.path.end) {
            return true;
        }
        return false;
    }

    void  CustomPathLogic()
    {
        // The detour runs at subTimeScale instead of timeScale and clamps rather than loops at its
        // ends.
        position = this.path.customSpline.MoveBy(ref this.m_subTF, ref this.m_direction, this.speed * this.subTimeScale * Time.deltaTime, CurvyClamping.Clamp);
        // Example: start 0.2, end 0.4, m_subTF 0.5 → m_tf 0.3.
        this.m_tf = this.path.start + (this.path.end - this.path.start) * this.m_subTF;
    }
    void BasePathLogic()
    {
        position = this.path.baseSpline.MoveBy(ref this.m_tf, ref this.m_direction, this.speed * this.timeScale * Time.deltaTime, CurvyClamping.Loop);
        // Reset so the next entry into the window starts the detour spline from its beginning.
        this.m_subTF = 0;
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawWireSphere(position, 1);
    }
}
