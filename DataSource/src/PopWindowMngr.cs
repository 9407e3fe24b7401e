/*
 * Shows pop-up windows on the top UI layer in the order listed in UIViewShowQueue. PopupWindow
 * jumps to a view's position in that list, and Next advances one step. ShowWindow shows the view
 * at the current index, or closes the layer with UIViewId.None when the index is out of range. The
 * singleton is looked up in the scene on first access.
 */
using UnityEngine;
using System.Collections.Generic;

public class PopWindowMngr : MonoBehaviour 
{
    private static PopWindowMngr m_instance = null;
    public static PopWindowMngr main
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = FindObjectOfType<PopWindowMngr>();
            }
            return m_instance;
        }
    }

    public List<UIViewId> UIViewShowQueue;

    private int m_nCurWindowIndex = -1;
    

    public UICommonMsg.UICommonMsgType comMsgType { get; private set; }
    public void ShowComMessage(UIViewId viewId, UICommonMsg.UICommonMsgType msgType)
    {
        Debug.Log("ShowComMessage:msgType=" + msgType);
        // Stored before Show, so the value is already set when the view appears.
        comMsgType = msgType;

        UIViewCtrl.GetLayer(UIViewLayerId.Top).Show(viewId);
    }


    private void ShowWindow()
    {
        if (m_nCurWindowIndex >= UIViewShowQueue.Count)
        {
            UIViewCtrl.GetLayer(UIViewLayerId.Top).Show(UIViewId.None);
        }
        else if (m_nCurWindowIndex >= 0)
        {
            UIViewId uiViewID = UIViewShowQueue[m_nCurWindowIndex];
            UIViewCtrl.GetLayer(UIViewLayerId.Top).Show(uiViewID);
        }
        else
        {
            UIViewCtrl.GetLayer(UIViewLayerId.Top).Show(UIViewId.None);
        }
    }


    public void PopupWindow(UIViewId viewId)
    {
        // FindIndex gives -1 when viewId is not in the queue, and ShowWindow then shows None.
        m_nCurWindowIndex = UIViewShowQueue.FindIndex(
            delegate(UIViewId element)
            {
                if (element == viewId)
                {
                    return true;
                }
                return false;
            }
        );

        ShowWindow();
    }

    public void Next()
    {
        // With three queued views, index 2 becomes 3, which ShowWindow treats as past the end and
        // closes; an index of -1 is left unchanged.
        if (m_nCurWindowIndex < UIViewShowQueue.Count && m_nCurWindowIndex >= 0)
        {
            m_nCurWindowIndex++;
        }

        ShowWindow();
    }
}
