/*
 * Animated experience bar with a level label. Start takes a snapshot of the user's level and
 * experience, and ExpUpdate, hooked to the user change event, turns the old and new experience
 * into start and end fill ratios and starts the animation. Update grows the fill at 0.7 per
 * second, wraps it to 0 when a new level is reached, and stops at the end ratio. QuestExpReset
 * rewinds the start ratio and the level by a given amount of experience, and QuestExpAdd then
 * animates up to the current value; a level-up event shows an effect for one second.
 */
using UnityEngine;

public class ExpView : MonoBehaviour
{
    /// <summary>
    /// Fill fraction gained per second of animation; at 60 fps one frame adds about 0.0117.
    /// </summary>
    private const float RATIO_PER_SECOND = 0.7f;

    public UISprite expBarSprite;
    public UILabel currentLvLabel;
    public UILabel curPercentLabel;
    public PrefabLink lvUpEffectLink;

    /// <summary>
    /// Fill ratio where the animation stops; m_fStartRatio is the ratio shown now and moves toward
    /// it.
    /// </summary>
    private float m_fEndRatio = 1;
    private bool m_bStartAni = false;
    private float m_fStartRatio;
    /// <summary>
    /// Level and experience that the bar currently displays; they lag behind the user's values
    /// until the animation catches up.
    /// </summary>
    private int m_nCurLevel = 1;
    private int m_nCurExp;
    private float m_fLastUpdateTime;

    // Use this for initialization
    void Start()
    {
        m_nCurExp = User.main.info.exp;
        m_nCurLevel = User.main.info.level;
        ExpUpdate();
        User.main.events.onChanged += this.ExpUpdate;

        QuestManager.OnQuestExpReset += this.QuestExpReset;
        QuestManager.OnQuestExpAdd += this.QuestExpAdd;
        User.main.events.onLvUp += this.OnLvUp;
    }

    void OnDestroy()
    {
        if(User.main != null)
        {
            User.main.events.onChanged -= this.ExpUpdate;
            User.main.events.onLvUp -= this.OnLvUp;
        }
        QuestManager.OnQuestExpReset -= this.QuestExpReset;
        QuestManager.OnQuestExpAdd -= this.QuestExpAdd;
    }

    void ExpUpdate()
    {
        // 等待动画结束时统一更新
        if (m_bStartAni)
            return;
        // If the level changed since the last snapshot, the start ratio uses the old level's
        // requirement, so the bar first fills out the old level; missing level data starts it at
        // 0.
        if (m_nCurLevel != User.main.info.level)
        {
            DataSource.UserData userData = DataSource.CDataMngr.GetRoleDatabyLevel(m_nCurLevel);
            if (userData == null)
            {
                m_fStartRatio = 0;
            }
            else
            {
                m_fStartRatio = ((float)m_nCurExp / (float)userData.m_nExp2Levelup);
            }
        }
        else
        {
            m_fStartRatio = ((float)m_nCurExp / (float)User.main.info.data.m_nExp2Levelup);
        }

        m_fEndRatio = ((float)User.main.info.exp / (float)User.main.info.data.m_nExp2Levelup);
        expBarSprite.fillAmount = m_fStartRatio;
        currentLvLabel.text = "Lv "+m_nCurLevel.ToString();
        if (curPercentLabel != null)
        {
            curPercentLabel.text = string.Format("({0:P1})", m_fEndRatio);
        }
        m_fLastUpdateTime = Time.time;
        m_bStartAni = true;
        // The snapshot is taken after the ratios are set, so the next change animates from this
        // value.
        m_nCurExp = User.main.info.exp;
    }

    void QuestExpReset(int nExp)
    {
        int curLevel = User.main.info.level;
        int curExp = User.main.info.exp;
        int addExp = nExp;
        // Walks down the levels until the removed experience fits: at level 5 with 30 exp,
        // removing 50 gives -20, so 20 remain; level 4 needs 100, so 100 - 20 = 80 and the bar
        // starts at 80/100 on level 4. The loop stops early if level data is missing.
        while((addExp=curExp - addExp) < 0)
        {
            addExp = Mathf.Abs(addExp);
            curLevel--;
            var data = DataSource.CDataMngr.GetRoleDatabyLevel(curLevel);
            if(data == null)
            {
                break;
            }
            curExp = data.m_nExp2Levelup;
        }
        if(curLevel != User.main.info.level)
        {
            // Here curExp holds the requirement of the level reached, so addExp / curExp is the
            // fill within that level.
            m_fStartRatio = ((float)addExp / (float)curExp);
        }
        else
        {
            m_fStartRatio = ((float)addExp / (float)User.main.info.data.m_nExp2Levelup);
        }
        m_nCurLevel = curLevel;

        currentLvLabel.text = "LV " + m_nCurLevel.ToString();
    }

    void QuestExpAdd(int nExp)
    {
        m_fEndRatio = ((float)User.main.info.exp / (float)User.main.info.data.m_nExp2Levelup);
        m_fLastUpdateTime = Time.time;
        m_bStartAni = true;
    }

    // Update is called once per frame
	void Update ()
	{
	    if (m_bStartAni)
	    {
            float fDelta = Time.time - m_fLastUpdateTime;
            float fRatioNow = RATIO_PER_SECOND * fDelta;
            // A frame gap of about 1.43 s or more adds a full bar in one step.
            if (fRatioNow >= 0.999f)
                fRatioNow = 1;
	        if (m_nCurLevel != User.main.info.level)
	        {
                // The fill goes past 1 before it wraps; the label then jumps straight to the
                // current level, even if several levels were gained.
                if (m_fStartRatio <= 1)
                {
                    m_fStartRatio += fRatioNow;
                    expBarSprite.fillAmount = m_fStartRatio;
                }
                else
                {
                    m_fStartRatio = 0;
                    m_nCurLevel = User.main.info.level;
                    currentLvLabel.text = "LV " + m_nCurLevel.ToString();
                }
                m_fLastUpdateTime = Time.time;
            }
            else if (m_fStartRatio < m_fEndRatio)
            {
                m_fStartRatio += fRatioNow;
                expBarSprite.fillAmount = m_fStartRatio;
                m_fLastUpdateTime = Time.time;
            }
            else
            {
                // Any overshoot from the last step is snapped back to the exact end ratio, and
                // ending the animation lets ExpUpdate accept new changes.
                m_fStartRatio = m_fEndRatio;
                expBarSprite.fillAmount = m_fStartRatio;
                m_bStartAni = false;
            }
        }
	}

    void OnLvUp()
    {
        if (lvUpEffectLink != null)
        {
            lvUpEffectLink.loaded = true;
            // Invoke finds the method by its name string, so EffectDestroy must keep this name.
            Invoke("EffectDestroy", 1);
        }
    }

    void EffectDestroy()
    {
        lvUpEffectLink.loaded = false;
    }
}
