/*
 * Bobs this object along moveSpace and spins it around y, both driven from Time.time.
 */
using UnityEngine;

public class MoneySync : UnityEngine.MonoBehaviour 
{
    /// <summary>
    /// 每次旋转的角度
    /// </summary>
    public const float angleOnSound = 360f;

	public float rotateTime = 1f;
    public float moveTime = 1f;
    public Vector3 moveSpace = new Vector3(0, 0.3f, 0);

    void Update()
    {
        float modTime = Time.time % moveTime; 
        // Triangle wave: at 0 and moveTime the offset is the full moveSpace, at half of moveTime
        // it is zero.
        transform.localPosition = Mathf.Abs(moveTime / 2f - modTime) * 2 / moveTime * moveSpace;

        transform.localEulerAngles = new Vector3(0, Time.time * angleOnSound / rotateTime, 0);
    }
}
