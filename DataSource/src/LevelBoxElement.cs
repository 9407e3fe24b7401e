/*
 * Opens one level box and grants its reward. OpenBox looks up the box data for a level and swaps
 * the unknown placeholder for the reward display. Depending on the data's type code, it then adds
 * items, unlocks a role or adds experience, showing the matching icon and amount.
 */
using UnityEngine;
using System;
using DataSource;
using DataSource.Items;

public class LevelBoxElement : MonoBehaviour {
    public UITexture rewardIconTexture;
    public UILabel rewardCountLabel;

    public GameObject rewardObj;
    public GameObject unknowObj;

    public int vipCostCount;

    public PrefabLink effectLink;

    private int m_nLevel;
    private int m_nCurLevel = -1;

    private readonly string[] arrBoxSpriteName = {
        "activity", "activity", "activity"
    };

    void Start() {
        m_nCurLevel = GameScore.main.levelBox;
    }

    void Update() {
    }

    public void OpenBox(int nLevel) {
        LevelBoxData lv = CDataMngr.GetLevelBox(nLevel);
        if(lv == null) {
            Debug.LogError("找不到该级别宝箱：level=" + nLevel);
            return;
        }

        if(effectLink != null) effectLink.loaded = true;
        
        unknowObj.SetActive(false);
        rewardObj.SetActive(true);

        int index = 0;
        // Random.Range with ints excludes the upper bound, so this picks any index of the list.
        if(lv.m_ValueList.Count > 0)
            index = UnityEngine.Random.Range(0, lv.m_ValueList.Count);

        Debug.Log("lv box type=" + lv.m_nType + " item=" + lv.m_strItem);

        // Type 0 grants items, 1 a role and 2 experience; any other type shows the reward panel
        // without filling it.
        if(lv.m_nType == 0) {
            ItemData item = CDataMngr.GetItemData(lv.m_strItem);
            if(item != null) {
                TextureLoader t = rewardIconTexture.GetComponent<TextureLoader>();
                if(t != null) t.Reload(item.iconID);
            }

            // The amount comes from the randomly chosen entry; for values {5, 10, 20}, each amount
            // is equally likely.
            int nCnt = lv.m_ValueList[index];
            rewardCountLabel.text = nCnt.ToString();            

            User.main.itemMngr.Add(new ItemPair(item.pid, nCnt));
        } else if(lv.m_nType == 1) {
            Role r = User.main.GetRole(lv.m_strItem);
            if(r == null) {
                Debug.LogError("等级宝箱开出不合法的角色：roleid=" + lv.m_strItem.ToString());
                return;
            }

            if(r.valid) {
                //该宝箱开出已拥有的物品则再开一次
                Debug.Log("玩家已有该角色。。。");
                OpenBox(nLevel);
                return;
            } else {
                // A role that is not yet valid is granted through UpgradeWithoutConsume, and the
                // count label is hidden because a role has no amount.
                TextureLoader t = rewardIconTexture.GetComponent<TextureLoader>();
                if(t != null) t.Reload(r.data.m_nIconID);
                rewardCountLabel.gameObject.SetActive(false);

                User.main.GetRole(lv.m_strItem).UpgradeWithoutConsume();
            }                
        } else if(lv.m_nType == 2) {
            TextureLoader t = rewardIconTexture.GetComponent<TextureLoader>();
            // Type 2 always shows the experience icon and adds the chosen amount to the user's
            // experience.
            if(t != null) t.Reload("icon/exp.png");

            int nCnt = lv.m_ValueList[index];
            rewardCountLabel.text = nCnt.ToString();

            User.main.info.AddExp(nCnt);
        }
    }
}
