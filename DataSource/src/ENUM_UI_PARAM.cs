/*
 * Internal UI parameter keys, numbered 0 to 6 in declaration order.
 */
using UnityEngine;

    enum ENUM_UI_PARAM
    {
		E_UI_SHOP_TAB_PAGE_INT ,
        E_UI_TREASURE_LAST_REFRESHTIME,
        E_UI_TREASURE_ITEMID1,
        E_UI_TREASURE_ITEMID2,
        E_UI_TREASURE_ITEMID3,
        E_UI_SUMMARY_STATE,
        E_UI_SELECTSCENE,
        }
