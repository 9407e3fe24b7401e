/*
 * Fills a name label with a random name at start and rerolls it when the change button is clicked.
 * When OK is clicked it sends the label's current text to User.main.ChangeCharName; missing
 * buttons or a missing label are skipped.
 */
using UnityEngine;

public class Changename_UI : MonoBehaviour
{
	public GameObject button_change;
	public GameObject button_OK;

	public UILabel label_name;
	
	// Use this for initialization
	void Start ()
	{
		if(button_change)
			UIEventListener.Get(button_change).onClick = OnChangeClicked;
		if(button_OK)
		    UIEventListener.Get(button_OK).onClick = OnOKClicked;
		if(label_name != null)
			label_name.text = DataSource.CDataMngr.GetRandomName();
	}
	
	private void OnChangeClicked(GameObject ob)
	{
		if(label_name != null)
		{
            Debug.Log("change name");
			label_name.text = DataSource.CDataMngr.GetRandomName();
		}
	}



	private void OnOKClicked(GameObject ob)
	{
		if(label_name != null)
		{
			User.main.ChangeCharName(label_name.text);
		}
	}
}
