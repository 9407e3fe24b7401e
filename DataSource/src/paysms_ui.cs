/*
 * Handles three buttons of a payment panel. Pay reports success to ChargeMngr with an empty
 * string, while cancel and close both report failure. Every handler then shows UIViewId.None on
 * the top view layer.
 */
using UnityEngine;

public class paysms_ui : MonoBehaviour {
    public GameObject test_pay_button;
    public GameObject test_cancel_button;
    public GameObject test_close_button;

    void Start() {
        UIEventListener.Get(test_pay_button).onClick = OnTestPay;
        UIEventListener.Get(test_cancel_button).onClick = OnTestCancel;
        UIEventListener.Get(test_close_button).onClick = OnTestClose;
    }

    void OnTestPay(GameObject obj) {
        // The result is reported before the top layer is switched.
        ChargeMngr.main.SuccessReturn(string.Empty);
        //退回上一个界面
        UIViewCtrl.GetLayer(UIViewLayerId.Top).Show(UIViewId.None);
    }
    void OnTestCancel(GameObject obj) {
        ChargeMngr.main.FailedReturn(string.Empty);
        //退回上一个界面
        UIViewCtrl.GetLayer(UIViewLayerId.Top).Show(UIViewId.None);
    }
    void OnTestClose(GameObject obj) {
        ChargeMngr.main.FailedReturn(string.Empty);
        //退回上一个界面
        UIViewCtrl.GetLayer(UIViewLayerId.Top).Show(UIViewId.None);
    }
}
