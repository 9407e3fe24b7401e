/*
 * Shows a confirmation popup whose kind is read once from PopWindowMngr on Start, and ShowMsg sets
 * the label text for that kind. OK quits the application or opens the scene-change page, depending
 * on the kind, and both buttons close the top UI layer by showing no view.
 */
using UnityEngine;

public class UICommonMsg : MonoBehaviour
{
    public enum UICommonMsgType
    {
        QUIT_GAME,
		NO_CHARGE,
		NO_MAP,
    }

    public UILabel msgLabel;
    private UICommonMsgType msgType = UICommonMsgType.NO_CHARGE;
	void Start(){
		msgType = PopWindowMngr.main.comMsgType;
		ShowMsg ();
	}
	void Update(){
		
	}
    private void ShowMsg()
    {
		switch (msgType) {
		case UICommonMsgType.NO_CHARGE:
			Debug.Log("common msg type="+msgType);
			msgLabel.text = "当前版本不能支付!";
			break;
		case UICommonMsgType.QUIT_GAME:
			msgLabel.text = "是否退出游戏？";
			break;
		case UICommonMsgType.NO_MAP:
			msgLabel.text = "请先下载本地图！";
			break;
		}
    }

    public void OnOkClick()
    {
		switch (msgType) {
		case UICommonMsgType.QUIT_GAME:
			Application.Quit ();
			break;
		case UICommonMsgType.NO_MAP:
			SingleBehaviour<UINavigation>.main.Open("/SceneChange");
			break;
		}
		UIViewCtrl.GetLayer (UIViewLayerId.Top).Show (UIViewId.None);
    }

    public void OnCancelClick()
    {
        UIViewCtrl.GetLayer(UIViewLayerId.Top).Show(UIViewId.None);
    }
}
