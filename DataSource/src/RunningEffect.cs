/*
 * Shows the countdown for the player's current timed effect as an icon, a radial fill and the
 * seconds left. It listens for effect add, remove and change events and for game failure. On Start
 * it replays every active effect through OnEffectAdd. Update hides the display once the end time
 * passes.
 */
using UnityEngine;


public class RunningEffect : MonoBehaviour
{

    public UILabel countDownLabel;
    public UISprite countDownSprite;
    public UITexture effectTexture;
    public GameObject parentObj;
    public GameObject guang1Obj;
    public GameObject guang2Obj;

    private float m_fTime = 0;
    private float m_fEndTime = -1;
    /// <summary>
    /// Only the effect of this type is tracked; remove and change events for other types are
    /// ignored.
    /// </summary>
    private DataSource.EffectType m_curEffect = DataSource.EffectType.NONE;

    void Start()
    {
        PlayerEffectMngr.OnAdd += OnEffectAdd;
        PlayerEffectMngr.OnRemove += OnEffectRemove;
        PlayerEffectMngr.OnChange += OnEffectChange;
        GameEvents.OnGameFail += OnGameFailed;

        CheckCurrentEffect();
    }

    void OnDestroy()
    {
        PlayerEffectMngr.OnAdd -= OnEffectAdd;
        PlayerEffectMngr.OnRemove -= OnEffectRemove;
        PlayerEffectMngr.OnChange -= OnEffectChange;
        GameEvents.OnGameFail -= OnGameFailed;
    }

    void Update()
    {
        if (parentObj.activeInHierarchy)
        {
            if (Time.time < m_fEndTime)
            {
                float fSecondLeft = m_fEndTime - Time.time;
                // m_fTime is the effect's total length from the snapshot, so 4 seconds left of 10
                // gives a fill of 0.4.
                float nRatio = fSecondLeft / m_fTime;
                countDownSprite.fillAmount = nRatio;
                // The label truncates, so 3.7 seconds left shows 3 while the fill still reads 0.37
                // of a 10-second effect.
                countDownLabel.text = ((int)(m_fEndTime - Time.time)).ToString();
            }
            else
            {
                m_fEndTime = -1;
                effectTexture.gameObject.SetActive(false);
                parentObj.SetActive(false);
            }
        }
    }

    void OnEffectAdd(PlayerEffect effect)
    {
        m_curEffect = effect.effectType;
        // endTime is compared against Time.time in Update, so both values must be on the same
        // clock.
        m_fEndTime = effect.endTime;
        m_fTime = User.main.snapshot.Get(effect.effectType);
        Debug.Log("total second=" + m_fTime);

        TextureLoader tLoader = effectTexture.GetComponent<TextureLoader>();
        if (tLoader != null)
        {
            tLoader.Reload("effect/" + effect.iconId + ".png");
            effectTexture.gameObject.SetActive(true);
        }
        parentObj.SetActive(true);

        // Both glow tweens restart from their beginning, one playing forward and the other in
        // reverse.
        TweenRotation guang1TR = guang1Obj.GetComponent<TweenRotation>();
        guang1TR.ResetToBeginning();
        guang1TR.PlayForward();

        TweenRotation guang2TR = guang2Obj.GetComponent<TweenRotation>();
        guang2TR.ResetToBeginning();
        guang2TR.PlayReverse();

    }

    void OnEffectRemove(PlayerEffect effect)
    {
        if (effect.effectType == m_curEffect)
        {
            parentObj.SetActive(false);
            m_curEffect = DataSource.EffectType.NONE;
        }
    }

    void OnEffectChange(PlayerEffect effect)
    {
        if (effect.effectType == m_curEffect)
        {
            // A change to the current effect is handled as a fresh add, restarting the timer, icon
            // and glows.
            OnEffectAdd(effect);
        }
    }

    void OnGameFailed()
    {
        parentObj.SetActive(false);
        m_curEffect = DataSource.EffectType.NONE;
    }

    void CheckCurrentEffect()
    {
        // Each active effect goes through OnEffectAdd in turn, so the last one visited becomes the
        // shown effect.
        PlayerEffectMngr.Foreach(OnEffectAdd);
    }


}
