/*
 * Central point for charge and payment prompts, reached through the static main instance.
 * MoneyNotEnoughPrompt and PrepareCharge open a money dialog, a shop tab or the package view, and
 * store the ok/cancel callbacks. ImmediateCharge stores a ChargeItem and opens the pay view
 * (UIPaySms). SuccessReturn grants the stored item's rewards according to its charge type and then
 * fires the ok callback, while FailedReturn fires the cancel callback. Only one message, one
 * purchase and one callback pair are held at a time, so each new prompt replaces the previous
 * prompt's state.
 */
using DataSource.Items;
using UnityEngine;

public class ChargeMngr : MonoBehaviour
{
    public delegate void UICancelFunc();

    public delegate void UIOKFunc();

    public enum ChargeFormat
    {
        E_SHOP_GOLD,
        E_SHOP_DIAMOND,
        E_PACKAGE
    };

    /// <summary>
    /// Money shortfall built by MoneyNotEnoughPrompt or passed to ChargePrompt; its type stays
    /// Invalid when the cost pid is neither diamond nor gold.
    /// </summary>
    private DataSource.ChargeMoney m_chargeMoney;
    /// <summary>
    /// Purchase set by ImmediateCharge and read by SuccessReturn to decide what to grant; nothing
    /// here clears it after a grant.
    /// </summary>
    private DataSource.ChargeItem m_chargeItem;

    private static ChargeMngr m_instance = null;
    private string m_strMsg = string.Empty;
    /// <summary>
    /// Single-slot callbacks that each prompt overwrites; SuccessReturn and FailedReturn clear
    /// their own slot after calling it, so each fires at most once through them.
    /// </summary>
    private UIOKFunc m_okCallBack = null;
    private UICancelFunc m_cancelCallBack = null;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    //外部获取方法
    public UIOKFunc uiOkCallBack
    {
        get { return m_okCallBack; }
    }

    public UICancelFunc uiCancelCallBack
    {
        get { return m_cancelCallBack; }
    }
    public string message
    {
        get { return m_strMsg; }
    }
    public DataSource.ChargeItem chargeItem
    {
        get { return m_chargeItem; }
    }

    //指定金额不足
    public void MoneyNotEnoughPrompt(string strMsg, ItemPair costPair, UIOKFunc okCallBack = null,
        UICancelFunc cancelCallBack = null)
    {
        // Stored before the view is shown so the dialog's Start can read it through the message
        // property.
        m_strMsg = strMsg;
        m_chargeMoney = new DataSource.ChargeMoney();
        m_chargeMoney.m_moneyType = DataSource.MoneyType.Invalid;
        m_chargeMoney.m_nCount = costPair.count;

        // Example: costPair ("Money_Gold", 300) gives money type Game with count 300, and any
        // other pid keeps Invalid.
        if (costPair.pid == "Money_Diamond")
            m_chargeMoney.m_moneyType = DataSource.MoneyType.RMB_INSTEAD;
        else if (costPair.pid == "Money_Gold")
            m_chargeMoney.m_moneyType = DataSource.MoneyType.Game;

        UIViewCtrl.GetLayer(UIViewLayerId.Top).Show(UIViewId.UIComMoneyMessage);
        m_okCallBack = okCallBack;
        m_cancelCallBack = cancelCallBack;
    }

    //付费提示
    public void ChargePrompt(DataSource.ChargeMoney chargeMoney = null)
    {
        if (chargeMoney != null)
        {
            m_chargeMoney = chargeMoney;
        }
    }

    public void PrepareCharge(ChargeFormat format, UIOKFunc okCallBack = null, UICancelFunc cancelCallBack = null)
    {
        // Callbacks are cleared before navigating and set only at the end, so nothing opened
        // during the switch can reach the previous prompt's callbacks.
        m_okCallBack = null;
        m_cancelCallBack = null;

        switch (format)
        {
            case ChargeFormat.E_SHOP_GOLD:
            {
                // The shop tab to select is handed over through LocalData, keyed by the shop
                // tab-page parameter, before navigating to "/shop".
                LocalData data = new LocalData(ENUM_UI_PARAM.E_UI_SHOP_TAB_PAGE_INT);
                data.SetInt((int)shop_ui.TabDefine.E_GOLD_PAGE);
                SingleBehaviour<UINavigation>.main.Open("/shop");
                break;
            }
            case ChargeFormat.E_SHOP_DIAMOND:
            {
                LocalData data = new LocalData(ENUM_UI_PARAM.E_UI_SHOP_TAB_PAGE_INT);
                data.SetInt((int)shop_ui.TabDefine.E_DIAMOND_PAGE);
                SingleBehaviour<UINavigation>.main.Open("/shop");
                break;
            }
            case ChargeFormat.E_PACKAGE:
            {
                UIViewCtrl.GetLayer(UIViewLayerId.Top).Show(UIViewId.UIPackage);
                break;
            }
            default:
                break;
        }

        m_okCallBack = okCallBack;
        m_cancelCallBack = cancelCallBack;
    }

    public void ImmediateCharge(DataSource.ChargeItem chargeItem)
    {
        // SuccessReturn later reads this item to pick the rewards to grant.
        m_chargeItem = chargeItem;
        UIViewCtrl.GetLayer(UIViewLayerId.Top).Show(UIViewId.UIPaySms);
    }

    public void SuccessReturn(string id)
    {
        if (m_chargeItem != null)
        {
            // An empty id accepts whatever purchase is pending; a non-matching id grants nothing
            // and leaves the ok callback pending.
            if ((id == m_chargeItem.m_nChargeId) || (id == string.Empty))
            {
                Debug.Log("付费类型：" + m_chargeItem.m_nChargeType);
                switch (m_chargeItem.m_nChargeType)
                {
                    case DataSource.ChargeType.E_TYPE_ITEM:
                    {
                        DataSource.ChargeData chargeData = DataSource.CDataMngr.GetChargeDataByID(m_chargeItem.m_nChargeId);
                        if (chargeData != null)
                            User.main.itemMngr.Add(new ItemPair(chargeData.m_strGainId, chargeData.m_nGainCount));
                    }
                    break;
                    case DataSource.ChargeType.E_TYPE_PACKAGE:
                    {
                        DataSource.ChargeData chargeData = DataSource.CDataMngr.GetChargeDataByID(m_chargeItem.m_nChargeId);
                        if (chargeData != null)
                        {
                            DataSource.PackageData packageData =
                                DataSource.CDataMngr.GetPackageByID(chargeData.m_strGainId);
                            if (packageData != null)
                            {
                                // Type 0 adds an item with m_nValue as its count, 1 unlocks the
                                // named role if it is not yet valid, and 2 adds m_nValue
                                // experience; other types are skipped.
                                foreach (DataSource.PackageItem it in packageData.m_sItems)
                                {
                                    if (it.m_nType == 0)
                                    {
                                        User.main.itemMngr.Add(new ItemPair(it.m_strItem, it.m_nValue));
                                    }
                                    else if (it.m_nType == 1)
                                    {
                                        DataSource.Role role = User.main.GetRole(it.m_strItem);
                                        if (role != null)
                                        {
                                            if (role.valid == false)
                                            {
                                                role.UpgradeWithoutConsume();
                                            }
                                        }
                                    }
                                    else if (it.m_nType == 2)
                                    {
                                        User.main.info.AddExp(it.m_nValue);
                                    }
                                }

                                //判断是否限时礼包
                                if (packageData.m_nLimitType == 0 || packageData.m_nLimitType == 1 || packageData.m_nLimitType == 2)
                                {
                                    // Limit types 0, 1 and 2 are recorded as bought in the user's
                                    // package record; packages with other limit types are not
                                    // recorded.
                                    User.main.packageBuyRecord.RecordBuyPackage(packageData.m_strPackageID);
                                }
                            }
                        }
                    }
                    break;
                    case DataSource.ChargeType.E_TYPE_ROLE:
                    {
                        DataSource.ChargeData chargeData =
                            DataSource.CDataMngr.GetChargeDataByID(m_chargeItem.m_nChargeId);
                        if (chargeData != null)
                        {
                            DataSource.Role role = User.main.GetRole(chargeData.m_strGainId);
                            if (role != null)
                            {
                                // A role that is already valid is left unchanged, so buying an
                                // owned role grants nothing extra.
                                if (role.valid == false)
                                {
                                    role.UpgradeWithoutConsume();
                                }
                            }
                        }
                    }
                    break;
                    default:
                    {
                        //default do nothing
                    }
                    break;
                }

                // The ok callback runs only after the rewards are granted, and is then cleared.
                if (m_okCallBack != null)
                {
                    m_okCallBack();
                    m_okCallBack = null;
                }
            }
        }
    }

    public void FailedReturn(string id)
    {
        // The id is not checked, so any failure report fires and clears the pending cancel
        // callback.
        if (m_cancelCallBack != null)
        {
            m_cancelCallBack();
            m_cancelCallBack = null;
        }
    }

    private void OkCallBackFunc()
    {
        // Requires m_chargeItem to be set; passing its own id makes the id match in SuccessReturn
        // succeed.
        SuccessReturn(m_chargeItem.m_nChargeId);
    }

    private void CancelCallBackFunc()
    {
    }

    public static ChargeMngr main
    {
        get
        {
            // Found lazily with FindObjectOfType and then cached; if no instance is in the scene
            // it stays null and the search repeats on the next access.
            if (m_instance == null)
            {
                m_instance = FindObjectOfType<ChargeMngr>();
            }

            return m_instance;
        }
    }
}
