/*
 * Holds the runner's lane value. Each CatTweenMotion call slides this object's local x toward
 * stage × stageWidth at tweenSpeed units per second. Cat supplies stageWidth and clamps the lane.
 */
using UnityEngine;

public class CatStage : MonoBehaviourEx
{
    public float m_stage = 0F;
    public float stageWidth = 0F;
    [SerializeField]
    private float tweenSpeed = 12F;
    public float defaultTweenSpeed = 12F;

    public float stage
    {
        get { return m_stage; }
        set
        {
            if (m_stage != value)
            {
                m_stage = value;
            }
        }
    }
    
    public void ResetTweenSpeed()
    {
        tweenSpeed = defaultTweenSpeed;
    }
    
    public void SetTweenSpeed(float inTweenSpeed)
    {
        tweenSpeed = inTweenSpeed;
    }

    void Start()
    {
        GameEvents.OnGameRestart += OnGameRestart;
    }

    void OnDestroy()
    {
        GameEvents.OnGameRestart -= OnGameRestart;
    }

    void OnGameRestart()
    {
        // Snaps the lane to centre on restart; the position then tweens back over the following
        // frames.
        stage = 0F;
    }

    public void CatTweenMotion()
    {
        // With stageWidth 3 and stage 1 the target x is 3. At tweenSpeed 12 and 0.02 s per frame
        // it moves 0.24 per frame, and Min with the remaining distance stops it exactly on the
        // target.
        Vector3 point = new Vector3(stage * stageWidth, 0F, 0F);
        float deltaMove = tweenSpeed * Time.deltaTime;
        Vector3 dif = point - transform.localPosition;
        float mag = dif.magnitude;
        transform.localPosition += dif.normalized * Mathf.Min(deltaMove, mag);
    }
}
