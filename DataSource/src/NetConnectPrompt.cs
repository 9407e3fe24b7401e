/*
 * Handles the prompt shown when the connection fails. The player can retry the connection or
 * continue in single-player mode. The login callback closes the prompt on success or shows rootObj
 * again on failure.
 */
using UnityEngine;


public class NetConnectPrompt : MonoBehaviour
{

    public GameObject rootObj;

    public string GameSceneName = "Demo";

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void LoginCallBack(bool bLogin)
    {
        if (bLogin)
        {

			Debug.Log ("login callback:" + bLogin);

			User.main.ClientType = (int)User.ClientTypeEnum.ENTER_NET_MODE;
			// Pops the top layer's view stack to close the prompt after a successful login.
			UIViewCtrl.GetLayer(UIViewLayerId.Top).stack.Pop (true);

		}
        else
        {
            rootObj.SetActive(true);
        }
    }
    public void ReconnectOnClick()
    {
		UIViewCtrl.GetLayer (UIViewLayerId.Top).Show (UIViewId.None);
        UINetMsg.main.Reconnect(); 
    }

    public void ContinueOnClick()
    {
        // The client type is switched to single mode before loading ends, so the game starts
        // without a network connection.
        User.main.ClientType = (int)User.ClientTypeEnum.ENTER_SINGLE_MODE;
		UIViewCtrl.GetLayer (UIViewLayerId.Top).Show (UIViewId.None);

        //进到没有链接网络的游戏状态中
        UIAssetLoading.main.EndLoading(UIAssetLoading.LoadingType.GameLoading);

    }

}
