using UnityEngine;

/// <summary>
/// Every view has an explicit value from 1 to 14, so members can be reordered without renumbering.
/// </summary>
public enum UIViewId
{
    /// <summary>
    /// None is 0, so an unset view id never equals a real view.
    /// </summary>
    None = 0,
    /// <summary>
    /// 遮罩。
    /// </summary>
    UIMaskShow = 1,

    /// <summary>
    /// 取消遮罩。
    /// </summary>
    UIMaskHide = 2,

    /// <summary>
    /// 黑雾。
    /// </summary>
    UIBlackFog = 3,

    /// <summary>
    /// 网络异常提示。
    /// </summary>
    UINetConnectPrompt = 4,

    /// <summary>
    /// 系统提示。
    /// </summary>
    UISystemNotice = 5,

    /// <summary>
    /// 精英宝箱。
    /// </summary>
    UILevelBox = 6,

    /// <summary>
    /// 限时特惠-包包。
    /// </summary>
    UIPackage = 7,

    /// <summary>
    /// 随机关卡的Loading页面。
    /// </summary>
    UILevelLoading = 8,

    /// <summary>
    /// 登陆豪礼。
    /// </summary>
    UILogonAward = 9,

    /// <summary>
    /// 网络加载界面
    /// </summary>
    UINetLoading = 10,

    /// <summary>
    /// 通用钻石消耗提示框。
    /// </summary>
    UIComMoneyMessage = 11,

    /// <summary>
    /// 确认发送短信框
    /// </summary>
    UIPaySms = 12,

    /// <summary>
    /// 简单选择框 
    /// </summary>  
    UICommonMsg = 13,

    /// <summary>
    /// 登陆界面
    /// </summary>
    UILogin = 14
}
