/*
 * Fills a competition detail popup for one ranked player and handles its two buttons. SetUI writes
 * the label texts and has the RoomController show the given role at 512 texture size with sound
 * disabled. OK destroys the parent object, and Shop does the same before opening the shop page.
 */
using UnityEngine;
using NetMsg;

public class competition_info_ui : MonoBehaviour {
	public UILabel title_label;
	public UILabel competition_name_label;
	public UILabel competition_score_label;
	public UILabel best_score_label;
	public UILabel best_distance_label;
	public UILabel best_money_label;
	public GameObject button_ok;
	public GameObject button_shop;
	public GameObject role_show;

	// Use this for initialization
	void Start()
	{

		if ((bool)button_ok)
		{
			UIEventListener l = UIEventListener.Get(this.button_ok);
			l.onClick = OnOKClicked;
		}
		if ((bool)button_shop)
		{
			UIEventListener l = UIEventListener.Get(this.button_shop);
			l.onClick = OnShopClicked;
		}
	}
	void OnOKClicked(GameObject ob)
	{
		// Destroys the parent rather than this object; when competition_rank_ui creates the popup,
		// that parent is the instantiated popup root.
		CreateUtility.Destroy(transform.parent.gameObject);
	}
	void OnShopClicked(GameObject ob)
	{
		CreateUtility.Destroy(transform.parent.gameObject);
		SingleBehaviour<UINavigation>.main.Open("/shop");
	}
	public void SetUI(string strTitle, string strActName, string strActScore, string strBestScore, string strBestDistance,string strBestmoney,string strRoleID)
	{
		title_label.text = strTitle;
		competition_name_label.text = strActName;
		competition_score_label.text = strActScore;
		best_score_label.text = strBestScore;
		best_distance_label.text = strBestDistance;
		best_money_label.text = strBestmoney;		
		role_show.GetComponent<RoomController> ().roleName = strRoleID;
		role_show.GetComponent<RoomController> ().enableSound = false;
		role_show.GetComponent<RoomController> ().ShowRole (RenderTextureSize.Tex512);

	}
}
