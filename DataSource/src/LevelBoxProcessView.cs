/*
 * Draws a run's level-box progress as a bar whose height follows the distance travelled.
 * GameScore.main.lvBoxZone holds the distance thresholds and lvPercent the bar fraction at each
 * one. SetLevelBoxProcess interpolates between them, moves the panel anchors and lights each box
 * as its threshold is passed. Updates only begin after the PanelClipStretch child reports it has
 * finished; that scales the full length and records the anchors' starting offsets. A failed run
 * hides parentObj.
 */
using UnityEngine;

public class LevelBoxProcessView : MonoBehaviour {
    public UISprite lvBoxProcessSprite;
    public float[] lvPercent;
    public UISprite[] arrLvBoxSprite;
    public UISprite[] arrLvBoxLightSprite;
    public UIPanel lvBoxProcessPanel;
    public GameObject parentObj;

    /// <summary>
    /// Index of the last box reached, -1 before the first threshold, following
    /// GameScore.main.levelBox.
    /// </summary>
    private int m_nCurRunLv;   
    private int m_nMaxLvBoxLength;
    private float m_fAniDuration;
    /// <summary>
    /// The last height applied while interpolating, used to skip changes smaller than one unit.
    /// </summary>
    private float m_fLastHeight;
    private PanelClipStretch m_stretchClip;
    private bool m_bStretched;

    /// <summary>
    /// x holds the top anchor's starting offset and y the bottom's, both captured when the stretch
    /// finishes.
    /// </summary>
    private Vector2 m_nInitVec2 = new Vector2(0.0f, 0.0f);

    void Awake() {
        m_stretchClip = lvBoxProcessPanel.GetComponentInChildren<PanelClipStretch>();
        if(m_stretchClip != null)
            m_stretchClip.OnPanelClipStretchFinished += OnPanelClipStretchFinished;
    }

    void Start() {
        m_nMaxLvBoxLength = lvBoxProcessSprite.height;
        m_nCurRunLv = GameScore.main.levelBox;
        // Boxes 0 through the current level are lit at start; with levelBox at -1 the loop body
        // never runs.
        for(int i = 0; i <= m_nCurRunLv; i++) {
            arrLvBoxSprite[i].color = new Color(1f, 1f, 1f);
            arrLvBoxLightSprite[i].gameObject.SetActive(true);
        }

        GameEvents.OnGameFail += OnGameFailed;
    }

    void OnDestroy() {
        if(m_stretchClip != null)
            m_stretchClip.OnPanelClipStretchFinished -= OnPanelClipStretchFinished;

        GameEvents.OnGameFail -= OnGameFailed;
    }

    void Update() {
        if(m_bStretched) SetLevelBoxProcess();
    }

    private void SetLevelBoxProcess() {
        if(GameScore.main.levelBox != m_nCurRunLv) {
            m_nCurRunLv = GameScore.main.levelBox;
            if(m_nCurRunLv < arrLvBoxLightSprite.Length && m_nCurRunLv >= 0) {
                arrLvBoxLightSprite[m_nCurRunLv].gameObject.SetActive(true);
            }
        }

        // At the last zone index the bar is drawn at full length and no interpolation is done.
        if(m_nCurRunLv == GameScore.main.lvBoxZone.GetLength(0) - 1) {
            lvBoxProcessPanel.topAnchor.absolute = (int)m_nInitVec2.x + m_nMaxLvBoxLength;
            lvBoxProcessPanel.bottomAnchor.absolute = (int)m_nInitVec2.y + m_nMaxLvBoxLength;
            
            arrLvBoxSprite[m_nCurRunLv].color = new Color(1f, 1f, 1f);
            arrLvBoxLightSprite[m_nCurRunLv].gameObject.SetActive(true);
            return;
        }

        int nCurDis = (int)Odometer.value;
        float fStartPercent = 0;
        float fEndPercent = lvPercent[0];

        int nStart = 0;
        int nEnd = GameScore.main.lvBoxZone[0];
        // Before the first box (index -1), the segment runs from distance 0 and fraction 0 up to
        // the first threshold and lvPercent[0].
        if(m_nCurRunLv >= 0) {
            fStartPercent = lvPercent[m_nCurRunLv];

            nStart = GameScore.main.lvBoxZone[m_nCurRunLv];
            nEnd = GameScore.main.lvBoxZone[m_nCurRunLv + 1];
            fEndPercent = lvPercent[m_nCurRunLv + 1];
        }

        // Example: zones 100 and 300, lvPercent 0.2 and 0.5, current box 0 and distance 200.
        // fPercent = (200-100)/200 = 0.5 and fPercentReal = 0.2 + 0.5*0.3 = 0.35, so a 400-unit
        // bar is drawn 140 units high.
        float fPercent = (float)(nCurDis - nStart) / (float)(nEnd - nStart);
        // Once the segment is practically complete, the bar snaps to the end fraction and the next
        // box lights up here, before GameScore's own level changes.
        if(fPercent > 0.999f) {
            int nHeight = (int)(m_nMaxLvBoxLength * fEndPercent);
            lvBoxProcessPanel.topAnchor.absolute = (int)m_nInitVec2.x + nHeight;
            lvBoxProcessPanel.bottomAnchor.absolute = (int)m_nInitVec2.y + nHeight;

            m_nCurRunLv++;
            arrLvBoxSprite[m_nCurRunLv].color = new Color(1f, 1f, 1f);
            arrLvBoxLightSprite[m_nCurRunLv].gameObject.SetActive(true);
        } else {
            float fPercentReal = fStartPercent + fPercent * (fEndPercent - fStartPercent);

            float fHeight = m_nMaxLvBoxLength * fPercentReal;
            // Only growth of at least one unit moves the anchors; smaller or backward changes are
            // ignored.
            if(fHeight - m_fLastHeight >= 1) {
                m_fLastHeight = fHeight;

                lvBoxProcessPanel.topAnchor.absolute = (int)m_nInitVec2.x + (int)fHeight;
                lvBoxProcessPanel.bottomAnchor.absolute = (int)m_nInitVec2.y + (int)fHeight;
            }            
        }
    }

    void OnPanelClipStretchFinished() {
        // The full length is scaled by the parent anchor's y scale, so 400 at scale 1.5 becomes
        // 600; the cast to int drops any fraction.
        m_nMaxLvBoxLength = (int)(m_nMaxLvBoxLength * m_stretchClip.ParentAnchor.transform.localScale.y);
        m_nInitVec2 = new Vector2((float)lvBoxProcessPanel.topAnchor.absolute, (float)lvBoxProcessPanel.bottomAnchor.absolute);

        m_bStretched = true;
    }

    void OnGameFailed() {
        if (parentObj != null)
            parentObj.SetActive(false);
    }
}
