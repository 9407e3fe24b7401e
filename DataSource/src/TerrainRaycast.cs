using UnityEngine;
using System.Collections.Generic;

public class TerrainRaycast : MonoBehaviour
{
    /// <summary>
    /// 射线检测的层遮罩
    /// </summary>
    public LayerMask raycastMask;

    /// <summary>
    /// 射线的开始位置距离衣服的高度
    /// </summary>
    public float castHeight = 0.5f;
    /// <summary>
    /// 射线检测的长度
    /// </summary>
    public float castDistance = 20;

    public float bodyScale = 0.75f;
    public float raidus = 0.5f;

    /// <summary>
    /// 衣服的上方向
    /// </summary>
    Vector3 upward { get { return GetComponent<TerrainWalker>().upward; } }
    /// <summary>
    /// 太空陨落的高
    /// </summary>
    float deepSpaceY { get { return -20; } }





    /// <summary>
    /// The cast starts castHeight plus the gravity offset above the body along the walker's up
    /// direction. For example, 0.5 plus 1 places it 1.5 units up.
    /// </summary>
    Vector3 GetStartPosition()
    {
        return this.transform.position + this.upward * (this.castHeight + offsetY);
    }
    float offsetY { get { return GetComponent<TerrainGravity>().offsetY; } }

    public List<RaycastHit> hitInfo = new List<RaycastHit>();

    /// <summary>
    /// Casts a sphere from the start position down along the walker's up direction. The nearest
    /// hit gives the ground point and its normal; with no ground below, the point falls to the
    /// deep-space height and the up direction stays the walker's.
    /// </summary>
    public void Raycast(out Vector3 hitPoint, out Vector3 upward)
    {
        Vector3 up = this.upward;
        RaycastHit[] hits = Physics.SphereCastAll(GetStartPosition(), raidus * bodyScale, -up, castDistance, raycastMask);
        if (hits.Length == 0)
        {
            hitPoint = this.transform.position;
            hitPoint.y = deepSpaceY;
            upward = up;
            return;
        }
        RaycastHit nearest = hits[0];
        foreach (RaycastHit hit in hits)
        {
            if (hit.distance < nearest.distance) nearest = hit;
        }
        hitPoint = nearest.point;
        upward = nearest.normal;
    }

   

    void OnDrawGizmos()
    {
        if (Application.isPlaying)
        {
            Gizmos.color = Color.magenta;
            Gizmos.DrawWireSphere(GetStartPosition(), 0.5f);
        }

        Gizmos.color = Color.cyan;

        // Draws whatever hits are in the list; this class never fills it.
        foreach (RaycastHit hit in hitInfo)
        {
            Gizmos.DrawWireSphere(hit.point, 0.1f);
        }
    }
}
