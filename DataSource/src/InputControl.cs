/*
 * Holds directional input callbacks as static delegates; Raise invokes one only when it has
 * subscribers.
 */
using UnityEngine;
public static class InputControl
{
    public static System.Action onLeft;
    public static System.Action onRight;
    public static System.Action onDown;
    public static System.Action onUp;

    public static void Raise(System.Action func)
    {
        if (func != null)
        {
            func.Invoke();
        }
    }
}
