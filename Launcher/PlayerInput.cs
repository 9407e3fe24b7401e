using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The host's part of the player's input, as the device and NGUI deliver it: a tap (OnClick) or a
/// swipe (OnDrag, OnDragEnd) on an object of the screen, and a key held for a frame. What is on the
/// screen: the active objects of the open views (each layer's and the navigation's) and of the
/// common UI (message box, toasts, GM console), found by name or by the end of their path.
/// </summary>
public static class PlayerInput
{
    /// <summary>
    /// The roots of what the screen shows.
    /// </summary>
    public static IEnumerable<GameObject> Screens()
    {
        foreach (string name in new[] { "UI Root", "Navigation", "UI Common" })
        {
            GameObject root = GameObject.Find(name);
            if (null != root)
            {
                yield return root;
            }
        }
    }

    /// <summary>
    /// The active objects on screen whose path ends with path ("buy_button", "items2/buy_button", "row[1]/OnClick").
    /// </summary>
    public static List<GameObject> FindAll(string path)
    {
        string[] names = path.Trim('/').Split('/');
        return Screens().SelectMany(root => root.GetComponentsInChildren<Transform>())
            .Where(t => Matches(t, names)).Select(t => t.gameObject).ToList();
    }

    static bool Matches(Transform t, string[] names)
    {
        for (int i = names.Length - 1; i >= 0; i--, t = t.parent)
        {
            if (null == t || (t.name != names[i] && Name(t) != names[i]))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// The object's name, with its place among the active siblings of that name ("row[1]") where
    /// the name repeats.
    /// </summary>
    public static string Name(Transform t)
    {
        if (null == t.parent)
        {
            return t.name;
        }
        List<Transform> same = Enumerable.Range(0, t.parent.childCount).Select(i => t.parent.GetChild(i))
            .Where(c => c.gameObject.activeSelf && c.name == t.name).ToList();
        return same.Count > 1 ? t.name + "[" + same.IndexOf(t) + "]" : t.name;
    }

    /// <summary>
    /// The one object on screen at path, or null (and why) when none or several are.
    /// </summary>
    public static GameObject Find(string path, out string error)
    {
        List<GameObject> found = FindAll(path);
        error = 0 == found.Count ? path + " is not on screen" : found.Count > 1 ? path + " is on screen " + found.Count + " times: give its path" : null;
        return 1 == found.Count ? found[0] : null;
    }

    /// <summary>
    /// A tap: NGUI's OnClick to the object.
    /// </summary>
    public static GameObject Press(string path, out string error)
    {
        GameObject go = Find(path, out error);
        go?.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        return go;
    }

    /// <summary>
    /// A swipe: OnDrag with its delta, then OnDragEnd.
    /// </summary>
    public static GameObject Drag(string path, Vector2 delta, out string error)
    {
        GameObject go = Find(path, out error);
        go?.SendMessage("OnDrag", delta, SendMessageOptions.DontRequireReceiver);
        go?.SendMessage("OnDragEnd", delta, SendMessageOptions.DontRequireReceiver);
        return go;
    }

    /// <summary>
    /// A key held for one frame.
    /// </summary>
    public static void Key(KeyCode key)
    {
        Input.SetKey(key, true);
        PlayerLoop.RunFrames(1);
        Input.SetKey(key, false);
    }
}
