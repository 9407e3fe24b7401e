/*
 * Lets the player open level boxes one after another at the end of a run. Boxes up to
 * GameScore.main.levelBox are free. Later ones cost their force-open consumable, and if paying
 * fails a charge flow starts instead. Each OnOpenClick opens the element for m_nCurLevel, then
 * sets up the description, lock, cost and free-open widgets and the box sprite for the next box
 * before advancing. OnClose sets the Finish state and pops the main layer's top view.
 */
using UnityEngine;
using DataSource;

public class LevelBoxView : MonoBehaviour {
    public GameObject prefabLevelBox;
    public GameObject parentObj;

    public GameObject[] arrLevelBoxObj;

    public UILabel descLabel;
    public UISprite boxSprite;
    public GameObject consumeObj;
    public UITexture consumeIconTexture;
    public UILabel consumeCountLabel;
    public GameObject lockObj;
    public GameObject freeOpenObj;

    /// <summary>
    /// The next box to open; it starts at 0 and rises by one after each successful open.
    /// </summary>
    private int m_nCurLevel;

    /// <summary>
    /// The highest free box earned this run, copied from GameScore in LoadData; -1 means none was
    /// earned.
    /// </summary>
    private int m_nGetLevelBox = -1;

    private readonly string[] m_arrBoxSpriteName = {
        "xiangzi1 204-183", "xiangzi2 204-183", "xiangzi3 204-183"
    };

    void Start() {
        LoadData();
    }

    void Update() {
    }

    public void OnClose() {
        Game.main.state = GameState.Finish;
        
        UIViewCtrl.GetLayer(UIViewLayerId.Main).stack.Pop(true);
    }

    private void LoadData() {
        m_nGetLevelBox = GameScore.main.levelBox;
        boxSprite.spriteName = m_arrBoxSpriteName[0];

        // With no free box earned, even box 0 shows its cost. The description takes the cost and
        // the 1-based box number.
        if(m_nGetLevelBox < 0) {
            freeOpenObj.SetActive(false);

            LevelBoxData data = CDataMngr.GetLevelBox(0);
            consumeObj.SetActive(true);
            lockObj.SetActive(true);

            if(data != null) {
                consumeIconTexture.GetComponent<TextureLoader>().Reload(data.m_sForceOpenConsume.data.iconID);
                consumeCountLabel.text = data.m_sForceOpenConsume.count.ToString();
                descLabel.text = string.Format(CDataMngr.GetString("UILevelBox_Text5"), data.m_sForceOpenConsume.count, 1);
            } else {
                Debug.LogError("下一个宝箱无效：id=0");
            }
        } else {
            freeOpenObj.SetActive(true);
            consumeObj.SetActive(false);
            lockObj.SetActive(false);

            descLabel.text = string.Format(CDataMngr.GetString("UILevelBox_Text4"), 1);
        }
    }

    public void OnOpenClick() {
        // Only indices 0 to 2 can be opened.
        if(m_nCurLevel > 2) return;

        LevelBoxData data = CDataMngr.GetLevelBox(m_nCurLevel);
        if(data == null) {
            Debug.LogError("找不到该级别宝箱：level=" + m_nCurLevel);
            return;
        }

        // Boxes above the earned level must be paid for. If payment fails, nothing opens and
        // m_nCurLevel stays the same, so the same box can be tried again.
        if(m_nCurLevel > m_nGetLevelBox) {
            if(!User.main.itemMngr.Consume(data.m_sForceOpenConsume)) {
                //如果当前宝石不够则需要充值
                ChargeMngr.main.PrepareCharge(ChargeMngr.ChargeFormat.E_PACKAGE);
                return;
            }
        }

        GameObject obj = arrLevelBoxObj[m_nCurLevel];
        obj.GetComponent<LevelBoxElement>().OpenBox(m_nCurLevel);

        // After the last configured box, every action widget is hidden and only the closing tip
        // remains, but m_nCurLevel still advances.
        if(m_nCurLevel >= CDataMngr.levelBoxCount - 1) {
            descLabel.text = string.Format(CDataMngr.GetString("Open_Box_Tip"));

            lockObj.SetActive(false);
            consumeObj.SetActive(false);
            freeOpenObj.SetActive(false);
        } else {
            int nNext = m_nCurLevel + 1;
            // Example: earned level 0 and box 0 just opened. nNext is 1, which exceeds 0, so box 1
            // shows its cost and the text says box 2.
            if(nNext > m_nGetLevelBox) {
                freeOpenObj.SetActive(false);
                consumeObj.SetActive(true);
                lockObj.SetActive(true);

                LevelBoxData d = CDataMngr.GetLevelBox(nNext);
                if(d != null) {
                    consumeIconTexture.GetComponent<TextureLoader>().Reload(d.m_sForceOpenConsume.data.iconID);
                    consumeCountLabel.text = d.m_sForceOpenConsume.count.ToString();
                    descLabel.text = string.Format(CDataMngr.GetString("UILevelBox_Text5"), d.m_sForceOpenConsume.count, nNext + 1);
                } else {
                    Debug.LogError("下一个宝箱无效：id=" + nNext);
                }
            } else {
                freeOpenObj.SetActive(true);
                lockObj.SetActive(false);
                consumeObj.SetActive(false);

                descLabel.text = string.Format(CDataMngr.GetString("UILevelBox_Text4"), nNext + 1);
            }

            boxSprite.spriteName = m_arrBoxSpriteName[nNext];
        }

        m_nCurLevel++;
    }
}
