/*
 * A shop row component that shows one entry and acts on its button in one of three modes held in
 * m_nUIType: buying a shop item, upgrading an owned scene item, or opening a no-charge message.
 * Callers store the ids with SetShopItemInfo, SetChargeId or SetItemInfo and call SetUI, which
 * fixes the mode and fills the icons, labels, price, discount badge and level ticks. In upgrade
 * mode, Update checks the item every frame and shows the upgrade arrow and effect when the upgrade
 * is affordable and the level is below 7. After an upgrade click, RefreshUI rebuilds the row from
 * current item data through SetUI.
 */
using UnityEngine;
using DataSource;
using DataSource.Items;
using System;

public class ui_shopitem : MonoBehaviour {
    public GameObject sellitemicon_sprite; // 商品icon
	public GameObject money_sprite; // 货币icon
    public UISprite money_sprite_bg;
    public GameObject item_upgrade_arrow;
    public GameObject item_upgrade_effect;
    public UISprite cutoff_bg_sprite; // 八折背景
    public UILabel cutoff_label;
    public UILabel name_label; // 名称
    public UILabel text_label; // 文本
	public UILabel money_count; // 货的价格
    public GameObject buy_button;
    public UISprite[] level_sprite; // 四个小对勾
    
    /// <summary>
    /// Only SetUI writes this; OnClicked treats any value other than 0 and 2 as an upgrade.
    /// </summary>
    private int m_nUIType = 0; // 0: 购买货币 1: 升级物品 2: 钻石充值
    /// <summary>
    /// Shop entry id passed to User.main.BuyShopItem on a mode 0 click.
    /// </summary>
    private int m_nShopItemID;
    /// <summary>
    /// Scene item pid that Update and RefreshUI look for in CDataMngr.GetAllSceneItemPid; it also
    /// selects the upgrade controller.
    /// </summary>
    private string m_nItemID;
    /// <summary>
    /// Copied into a ChargeItem on a mode 2 click.
    /// </summary>
    private string m_strChargeId;

    /// <summary>
    /// SetUI gives the first nlevel ticks the light sprite and the rest the dark one.
    /// </summary>
    string level_dark = "an";
    string level_light = "liang";
    string[] m_money_index = new string[3] { "jinbi", "zuanshi", "rmb" };
    /// <summary>
    /// Price background sprite names: the max one at level 7 or above, the other below it.
    /// </summary>
    string item_max_level_index = "max";
    string item_notmax_level_index = "goumaidi";

	// Use this for initialization
	void Start () {
        if (buy_button)
        {
            // Assignment replaces any handler already on the button, so a click runs only
            // OnClicked.
            UIEventListener.Get(buy_button).onClick = OnClicked;
        }
	}
	
	// Update is called once per frame
	void Update () {
        // The check runs every frame, so the cues follow changes in the item's level and in the
        // owned consume count without a refresh call.
        if (m_nUIType == 1) // upgradeitem
        {
            string[] array = CDataMngr.GetAllSceneItemPid();
            for (int ktemp = 0; ktemp < array.Length; ktemp++)
            {
                if (array[ktemp] == m_nItemID)
                {
                    Item item = User.main.itemMngr.Find(array[ktemp]);
                    if (item == null)
                    {
                        // An item that is not owned has nothing to upgrade, so both cues are
                        // hidden.
                        item_upgrade_arrow.SetActive(false);
                        item_upgrade_effect.SetActive(false);
                        continue;
                    }
                    int level = item.level;
                    string consumePid = item.upgradeConsume.pid;
                    int nConsumCount = item.upgradeConsume.count;

                    // Example: a consume count of 30, with 45 owned at level 3, shows the cues; 29
                    // owned or level 7 hides them. A negative count always hides them.
                    if (nConsumCount <= User.main.itemMngr.Count(consumePid) && (nConsumCount >= 0) && (level < 7))
                    {
                        item_upgrade_arrow.SetActive(true);
                        item_upgrade_effect.SetActive(true);
                    }
                    else
                    {
                        item_upgrade_arrow.SetActive(false);
                        item_upgrade_effect.SetActive(false);
                    }
                }
            }
        }
        else
        {
            // Modes other than upgrade never show the upgrade cues.
            item_upgrade_arrow.SetActive(false);
            item_upgrade_effect.SetActive(false);
        }
	}

	private void OnClicked(GameObject button) {
        if (m_nUIType == 0)
        {
            bool ret = User.main.BuyShopItem(m_nShopItemID);
            Debug.Log("---buy money shop ret = " + ret.ToString());
            if (ret)
            {
            }
            else
            {
                // When the purchase fails, the click handler of the shop's second button is called
                // directly, as if that button had been clicked.
                shop_ui sui = GameObject.FindObjectOfType<shop_ui>();
                if (sui != null)
                {
                    UIEventListener.Get(sui.buttons[1]).onClick(sui.buttons[1]);
                }
            }
        }
        else if (m_nUIType == 2)
        {
            // The charge mode only builds the ChargeItem and opens the common message window of
            // type NO_CHARGE.
            ChargeItem ci = new ChargeItem();
            ci.m_nChargeId = m_strChargeId;
            ci.m_nChargeType = ChargeType.E_TYPE_ITEM;
            PopWindowMngr.main.ShowComMessage(UIViewId.UICommonMsg, UICommonMsg.UICommonMsgType.NO_CHARGE);
        }
        else
        {
            // The row is refreshed before the result is checked, so it shows the current data
            // whether or not the upgrade succeeded.
            bool ret = User.main.itemMngr.GetSceneItemUpgradeController(m_nItemID).Execute();
            RefreshUI();
            Debug.Log("---item upgrade ret = " + ret.ToString());
            if (!ret)
            {
                // A failed upgrade shows the Shop_Clew04 text in a box that has only an OK button.
                User.main.MessageBox(CDataMngr.GetString("Shop_Clew04"), MessageBoxType.Ok);
            }
        }
	}

    /// <summary>
    /// Rebuilds the row in upgrade mode from the current state of the item whose pid matches
    /// m_nItemID.
    /// </summary>
    void RefreshUI()
    {
        string[] array = CDataMngr.GetAllSceneItemPid();
        for (int ktemp = 0; ktemp < array.Length; ktemp++)
        {
            if (array[ktemp] == m_nItemID)
            {
                Item item = User.main.itemMngr.Find(array[ktemp]);
                // Find returns null for an unowned item (as Update allows); such an entry is left
                // as it is.
                if (item == null)
                {
                    continue;
                }
                Item nextLevelItem = item.nextLevelItem;
                string effectStr = string.Empty;
                string moneyID = string.Empty;
                // level_item - text
                if (item.level >= 7)
                {
                    // At the maximum level there is no next cost, so moneyID stays empty and SetUI
                    // keeps the current money icon.
                    effectStr = EffectTextMaker.GetMaxEffectString(item.text, item.sceneItemData.effect.op, item.sceneItemData.effect.value);
                    moneyID = string.Empty;
                }
                else
                {
                    moneyID = item.sceneItemData.upgradeConsume.pid;
                    if(nextLevelItem != null) 
                    {
                        // The effect gain to the next level is rounded to one decimal place.
                        // Example: 12.37 minus 10 gives 2.37, which is shown as 2.4.
                        float f1 = nextLevelItem.sceneItemData.effect.value - item.sceneItemData.effect.value;
                        float f2 = (float)Math.Round(f1, 1);
                        effectStr = EffectTextMaker.GetNotMaxEffectString(item.text, item.sceneItemData.effect.op, item.sceneItemData.effect.value, f2);
                    }
                    else
                    {
                        // for error value in table
                        effectStr = string.Format(CDataMngr.GetString(item.text), item.sceneItemData.effect.value, "???");
                    }
                }
                // The upgrade consume count is passed as the price text, and mode 1 is passed so
                // that the level ticks are shown.
                SetUI(item.icon, moneyID, item.name, effectStr, item.sceneItemData.upgradeConsume.count.ToString(), item.level, 1);
            }
        }
    }

    public void SetShopItemInfo(int nShopItemID)
    {
        m_nShopItemID = nShopItemID;
    }
    public void SetChargeId(string strChargeId) 
    {
        m_strChargeId = strChargeId;
    }
    public void SetItemInfo(string pid) 
    {
        m_nItemID = pid;
    }

    /// <summary>
    /// Must be called before the first click or Update, because it is what sets the mode. An empty
    /// strMoneypid leaves the money icon unchanged.
    /// </summary>
    public void SetUI(string strSellitemicon, string strMoneypid, 
                      string strName, string strText, string strMoneycount, int nlevel, int nUIType) 
    {
        // ui_type
        m_nUIType = nUIType;
        // sell_icon
        if (sellitemicon_sprite) 
        {
            // Example: "icon" is loaded as "icon.png", while "icon.png" is used as it is.
            string strIconPath = strSellitemicon.Contains(".png") ? strSellitemicon : strSellitemicon + ".png";
            sellitemicon_sprite.GetComponent<TextureLoader>().Reload(strIconPath);
        }
        // money_icon
        if (money_sprite && strMoneypid.CompareTo(string.Empty) != 0) {
            ItemData money = CDataMngr.GetItemData(strMoneypid);
            if (money != null)
            {
                string strIconPath = money.iconID.Contains(".png") ? money.iconID : money.iconID + ".png";
                money_sprite.GetComponent<TextureLoader>().Reload(strIconPath);
            }
            else
            {
                Debug.LogWarning("shop:set ui not find money data");
            }
        }
        // name
        if (name_label)
        {
            // Level 0 shows the name alone; "Sword" at level 3 becomes "Sword    Lv.3".
            if (nlevel == 0)
            {
                name_label.text = strName;
            }
            else
            {
                string temp = "    Lv." + nlevel.ToString();
                name_label.text = strName + temp;
            }
        }
        // text_dec
        if (text_label)
        {
            text_label.text = strText;
        }
        // money_count_text
        if (money_count)
        {
            money_count.text = strMoneycount;
        }
        // cutoff_bg && cutoff_text
        if (m_nUIType == 0) // buymoney 
        {
            cutoff_label.enabled = true;
            cutoff_bg_sprite.enabled = true;
        }
        else // upgrade_item || buycharge
        {
            cutoff_label.enabled = false;
            cutoff_bg_sprite.enabled = false;
        }
        // buy_money_count
        if (nlevel >= 7)
        {
            buy_button.GetComponent<Collider>().enabled = false;
            money_count.enabled = false;
            money_sprite.SetActive(false);
            money_sprite_bg.spriteName = item_max_level_index;
        }
        else
        {
            buy_button.GetComponent<Collider>().enabled = true;
            money_count.enabled = true;
            money_sprite.SetActive(true);
            money_sprite_bg.spriteName = item_notmax_level_index;
        }
        // level_sprite_icon
        if (level_sprite != null) 
        {
            // Example with four ticks: level 2 lights the first two and darkens the other two, and
            // level 7 lights all four. Outside upgrade mode every tick is hidden.
            for (int i = 0; i < level_sprite.Length; ++i)
            {
                if (m_nUIType == 1)
                {
                    level_sprite[i].gameObject.SetActive(true);
                    if (i < nlevel)
                    {
                        level_sprite[i].spriteName = level_light;
                        level_sprite[i].MakePixelPerfect();
                    }
                    else
                    {
                        level_sprite[i].spriteName = level_dark;
                        level_sprite[i].MakePixelPerfect();
                    }
                }
                else
                {
                    level_sprite[i].gameObject.SetActive(false);
                }
            }
        }
    }
}
