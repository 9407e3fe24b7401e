/*
 * Dialog for the money prompt opened by ChargeMngr.MoneyNotEnoughPrompt: it shows ChargeMngr's
 * stored message on start, and each button clears the top layer before calling the matching stored
 * callback, if one is set.
 */
using UnityEngine;

public class ComMoneyMessage : MonoBehaviour
{
    public UILabel msgLabel;

    // Use this for initialization
    void Start()
    {
        msgLabel.text = ChargeMngr.main.message;
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void OkOnClick()
    {
        UIViewCtrl.GetLayer(UIViewLayerId.Top).Show(UIViewId.None);

        if (ChargeMngr.main.uiOkCallBack != null)
        {
            ChargeMngr.main.uiOkCallBack();
        }
    }

    public void CancelOnClick()
    {
        UIViewCtrl.GetLayer(UIViewLayerId.Top).Show(UIViewId.None);

        if (ChargeMngr.main.uiCancelCallBack != null)
        {
            ChargeMngr.main.uiCancelCallBack();
        }
    }
}
