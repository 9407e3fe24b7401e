using UnityEngine;

public class TerrainMotionController : MonoBehaviour
{
    public TerrainWalker walker { get { return this.GetComponent<TerrainWalker>(); } }
    public TerrainRaycast raycast { get { return this.GetComponent<TerrainRaycast>(); } }
    public TerrainFloating floating { get { return this.GetComponent<TerrainFloating>(); } }

    public float baseY
    {
        get
        {
            // Uses the world origin as the reference point.
            Vector3 vecPointB = -transform.position;
            // The dot product with Vector3.up is positive when the origin lies above the body, so
            // this getter returns the origin's signed height, as TerrainMotion.CalcBaseY does for
            // its hit point.
            float offsetY = Vector3.Dot(vecPointB.normalized, Vector3.up);
            float height = vecPointB.magnitude;
            return offsetY > 0 ? height : -height;
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            // Input is read in Update, because GetKeyDown events can be missed in FixedUpdate.
            floating.Jump();
        }
    }

    void FixedUpdate()
    {
        // 计算地块模拟的重力
        floating.Move(this);
    }
}
