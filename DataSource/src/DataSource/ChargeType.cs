using UnityEngine;

namespace DataSource
{
    /// <summary>
    /// 计费类型
    /// </summary>
    public enum ChargeType
    {
        /// <summary>
        /// E_TYPE_NONE is -1, so a zero default means E_TYPE_ITEM.
        /// </summary>
        E_TYPE_NONE = -1,           //无计费类型
        E_TYPE_ITEM = 0,           //购买道具资源
        E_TYPE_ROLE = 1,           //购买角色
        E_TYPE_PACKAGE = 2,           //购买礼包
    }
}
