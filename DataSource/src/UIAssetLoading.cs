/*
 * Drives the full-screen black cover and loading views. OpenBlack shows the cover at full opacity,
 * CloseBlack fades it out over two seconds with the TweenAlpha components gathered in Start, and
 * TweenAlphaFinished hides the root and restores opacity for the next OpenBlack. Network waits go
 * to UINetMsg instead.
 */
using UnityEngine;

public class UIAssetLoading : MonoBehaviour {

	public GameObject uiroot;
	public GameObject blackScreen;
	public UISprite blackBgSprite;
	public GameObject uiLoading;
	
	private TweenAlpha[] arrTw;
	#region staitc
	public static UIAssetLoading main {
		get {
			if (m_instance == null) {
				m_instance = FindObjectOfType<UIAssetLoading>();
			}
			return m_instance;
		}
	}
	private static UIAssetLoading m_instance = null;
	#endregion

	public void OpenBlack()
	{
		Debug.Log("Show1");

		blackBgSprite.alpha = 1.0f;

		uiroot.SetActive(true);
		
		blackScreen.SetActive(true);
		
		uiLoading.SetActive(false);
		
	}
	
	public void CloseBlack(){	// 关闭黑遮

		// Needs Start to have filled arrTw; each tween restarts from full opacity, so a fade
		// already under way begins again.
		for(int i=0; i<arrTw.Length; i++)
		{
			arrTw[i].from = 1.0f;
			arrTw[i].to = 0.0f;
			arrTw[i].duration = 2.0f;
			arrTw[i].ResetToBeginning();
			arrTw[i].PlayForward();
		}
	}

	public enum LoadingType{
		GameLoading,
		NetMsgLoading,
	}

	public void StartLoading(LoadingType type, NetMsg.MsgType msgType = default(NetMsg.MsgType))
	{
		switch(type)
		{
		case LoadingType.GameLoading:
			uiroot.SetActive(true);
			
			blackScreen.SetActive(false);
			
			uiLoading.SetActive(true);
			break;
		case LoadingType.NetMsgLoading:
			UINetMsg.main.OpenLoading(msgType);
			break;
		}
	}
	
	public void EndLoading(LoadingType type)
	{
		switch(type)
		{
		case LoadingType.GameLoading:
			uiroot.SetActive(false);
			uiLoading.SetActive(false);
			break;
		case LoadingType.NetMsgLoading:
			UINetMsg.main.CloseLoading();
			break;
		}
	}


	/// <summary>
	/// Once assets finish loading, the main UI layer switches to the login view.
	/// </summary>
	public void AssetLoadCompleted(){
		Debug.Log("assetloadcomplete.........");
		// 资源加载完成，转到登陆界面。
		
		Login();
	}
	
	public void TweenAlphaFinished()
	{
		uiroot.SetActive(false);
		blackBgSprite.alpha = 1.0f;
	}
	
	void Login(){
		UIViewCtrl.GetLayer(UIViewLayerId.Main).Show(UIViewId.UILogin); 
	}
	
	// Use this for initialization
	void Start () {	// 载入黑遮。
		arrTw = blackScreen.GetComponentsInChildren<TweenAlpha>();
	}
}
