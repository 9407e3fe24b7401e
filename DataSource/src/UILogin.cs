/*
 * Drives the login screen. Start closes the game-loading overlay, hides the channel login button
 * for the "quakegame" channel, and shows and labels it for channel360. LoginChannel hands off to
 * the channel SDK, and LoginReturn treats the result "0" as success, hiding the main layer and
 * starting the server login through UINetMsg.
 */
using UnityEngine;

public class UILogin : MonoBehaviour
{
    public UILabel textLoginLabel;
    public GameObject channelLoginObj;

    public void LoginChannel()
    {
        string channelName = DataSource.CDataMngr.GetConfig().ChannelName;
        if (channelName == DataSource.ChannelName.channel360)
        {
            Qihoo360SDK.Login();
            return;
        }
    }

    public void LoginNormal()
    {
        // Skips the SDK by passing LoginReturn the success code directly, then clears the top
        // layer.
        LoginReturn("0");
        UIViewCtrl.GetLayer(UIViewLayerId.Top).Show(UIViewId.None);
        return;
    }

    public void LoginReturn(string result)
    {
        if (result == "0")
        {
            UIViewCtrl.GetLayer(UIViewLayerId.Main).Show(UIViewId.None);
            UINetMsg.main.GameLogin();
        }
        else
        {
            Debug.Log(">>>>>>>>>>登录失败");
        }
    }
    // Use this for initialization
    void Start()
    {
		UIAssetLoading.main.EndLoading (UIAssetLoading.LoadingType.GameLoading);

        string channelName = DataSource.CDataMngr.GetConfig().ChannelName;
        if (channelName == "quakegame")
        {
            channelLoginObj.SetActive(false);
        }
        else if (channelName == DataSource.ChannelName.channel360)
        {
            channelLoginObj.SetActive(true);
            textLoginLabel.text = "360登录";
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
