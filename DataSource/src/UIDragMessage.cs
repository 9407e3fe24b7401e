using UnityEngine;

/// <summary>
/// Add this to a collider and it will pass drag events to the specified target and its children.
/// </summary>

[AddComponentMenu("GlobalScript/UI/Drag Message")]
public class UIDragMessage : MonoBehaviour
{
    public string DragFunc;
    public string DragEndFunc;

    // Parent game object for messages. If none is set then the game object is used
    public GameObject target;

    private void Start()
    {
    }

    private void Update() { }

    private void OnDrag(Vector2 delta)
    {
        Send(this.DragFunc, delta);
    }

    /// <summary>
    /// The end event carries a zero vector so that receivers can share the one-argument signature
    /// used for drags.
    /// </summary>
    private void OnDragEnd()
    {
        Send(this.DragEndFunc, new Vector2(0,0));
    }

    /// <summary>
    /// Main function that passes the message to the children.
    /// </summary>

    private void Send(string funcName, Vector2 delta)
    {
        // An empty method name disables forwarding for that event.
        if (string.IsNullOrEmpty(funcName))
            return;

        if (target == null)
            target = gameObject;
        // GetComponentsInChildren includes the target itself and only active objects by default,
        // so inactive children get no message.
        Transform[] children = target.GetComponentsInChildren<Transform>();
        for (int i = 0, imax = children.Length; i < imax; ++i)
        {
            Transform t = children[i];
            // DontRequireReceiver lets objects without the method be skipped without error.
            t.gameObject.SendMessage(funcName, delta, SendMessageOptions.DontRequireReceiver);
        }
    }
}
