/*
 * Shows one exchange offer. The left side has the required item with owned and needed counts; the
 * right side has the reward and its count. The exchange button works only when the owned count
 * reaches the needed count. A click runs User.main.DoExchange with the stored id and, on success,
 * passes that id to the callback given to SetCallback.
 */
using UnityEngine;

public class treasure_exchange_ui : MonoBehaviour {
    /// <summary>
    /// Receives the id of the exchange that just succeeded.
    /// </summary>
    public delegate void ExchangeCallBack(int nExchangeID);

    public GameObject leftIcon;
    public GameObject rightIcon;
    public UILabel leftname_label;
    public UILabel rightname_label;
    public UILabel leftcount_label;
    public UILabel rightcount_label;
    public GameObject exChangeButton;

    public UISprite buttonbg;

    int exchangeId;

    ExchangeCallBack m_callback = null;
    string button_enough = "jiesuo";
    string button_not_enough = "bkdhuan";
    Vector3 m_leftcount_color_not_enough = new Vector3(222, 42, 38);
    Vector3 m_leftcount_color_enough = new Vector3(242, 241, 162);

    public void SetCallback(ExchangeCallBack cb)
    {
        m_callback = cb;
    }
	void Start () {
        if (exChangeButton)
        {
            UIEventListener.Get(exChangeButton).onClick = OnExchangeClick;
        }
	}


    /// <summary>
    /// Nothing is reported when the exchange fails or no callback is set.
    /// </summary>
    public void OnExchangeClick(GameObject button)
    {
        Debug.Log("click exchange");
        if (User.main.DoExchange(exchangeId))
        {
            if (m_callback != null)
            {
                m_callback(GetID());
            }
        }
    }

    public void SetUI(string leftname, string lefticon, int leftRealCount,int leftneedcount,string rightname, string righticon,int rightexchangecount,int nID)
    {
        // Icons and names reload only when the id changes. Counts, colour and button state refresh
        // on every call. exchangeId starts at 0, so a first call with id 0 skips the icons and
        // names.
        if (GetID() != nID)
        {
            exchangeId = nID;
            string lefticonid = (lefticon.Contains(".png")) ? lefticon : lefticon + ".png";
            string righticonid = (righticon.Contains(".png")) ? righticon : righticon + ".png";
            leftIcon.GetComponent<TextureLoader>().Reload(lefticonid);
            rightIcon.GetComponent<TextureLoader>().Reload(righticonid);
            leftname_label.text = leftname;
            rightname_label.text = rightname;
        }
        leftcount_label.text = leftRealCount.ToString()+"/"+leftneedcount.ToString();
        rightcount_label.text = rightexchangecount.ToString();
        // For example, 5 of 5 shows the pale colour and enables the button, while 3 of 5 shows red
        // and disables its collider.
        if (leftRealCount >= leftneedcount)
        {
            leftcount_label.color = new Color(m_leftcount_color_enough.x / 255, m_leftcount_color_enough.y / 255, m_leftcount_color_enough.z / 255);
            buttonbg.spriteName = button_enough;
            exChangeButton.GetComponent<BoxCollider>().enabled = true;
        }
        else
        {
            leftcount_label.color = new Color(m_leftcount_color_not_enough.x / 255, m_leftcount_color_not_enough.y / 255, m_leftcount_color_not_enough.z / 255);
            buttonbg.spriteName = button_not_enough;
            exChangeButton.GetComponent<BoxCollider>().enabled = false;
        }

    }
    public int GetID()
    {
        return exchangeId;
    }

}
