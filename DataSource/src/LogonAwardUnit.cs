/*
 * Shows one day of the logon-award calendar (day caption, item icon and count, gained flag) and
 * animates the flag's reveal when that day is claimed. SetAward fills the display. SetGainedDay
 * starts a slide, and Update drives it by moving both anchors of flagClipPanel to the right. After
 * a one-second hold, Update calls PopWindowMngr.main.Next and disables this component. When a
 * child PanelClipStretch reports it has finished, speed and distance are rescaled, and days before
 * the gain day get their flag panel shifted by the full distance at once.
 */
using UnityEngine;
using DataSource;

public class LogonAwardUnit : MonoBehaviour {
    /// <summary>
    /// These are the base slide speed in pixels per second and the base slide distance in pixels.
    /// OnPanelClipStretchFinished multiplies both by the stretch parent's x scale.
    /// </summary>
    private const float X_MOVE_PER_SEC = 250f;
    private const float X_DISTANCE = 79;
    public UITexture iconTex;
	public UILabel countLabel;
    public GameObject flagObj;
    public UILabel dayLabel;
    public UISprite bgSprite;
    public UIPanel flagClipPanel;
    private int m_nGainDay;
    private int m_nDay;
    private float m_fAniDuration = 2f;
    /// <summary>
    /// PlayAni replaces this with the panel's current left anchor, so -130 only holds until a slide
    /// starts.
    /// </summary>
    private int m_nStartX = -130;
    private float m_fLastUpdateTime;
    private float m_fDistance = X_DISTANCE;
    private float m_fMovePerSec = X_MOVE_PER_SEC;
    private bool m_bStartAni;
    private bool m_bStay;
    private PanelClipStretch m_stretchClip;
    /// <summary>
    /// Holds the fraction of a pixel built up between frames until at least one whole pixel can be
    /// applied.
    /// </summary>
    private float m_fAccDistance;

	void Start () 
    {
        m_stretchClip = gameObject.GetComponentInChildren<PanelClipStretch>();
        if (null != m_stretchClip)
        {
            m_stretchClip.OnPanelClipStretchFinished += OnPanelClipStretchFinished;
        }
    }


    void OnDestroy()
    {
        if (null != m_stretchClip)
        {
            m_stretchClip.OnPanelClipStretchFinished -= OnPanelClipStretchFinished;
        }
    }
	
	void Update () 
    {
        if (m_bStartAni)
        {
            // The slide ends once the left anchor is at least the whole-pixel distance from where
            // it started. With the defaults, 79 px at 250 px/s takes about 0.32 s.
            if (flagClipPanel.leftAnchor.absolute - m_nStartX >= (int)m_fDistance)
            {
                m_bStartAni = false;
                m_bStay = true;
                m_fLastUpdateTime = Time.time;
            }
            else
            {
                // m_fAniDuration is reused here as the time since the previous frame. At 60 fps
                // that is about 0.0167 s, giving about 4.17 px. Four pixels are applied, and the
                // 0.17 is dropped when the accumulator is reset to 0.
                m_fAniDuration = Time.time - m_fLastUpdateTime;
                m_fAccDistance += m_fMovePerSec * m_fAniDuration;
                if (m_fAccDistance >= 1)
                {
                    flagClipPanel.leftAnchor.absolute += (int)m_fAccDistance;
                    flagClipPanel.rightAnchor.absolute += (int)m_fAccDistance;
                    m_fAccDistance = 0;
                    Debug.Log("left absolute=" + flagClipPanel.leftAnchor.absolute + " last time=" + m_fLastUpdateTime);
                }

                m_fLastUpdateTime = Time.time;
            }   
        }
        else if (m_bStay)
        {
            // After the slide, the flag is held for one second before the next queued popup is
            // shown and this component stops updating.
            if (Time.time - m_fLastUpdateTime >= 1)
            {
                PopWindowMngr.main.Next();
                enabled = false;
            }
        }
        
    }

    public void SetAward(int nDay, bool bGained, int nGainDay)
    {
        dayLabel.text = string.Format(CDataMngr.GetString("LogonAward_Days"), nDay);
        LogonAwardData logonAwardData = CDataMngr.GetLogonAwardByDay(nDay);

        if (null != logonAwardData)
        {
            ItemData itemData = CDataMngr.GetItemData(logonAwardData.m_award.pid);
            if (null != itemData)
            {
                iconTex.GetComponent<TextureLoader>().Reload(itemData.iconID);
            }
            countLabel.text = logonAwardData.m_award.count.ToString();
            flagObj.SetActive(bGained);
            
            // The day equal to nGainDay gets the yellow-to-orange gradient; every other day gets
            // white-to-grey.
            if(nDay == nGainDay)
            {
                dayLabel.gradientTop = new Color(213f/255f, 1f, 19f/255f);
                dayLabel.gradientBottom = new Color(1f, 58f / 255f, 0f);
            }
            else
            {
                dayLabel.gradientTop = new Color(1f, 1f, 1f);
                dayLabel.gradientBottom = new Color(178f / 255f, 178f / 255f, 178f / 255f);
            }

            // These are stored only when award data exists for the day. OnPanelClipStretchFinished
            // compares them to decide whether the flag starts already revealed.
            m_nGainDay = nGainDay;
            m_nDay = nDay;
        }
    }

    public void SetGainedDay()
    {
        // Without a clip panel, the flag stays hidden and no slide starts.
        if (flagClipPanel == null)
        {
            return;
        }
        flagObj.SetActive(true);
        PlayAni();
    }

    void PlayAni()
    {
        m_fLastUpdateTime = Time.time;
        // Recording the current anchor lets Update measure the distance from wherever the panel is
        // now.
        m_nStartX = flagClipPanel.leftAnchor.absolute;
        m_bStartAni = true;
    }

    void OnPanelClipStretchFinished()
    {
        // Example: an x scale of 0.5 gives 125 px/s and a distance of 39.5, which is applied as 39
        // px after the int cast.
        m_fMovePerSec = X_MOVE_PER_SEC * (m_stretchClip.ParentAnchor).transform.localScale.x;
        m_fDistance = X_DISTANCE * (m_stretchClip.ParentAnchor).transform.localScale.x;
        if(m_nDay < m_nGainDay)
        {
            flagClipPanel.leftAnchor.absolute += (int)m_fDistance;
            flagClipPanel.rightAnchor.absolute += (int)m_fDistance;
        }
    }
}
