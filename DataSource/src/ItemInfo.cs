/*
 * Shows one item's icon, its localized name and a count in UI widgets.
 */
using UnityEngine;
using DataSource;

public class ItemInfo : MonoBehaviour {
    public UILabel nameLabel;
    public UITexture iconTexture;
    public UILabel countLabel;

    void Start() {
    }

    void Update() {
    }

    public void SetItemInfo(string strPid) {
        ItemData id = CDataMngr.GetItemData(strPid);
        // Items with no data or no icon id are skipped entirely, so the object keeps whatever
        // active state it already had.
        if(id == null || string.IsNullOrEmpty(id.iconID)) return;

        iconTexture.GetComponent<TextureLoader>().Reload(id.iconID);
        nameLabel.text = CDataMngr.GetString(id.nameIndex);
        iconTexture.gameObject.SetActive(true);
        gameObject.SetActive(true);
    }

    public void SetCount(int nCount) {
        // countLabel is optional; without it, counts are ignored.
        if(countLabel == null) return;

        countLabel.text = nCount.ToString();
    }
}
