using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The prefabs and scene data the game keeps outside the repository, built as the tests need them:
/// screens and rows with their widgets, blank views in StaticAssets, navigation pages.
/// </summary>
public static partial class World
{
    public static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go;
    }

    /// <summary>
    /// A screen or row component as its prefab has it: each public widget or GameObject field
    /// still empty wired to a child of its own, named after the field. A widget field gets its
    /// widget (a texture with its TextureLoader), a GameObject field a child carrying parts; an
    /// array field, when arrays is above 0, that many of them.
    /// </summary>
    public static T Fill<T>(T screen, int arrays = 0, params Type[] parts) where T : Component
    {
        foreach (FieldInfo field in screen.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            bool array = field.FieldType.IsArray;
            Type type = array ? field.FieldType.GetElementType() : field.FieldType;
            if (null != field.GetValue(screen) || (array && arrays <= 0) || (type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type)))
            {
                continue;
            }
            Array widgets = Array.CreateInstance(type, array ? arrays : 1);
            for (int i = 0; i < widgets.Length; i++)
            {
                GameObject child = Child(screen.gameObject, field.Name + (array ? i.ToString() : ""));
                foreach (Type part in type == typeof(GameObject) ? parts : type == typeof(UITexture) ? new[] { type, typeof(TextureLoader) } : new[] { type })
                {
                    child.AddComponent(part);
                }
                widgets.SetValue(type == typeof(GameObject) ? child : (object)child.GetComponent(type), i);
            }
            field.SetValue(screen, array ? widgets : widgets.GetValue(0));
        }
        return screen;
    }

    /// <summary>
    /// A scene object carrying component T, filled as its prefab has it (see Fill); wire sets the
    /// rest before it wakes.
    /// </summary>
    public static T Prefab<T>(Action<T> wire = null, int arrays = 0, params Type[] parts) where T : Component
    {
        GameObject go = new GameObject(typeof(T).Name);
        go.SetActive(false);
        T view = Fill(go.AddComponent<T>(), arrays, parts);
        wire?.Invoke(view);
        go.SetActive(true);
        return view;
    }

    /// <summary>
    /// The blank view the first scene gives this alias in StaticAssets, or a new one there.
    /// </summary>
    public static GameObject ViewAsset(string alias)
    {
        AssetStaticList list = Resources.Load<AssetStaticList>("StaticAssets");
        GameObject view = list.GetAsset<GameObject>(alias);
        if (null == view)
        {
            view = Child(list.gameObject, alias);
            list.assets = list.assets.Append(view).ToArray();
        }
        return view;
    }

    /// <summary>
    /// The navigation page at path under the root page ("Setting/SettingShare"), made with its
    /// parents where missing; it lists the given views.
    /// </summary>
    public static UINavigationPage Page(string path, params string[] views)
    {
        Transform page = UINavigation.main.transform.Find("Root");
        foreach (string name in path.Trim('/').Split('/'))
        {
            page = page.Find(name) ?? Child(page.gameObject, name).AddComponent<UINavigationPage>().transform;
        }
        page.GetComponent<UINavigationPage>().views = views;
        return page.GetComponent<UINavigationPage>();
    }
}
