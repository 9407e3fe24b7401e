/*
 * Moves this object along the cat's path spline. With useCat set, it copies the cat's position and
 * rotation onto its parent. Otherwise it advances tf by speed times frame time, looping at the
 * ends, and faces the spline tangent with the spline's up. Forward and up fall back to the world
 * axes when there is no cat.
 */
using UnityEngine;

/// <summary>
/// 地形的沿着样条移动
/// </summary>
public class TerrainWalker : MonoBehaviour
{
	/// <summary>
	/// 是否使用猫的位置
	/// </summary>
	public bool useCat;
	/// <summary>
	/// 世界样条的当前位置
	/// </summary>
    public float tf;
    /// <summary>
    /// 移动方向
    /// </summary>
    public int direction = 1;
    /// <summary>
    /// 移动速度
    /// </summary>
    public float speed = 20;

    /// <summary>
    /// Null when there is no cat, and then Move does nothing.
    /// </summary>
    CurvySpline spline
    {
        get
        {
            if (null == SingleBehaviour<Cat>.main)
            {
                return null;
            }

            return SingleBehaviour<Cat>.main.spline;
        }
    }

    public void Move()
    {
        if (null == spline)
        {
            return;
        }

        // 使用猫的作为参考
        if (useCat && null != SingleBehaviour<Cat>.main)
        {
            // Moves the parent, not this transform, so a parent object is required.
            this.transform.parent.position = SingleBehaviour<Cat>.main.position;
            this.transform.parent.rotation = SingleBehaviour<Cat>.main.rotation;
        }
        // 沿着样条移动
        else
        {
            // MoveBy updates tf and direction by reference, and Loop wraps past the ends. Called
            // from FixedUpdate, deltaTime is the fixed step, so a speed of 20 with a 0.02 step
            // moves 0.4 per step.
            transform.position = spline.MoveBy(ref tf, ref direction, speed * Time.deltaTime, CurvyClamping.Loop);
            transform.rotation = Quaternion.LookRotation(forward, upward);
        }
    }

    /// <summary>
    /// 得到样条当前位置的前方向
    /// </summary>
    public Vector3 forward
    {
        get
        {
			// Order of precedence: the cat's forward, then the spline tangent at tf, then world
			// forward.
			if(useCat && null != SingleBehaviour<Cat>.main)
			{
				return SingleBehaviour<Cat>.main.forward;
			}
			else
			if (null != spline)
            {
                return spline.GetTangent(tf).normalized;
            }

            // 方向天然向前
            return Vector3.forward;
        }
    }
    /// <summary>
    /// 得到样条当前位置的上方向
    /// </summary>
    public Vector3 upward
    {
        get
        {
			if (null != SingleBehaviour<Cat>.main)
            {
				// 使用猫的作为参考
				if (useCat)
				{
					return SingleBehaviour<Cat>.main.upward;
				}
				else
				// 沿着样条移动
				{
					// Spline up vector at tf, normalized.
					return spline.GetOrientationUpFast(tf).normalized;
				}
            }
			else
			{
				// 方向天然向上
				return Vector3.up;
			}
        }
    }
}
