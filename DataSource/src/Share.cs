/*
 * Connects Unity to Android for sharing. Each share method gets UnityPlayer.currentActivity
 * through JNI and calls a Java method with title, description, link and the snapshot path. On the
 * first Update it starts a coroutine that captures a screen region sized from the screen and
 * Anchor's Y scale, writes it as a PNG to persistentDataPath/share.png, and asks a Java utility
 * class to save it to the SD card. App availability is read directly with CheckAppIsAviliable, and
 * OnAppCheckResult parses comma-separated results and raises the static OnShareAppCheckResult
 * event. Share success and failure callbacks show a message box; success also logs in and notifies
 * the server.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Share : MonoBehaviour
{
    const bool SHARE_TEST = true;

    //截屏图片保存路径
    string SNAPSHOT_PATH = string.Empty;

    //分享信息
    string SHARE_TITLE = string.Empty;
    string SHARE_DESC = string.Empty;
    string SHARE_TARGET_URL = string.Empty;

    public UIWidget                 Widget;
    public GameObject               Anchor;

    private bool                    m_bCapture;

    /// <summary>
    /// The share panels index their icon arrays by this order, so reordering or inserting entries
    /// needs matching changes to those arrays.
    /// </summary>
    public static readonly string[] PACKAGE_NAME = new string[]{
        "com.renren.mobile.android",
        "com.sina.weibo",
        "com.tencent.mm",
        "com.tencent.WBlog",
        "com.tencent.mobileqq",
        "im.yixin"
    };

    /// <summary>
    /// Static, so subscribers outlive a Share instance and must unsubscribe themselves, as the
    /// panels do in OnDestroy.
    /// </summary>
    public static event Action<string, string> OnShareAppCheckResult = null;

    void Start()
    {
        // Unity runs Start before the first Update, so the path is set before the capture in
        // Update uses it.
        SNAPSHOT_PATH = Application.persistentDataPath + "/share.png";
    }

    // Update is called once per frame
	void Update()
    {
        // The flag starts false, so exactly one capture is started, on the first frame this
        // component updates.
        if (!m_bCapture)
        {
            TestCapture(SNAPSHOT_PATH);
            m_bCapture = true;
        }
	}

    #region 分享函数

    //分享到朋友圈
    public void ShareToFriendsCircle(string strTitle, string strDesc, string strTargetUrl)
    {
        // The Java class and activity handles are released by the using blocks; the string passed
        // to Call must match a method name on the activity.
        using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                obj_Activity.Call("ShareToFriendsCircle", strTitle, strDesc, strTargetUrl, SNAPSHOT_PATH);
            }
        }
    }

    //分享到朋友圈
    public void ShareToFriendsCircleWebpage(string strTitle, string strDesc, string strTargetUrl)
    {
        using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                // The Java method called here is named ShareToFriendCircleWebPage, which differs
                // from the C# method name.
                obj_Activity.Call("ShareToFriendCircleWebPage", strTitle, strDesc, strTargetUrl, SNAPSHOT_PATH);
            }
        }
    }

    //分享到人人网
    public void ShareToRenRen(string strTitle, string strDesc, string strTargetUrl)
    {
        using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                obj_Activity.Call("ShareToRenRen", strTitle, strDesc, strTargetUrl, SNAPSHOT_PATH);
            }
        }
    }

    //保存截屏文件至SDCT卡
    public void SaveCaptureToSDCard()
    {
        // Uses a separate Java class through a static call and passes only the snapshot path.
        using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.renledor.xiaoqi.XiaoQiUtil"))
        {
            cls_UnityPlayer.CallStatic("SaveImgFromPathToSDCard", SNAPSHOT_PATH);
        }
    }

    //分享到QQ空间
    public void ShareToQQZone(string strTitle, string strDesc, string strTargetUrl)
    {
        using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                obj_Activity.Call("ShareToQQZone", strTitle, strDesc, strTargetUrl, SNAPSHOT_PATH);
            }
        }
    }

    //分享到新浪微博
    public void ShareToSinaWeibo(string strTitle, string strDesc, string strTargetUrl)
    {
        using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                obj_Activity.Call("ShareToSinaWeibo", strTitle, strDesc, strTargetUrl, SNAPSHOT_PATH);
            }
        }
    }

    //分享到腾讯微博
    public void ShareToTencentWeibo(string strTitle, string strDesc, string strTargetUrl)
    {
        using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                obj_Activity.Call("ShareToTencentWeibo", strTitle, strDesc, strTargetUrl, SNAPSHOT_PATH);
            }
        }
    }

    //易信
    public void ShareToYiXin(string strTitle, string strDesc, string strTargetUrl)
    {
        using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                obj_Activity.Call("ShareToYiXin", strTitle, strDesc, strTargetUrl, SNAPSHOT_PATH);
            }
        }
    }

    public void ShareToYiXinWebPage(string strTitle, string strDesc, string strTargetUrl)
    {
        using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                obj_Activity.Call("ShareToYiXinWebPage", strTitle, strDesc, strTargetUrl, SNAPSHOT_PATH);
            }
        }
    }
    #endregion

    #region 截屏
    //截取屏幕
    public IEnumerator CaptureScreenshot(Rect rect, string strFileName)
    {
        // The first yield moves to the next frame, and WaitForEndOfFrame makes ReadPixels run
        // after that frame has finished rendering.
        yield return null;
        yield return new WaitForEndOfFrame();
        // The rect width and height are truncated to int, and the texture has no mipmaps.
        Texture2D texture = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.ARGB32, false);
        // The rect is in screen pixels measured from the bottom left, and the pixels are copied to
        // the texture's origin.
        texture.ReadPixels(rect, 0, 0);
        texture.Apply();
        byte[] bytes = texture.EncodeToPNG();
        // Overwrites any earlier snapshot, and the SD card copy is only requested after the file
        // is written.
        System.IO.File.WriteAllBytes(strFileName, bytes);
        
        SaveCaptureToSDCard();
    }
    public void TestCapture(string strPath)
    {
        // For a 1080x1920 screen with Anchor Y scale 1: width = 1080*443/510 ≈ 938.1, height =
        // 1920*617/907 ≈ 1306.1, left = 1080*34/510 = 72, and top = 1920 − 1306.1 − 84.7 ≈ 529.2.
        // Since rect y counts from the bottom, "top" is the lower edge, leaving about 84.7 pixels
        // above the capture.
        float width = Screen.width * 443f / 510f;
        float height = (Screen.height * 617f / 907f) * Anchor.transform.localScale.y;
        float left = Screen.width * 34f / 510f;
        float top = Screen.height - height - (Screen.height * 40f / 907f) * Anchor.transform.localScale.y;

        Debug.Log("dis=" + (int)(Screen.height * 40f / 907f));
        Debug.Log("y=" + top + "width=" + width + " height=" + height + " screen width=" + Screen.width + " screen height=" + Screen.height);

        StartCoroutine(CaptureScreenshot(new Rect(left, top, width, height), strPath));
    }
    #endregion

    #region 验证应用是否安装
    //验证应用是否安装
    public int CheckAppIsAviliable(string strPackageName)
    {
        // An empty name returns 0 without a JNI call; otherwise the result is whatever the
        // activity's nAppAviliable field holds after IsAviliable runs, and callers treat 1 as
        // available.
        int nResult = 1;
        if (strPackageName == string.Empty)
            return 0;

        using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                obj_Activity.Call("IsAviliable", strPackageName);
                nResult = obj_Activity.Get<int>("nAppAviliable");
            }
        }

        return nResult;
    }

    public void OnAppCheckResult(string strResult)
    {
        // For "com.sina.weibo,true" the package is "com.sina.weibo" and the result is "true";
        // fewer than two parts is ignored, and parts after the second are dropped.
        string [] arrInfo = strResult.Split(new char[]{','}) ;
        if (arrInfo.Length < 2)
            return;

        string strPackageName = arrInfo[0];
        string strAppRes = arrInfo[1];

        if (null != OnShareAppCheckResult)
            OnShareAppCheckResult(strPackageName, strAppRes);
    }
    #endregion

    public void OnShareSuccess(string strMsg)
    {
        Debug.Log("share success>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>" + strMsg);
        // Each success adds another AutoLogin, and its callback sends the share notification only
        // if login succeeds.
        AutoLogin autoLogin = gameObject.AddComponent<AutoLogin>();
        if (null != autoLogin)
        {
            autoLogin.Login(LoginCallback);
        }

        GameObject msgBox = GameObject.Find("comMessageBox");
        if (null != msgBox)
        {
            // When a comMessageBox object exists, its CommonMessagebox is given null for both
            // callbacks before the result message is shown.
            msgBox.GetComponent<CommonMessagebox>().RegCallBack(null, null);
        }

        User.main.MessageBox("分享成功", 2);
    }

    public void OnShareFailed(string strMsg)
    {
        Debug.Log("share failed>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>" + strMsg);

        GameObject msgBox = GameObject.Find("comMessageBox");
        if (null != msgBox)
        {
            msgBox.GetComponent<CommonMessagebox>().RegCallBack(null, null);
        }

        User.main.MessageBox("分享失败："+strMsg, 2);
    }

    void LoginCallback(bool bLogin)
    {
        if (bLogin)
        {
            // The notification carries a fresh, unfilled data object; only the message type is set
            // by the send call.
            NetMsg.C2GSShareNotifyData notify = new NetMsg.C2GSShareNotifyData();
            User.main.SendData(notify, (int)NetMsg.MsgType.C2GS_SHARE_NOTIFY);
        }
    }
}
