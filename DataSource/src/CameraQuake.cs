/*
 * Shakes a target by setting its local position from three QuakeWave curves sampled over
 * normalized time. When the duration ends it resets the target and removes itself. Create attaches
 * and configures one on the target's own GameObject.
 */
using UnityEngine;

/// <summary>
/// 摄像头震动。震动时从local zero到 最大震动位置。[震动]的这个动画是受[位置方程f(t)]和[时间t]控制的。
/// </summary>
public class CameraQuake : MonoBehaviour
{
    public const float MinSampleInterval = 0.005f;

    public QuakeWave waveX;
    public QuakeWave waveY;
    public QuakeWave waveZ;

    public Transform target = null;
    public float time = 1f;
    public Vector3 scale = Vector3.one;
    public int FPS = 60;

    public static CameraQuake Create(Transform target, QuakeWave waveX, QuakeWave waveY, QuakeWave waveZ, float time, Vector3 force)
    {
        CameraQuake obj = target.gameObject.AddComponent<CameraQuake>();
        obj.target = target;
        obj.time = time;
        obj.scale = force;
        obj.waveX = waveX;
        obj.waveY = waveY;
        obj.waveZ = waveZ;

        return obj;
    }

    void Start()
    {
        m_endTime = Time.time + time;
        m_nextQuakeTime = Time.time;
    }

    void Update()
    {
        if (m_endTime > Time.time)
        {
            // Catches up on samples at FPS per second: with FPS 60 and a 50 ms frame, three
            // samples run and only the last one shows.
            while (m_nextQuakeTime <= Time.time)
            {
                RandomQuake();
                m_nextQuakeTime += 1f / FPS;
            }
        }
        else
        {
            target.transform.Reset();

            CreateUtility.Destroy(this);
        }
    }

    private float timeScale
    {
        get
        {
            // Runs from 0 at the start to 1 at the end; with time 2 and 0.5 s elapsed it gives
            // 0.25.
            return (Time.time - (m_endTime - time)) / time;
        }
    }

    void RandomQuake()
    {
        Vector3 vec;
        vec.x = waveX.GetValue(timeScale);
        vec.y = waveY.GetValue(timeScale);
        vec.z = waveZ.GetValue(timeScale);

        target.transform.localPosition = vec;
    }

    float m_endTime;
    float m_nextQuakeTime;
}
