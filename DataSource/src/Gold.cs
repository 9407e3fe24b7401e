/*
 * A collectible coin that spins and bobs its body, and on player contact adds score, gold items
 * and gold, then destroys itself with a capped destroy effect. Power is re-derived every frame
 * from the double mode flag or the global double gold mode; a change swaps the body scale and
 * attaches or returns a pooled power effect. The double mode flag chooses which ModeData gives the
 * amounts, and double gold mode doubles the money count.
 */
using UnityEngine;

public class Gold : MonoBehaviourEx 
{
    private const string DoubleEffectName = "doubleEffect";
    private const int MaxFxCount = 5;

    [System.Serializable]
    public class ModeData
    {
        public int addMoneyCount = 1;
        public int addScorePoint = 1;
    }

    [System.Serializable]
    public class BodyInfo
    {
        public Vector3 scale;
        

        public void Apply(Transform target)
        {
            target.transform.localScale = scale;
        }
    }

    public Transform body;
    
    public BodyInfo bodyInfosNormal = new BodyInfo();
    public BodyInfo bodyInfosPower = new BodyInfo();

    public GameObject powerEffectPrefab;

    public ModeData normalSetting = new ModeData();
    public ModeData doubleSetting = new ModeData();

    public float rotationSpeed = 1;
    public float floatingField = 1;
    public float floatingSpeed = 1;
    public bool debugDoubleMode = false;
    public bool debugTouch = false;
    public bool debugDestroy = false;
    public bool debugAddDestroyEffect = false;
    
    /// <summary>
    /// Shared by every coin and built with MaxFxCount as its limit; AddDestroyEffect creates no
    /// effect while valid is false.
    /// </summary>
    public static InstanceLimiter.Controller effectInstanceCounter = new InstanceLimiter.Controller(MaxFxCount);
    private bool m_useDoubleMode = false;
    private GameObject m_powerEffect = null;

    public bool useDoubleMode
    {
        get { return m_useDoubleMode; }
        set
        {
            if (m_useDoubleMode != value)
            {
                m_useDoubleMode = value;
                UpdatePowerState();
            }
        }
    }

    private bool UpdatePowerState()
    {
        // Power is on when double mode is set or when rewardRate is 2.
        bool bPower = useDoubleMode || 1 < rewardRate;
        power = bPower;

        return bPower;
    }
    
    private bool m_power = false;

    private bool power 
    {
        get { return m_power; }
        set
        {
            // Body and effect refresh only on a real change, so Update's per-frame
            // UpdatePowerState does not reallocate the effect.
            if (m_power != value)
            {
                m_power = value;
                UpdateBody();
                UpdatePowerEffect();
            }
        }
    }

    private void UpdatePowerEffect()
    {
        if (power)
        {
            if (null == m_powerEffect)
            {
                // The pooled effect is parented to the coin, reset, then pushed slightly back on
                // local z.
                m_powerEffect = GameObjectExtendObjectPool.Allow(powerEffectPrefab);

                Transform parent = m_powerEffect.transform;
                parent.parent = this.transform;
                MountUtility.Reset(parent);
                parent.localPosition = new Vector3(0, 0, -0.2f);
            }
        }
        else
        {
            if (null != m_powerEffect)
            {
                GameObjectExtendObjectPool.Free(powerEffectPrefab, m_powerEffect);
                m_powerEffect = null;
            }
        }
    }

    private void UpdateBody() 
    {
        if (power)
            bodyInfosPower.Apply(body);
        else
            bodyInfosNormal.Apply(body);
    }

    public GameObject prefabDestroyEffect;


    ModeData setting { get { return useDoubleMode ? doubleSetting : normalSetting; } }
    int rewardRate { get { return GameScore.IsDoubleGoldMode ? 2 : 1; } }

    void AddDestroyEffect()
    {
        if (Application.isPlaying && null != prefabDestroyEffect)
        {
            if (effectInstanceCounter.valid == false)
                return;

            Transform parent = Cat.mainStreet ? Cat.mainStreet.transform : null;
            GameObject obj = effectInstanceCounter.CreateTo(prefabDestroyEffect, parent);
            obj.transform.position = transform.position;
        }
    }

    void OnTriggerEnter(Collider collider)
    {
        // A null collider is accepted and counts as a player touch.
        if(null == collider || collider.gameObject.CompareTag("Player"))
        {
            GameScore.AddScore(setting.addScorePoint);
            DataSource.Items.ItemPair pair = new DataSource.Items.ItemPair("Money_Gold", setting.addMoneyCount);
            // Example: addMoneyCount 2 under double gold mode gives 4 items and 4 gold, while the
            // score point is not multiplied.
            pair.count *= rewardRate;
            GameScore.AddItemToBag(pair);
            GameMngr.goldMngr.AddGold(pair.count);
            DestroySelf();
        }
    }

    void DestroySelf()
    {
        AddDestroyEffect();


        // The power effect is a child of the coin, so it goes back to the pool before the coin's
        // GameObject is destroyed.
        if (null != m_powerEffect)
        {
            GameObjectExtendObjectPool.Free(powerEffectPrefab, m_powerEffect);
            m_powerEffect = null;
        }

        CreateUtility.Destroy(gameObject);
    }

    void Update()
    {
        
        UpdatePowerState();

        Vector3 angle = body.localEulerAngles;
        // Spins rotationSpeed degrees per second around the body's local y.
        angle.y += rotationSpeed * Time.deltaTime;
        body.localEulerAngles = angle;

        if(0 < floatingSpeed)
        {
            Vector3 pos = body.localPosition;
            // Target height swings between minus and plus floatingField; translating by the gap
            // from the current y puts the body there.
            float newY = Mathf.Cos(Time.time * floatingSpeed) * floatingField;
            body.Translate(new Vector3(0, newY - pos.y, 0), Space.Self);
        }
    }

    void OnEnable()
    {
        // Each activation starts the coin in normal mode; power still follows double gold mode.
        useDoubleMode = false;
    }
}
