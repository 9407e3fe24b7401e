/*
 * Calls funcName through SendMessage on target, or on this object if target is unset, passing this
 * GameObject; a missing receiver raises no error.
 */
using UnityEngine;

public class SendMessage : MonoBehaviour
{
    public GameObject target;
    public string funcName;

    void Start()
    {
    }

    void Update()
    {
        
    }

    //执行通知
    void DoSend()
    {
        if (string.IsNullOrEmpty(funcName))
        {
            return;
        }

        if (target == null)
        {
            target = this.gameObject;
        }
        
        target.SendMessage(funcName, this.gameObject, SendMessageOptions.DontRequireReceiver);
    }
}
