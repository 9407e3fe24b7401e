/*
 * Reusable yes/no message box. Start hides the panel and wires both buttons through
 * UIEventListener. Callers set callbacks with RegCallBack, labels with SetButtonMsg and the button
 * layout with SetType, then ShowMsg fills in the text and shows the panel. Either button runs its
 * callback, if one is set, and then hides the panel.
 */
using DataSource;
using UnityEngine;

public class CommonMessagebox : MonoBehaviour
{
    public delegate void PressOKCallback();

    public delegate void PressCancelCallback();

    /// <summary>
    /// Callbacks stay registered after a click, so the next showing reuses them unless RegCallBack
    /// replaces them.
    /// </summary>
    PressOKCallback CallOK = null;
    PressCancelCallback CallCancel = null;

    public UIGrid buttonParent;
    public GameObject yesbuttonobj;
    public GameObject nobuttonobj;
    public GameObject root_pannel;
    public UILabel msg_label;

    // Use this for initialization
    void Start()
    {
        // If ShowMsg runs before Start, this call hides the box again.
        HideSelf();
        UIEventListener.Get(yesbuttonobj).onClick = OnYesClick;
        UIEventListener.Get(nobuttonobj).onClick = OnNoClick;
    }


    private void OnYesClick(GameObject obj)
    {
        if (CallOK != null)
        {
            CallOK();
            Debug.Log("yes click");
        }
        HideSelf();
    }

    private void OnNoClick(GameObject obj)
    {
        if (CallCancel != null)
        {
            CallCancel();
            Debug.Log("no click");
        }
        HideSelf();
    }

    public void RegCallBack(PressOKCallback callok, PressCancelCallback callcancel)
    {
        CallOK = callok;
        CallCancel = callcancel;
    }

    public void SetButtonMsg(string button1_msg, string button2_msg)
    {
        yesbuttonobj.GetComponentInChildren<UILabel>().text = button1_msg;
        nobuttonobj.GetComponentInChildren<UILabel>().text = button2_msg;
    }

    public void ShowMsg(string strMsg)
    {
        // Unity object truthiness: a label or panel that is unassigned or destroyed is skipped.
        if (msg_label)
        {
            msg_label.text = strMsg;
        }

        if (root_pannel)
        {
            root_pannel.SetActive(true);
        }
    }

    public void SetType(int nType)
    {
        // Types 0 and 1 show both buttons, and any other value shows only the yes button; the grid
        // is repositioned so the visible buttons are laid out again.
        switch (nType)
        {
            case 0:
            case 1:
                nobuttonobj.SetActive(true);
                yesbuttonobj.SetActive(true);
                if (buttonParent != null)
                {
                    buttonParent.Reposition();
                }
                break;
            default:
                nobuttonobj.SetActive(false);
                yesbuttonobj.SetActive(true);
                if (buttonParent != null)
                {
                    buttonParent.Reposition();
                }
                break;
        }
    }

    void HideSelf()
    {
        if (root_pannel)
        {
            root_pannel.SetActive(false);
        }
    }
}
