/*
 * Describes one node of the navigation tree: the asset aliases of its views, how a change to or
 * from it fades, and its plane and back modes. Child pages are its child transforms, which
 * childPageCount and childPages report by count and by name in transform order. The navigation
 * property finds the UINavigation above it.
 */
using UnityEngine;
using System.Collections.Generic;

public class UINavigationPage : MonoBehaviour
{	
	#region -- exported field --

    public PersentMode persentMode;
    public enum PersentMode
    {
        None,
        fadeIn,
        fadeOut,
        fadeInOut
    }

    public string[] views;

    public PlaneMode planeMode = PlaneMode.FullScreen;
    public InactiveMode backMode = InactiveMode.Destroy;
    public enum PlaneMode
    {
        Panel,
        FullScreen
    }

    public enum InactiveMode
    {
        None,
        Destroy,
        Hide
    }
    #endregion

    #region -- exported property --


    public int childPageCount
    {
        get
        {
            return transform.childCount;
        }
    }

    public string[] childPages
    {
        get
        {
            List<string> childList = new List<string>();
            foreach (Transform child in transform)
            {
                childList.Add(child.name);
            }
            return childList.ToArray();
        }
    }

    protected UINavigation navigation
    {
        get
        {
            return transform.GetComponentUpward<UINavigation>();
        }
    }
    #endregion
}
