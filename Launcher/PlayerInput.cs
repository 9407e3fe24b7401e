using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// The host's part of the player's input, as the device and NGUI deliver it: a tap (OnClick) or a
/// swipe (OnDrag, OnDragEnd) on an object of the screen, and a key held for a frame; and a look at
/// the screen, as typed lines. What is on the screen: the active objects of the open views (each
/// layer's and the navigation's) and of the common UI (message box, toasts, GM console), found by
/// name or by the end of their path.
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
    /// The active objects on screen whose path ends with path ("buy_button", "items2/buy_button", "row[1]/GainReward").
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

    /// <summary>
    /// What the screen shows: each open view (the layers' and the current page's) and the common UI
    /// as an indented tree of its active objects, with each label's text and a * on what can be
    /// pressed.
    /// </summary>
    public static string Look()
    {
        StringBuilder text = new StringBuilder();
        foreach (GameObject root in Screens())
        {
            foreach (Transform node in root.GetComponentsInChildren<Transform>().Where(t => t.name == "View Node" || t.gameObject == root && "UI Common" == root.name))
            {
                text.AppendLine(node.gameObject == root ? "Common:" : node.parent.name + (null != node.parent.GetComponent<UINavigation>() ? " " + Page(UINavigation.main.m_current) : "") + ":");
                foreach (Transform view in Children(node))
                {
                    Tree(view, 1, text);
                }
            }
        }
        return text.ToString();
    }

    static IEnumerable<Transform> Children(Transform t)
    {
        return Enumerable.Range(0, t.childCount).Select(i => t.GetChild(i)).Where(c => c.gameObject.activeSelf);
    }

    static void Tree(Transform t, int depth, StringBuilder text)
    {
        UILabel label = t.GetComponent<UILabel>();
        text.Append(' ', 2 * depth).Append(Name(t)).Append(Pressable(t.gameObject) ? " *" : "")
            .AppendLine(null != label && !string.IsNullOrEmpty(label.text) ? " \"" + label.text + "\"" : "");
        foreach (Transform child in Children(t))
        {
            Tree(child, depth + 1, text);
        }
    }

    /// <summary>
    /// An object NGUI's tap reaches: one of its scripts takes OnClick, or its listener has onClick.
    /// </summary>
    static bool Pressable(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        return (null != listener && null != listener.onClick) || go.GetComponents<MonoBehaviour>().Any(c => !(c is UIEventListener)
            && null != c.GetType().GetMethod("OnClick", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic));
    }

    /// <summary>
    /// The page's path ("/pvp/pvp_detail").
    /// </summary>
    static string Page(UINavigationPage page)
    {
        string path = "";
        for (Transform t = null != page ? page.transform : null; null != t && null != t.parent && null != t.parent.GetComponent<UINavigationPage>(); t = t.parent)
        {
            path = "/" + t.name + path;
        }
        return "" == path ? "/" : path;
    }

    /// <summary>
    /// One typed line: look, press NAME, drag NAME DX DY, key KEY, wait SECONDS. Gives the seconds
    /// to wait before the next line.
    /// </summary>
    public static float Do(string line)
    {
        string[] word = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        string error = null;
        float seconds;
        KeyCode key;
        if (0 == word.Length || word[0].StartsWith("#"))
        {
            return 0;
        }
        Console.WriteLine("[input] " + line.Trim());
        if ("look" == word[0] && 1 == word.Length)
        {
            Console.Write(Look());
        }
        else if ("press" == word[0] && 2 == word.Length)
        {
            Press(word[1], out error);
        }
        else if ("drag" == word[0] && 4 == word.Length && float.TryParse(word[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float dx) && float.TryParse(word[3], NumberStyles.Float, CultureInfo.InvariantCulture, out float dy))
        {
            Drag(word[1], new Vector2(dx, dy), out error);
        }
        else if ("key" == word[0] && 2 == word.Length && Enum.TryParse(word[1], out key))
        {
            Key(key);
        }
        else if ("wait" == word[0] && 2 == word.Length && float.TryParse(word[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
        {
            return seconds;
        }
        else
        {
            error = "commands: look | press NAME | drag NAME DX DY | key KEY | wait SECONDS";
        }
        if (null != error)
        {
            Console.WriteLine("[input] " + error);
        }
        return 0;
    }
}
