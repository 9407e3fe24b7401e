/*
 * Base class for event components. Raise sends the Do message, with no receiver required, to its
 * GameObject only if CheckBase.CheckTarget passes, and returns whether the message was sent.
 */
using UnityEngine;

public abstract class EventBase : MonoBehaviour
{
    public static bool RaiseEvent(GameObject target)
    {
	    if(CheckBase.CheckTarget(target))
	    {
            target.SendMessage("Do", SendMessageOptions.DontRequireReceiver);
	        return true;
	    }

	    return false;
    }

	public virtual bool Raise()
	{
	    return RaiseEvent(gameObject);
	}

    /// <summary>
    /// Sends function to every loaded T whose component is enabled and whose GameObject is active
    /// itself. No DontRequireReceiver option is passed here.
    /// </summary>
    public static void RaiseOfType<T>(string function) where T : MonoBehaviour
    {
        T[] targetArray = FindObjectsOfType<T>();

        foreach(var target in targetArray)
        {
            if(target.enabled && target.gameObject.activeSelf)
            {
                target.SendMessage(function);   
            }
        }
    }
}
