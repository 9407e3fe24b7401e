/*
 * Extension methods on Transform for walking, testing and rebuilding hierarchies: collecting
 * components from a whole subtree, finding the next sibling, checking ancestry, destroying or
 * regrouping children, and setting the static flag recursively.
 */
using UnityEngine;
using System.Collections.Generic;

public static class ExtendTransformClear
{
    /// <summary>
    /// Depth-first: the parent comes before its children, in sibling order, and every child reached
    /// through GetChild is visited whether or not it is active.
    /// </summary>
    private static void _GetComponentsInChildAsset_SearchTree<T>(Transform target, List<T> output)
        where T : Component
    {
        T com = target.GetComponent<T>();
        if (null != com)
        {
            output.Add(com);
        }
        for (int i = 0; i < target.childCount; i++)
        {
            _GetComponentsInChildAsset_SearchTree(target.GetChild(i), output);
        }
    }

    public static T[] QueryComponentsInChild<T>(this Transform self)
        where T : Component
    {
        List<T> list = new List<T>();
        _GetComponentsInChildAsset_SearchTree(self, list);
        return list.ToArray();
    }

    public static Transform GetNext(this Transform self, bool includeSelf = true)
    {
        Transform parent = self.parent;
        if (null != parent && 0 < parent.childCount)
        {
            // The loop stops before the last child, so the last sibling falls through to the first
            // child. With siblings A, B and C, B gives C and C gives A.
            for (int i = 0; i < parent.childCount - 1; i++)
            {
                if (parent.GetChild(i) == self)
                {
                    return parent.GetChild(i + 1);
                }
            }
            Transform next = parent.GetChild(0);

            // Only an only child comes back as its own next; excluding self then yields null.
            if (false == includeSelf && next == self)
            {
                return null;
            }
            return next;
        }
        return null;
    }

    public static bool TestInclude(this Transform self, Transform child)
    {
        for (Transform test = child; test != null; test = test.parent)
        {
            if (test == self)
            {
                return true;
            }
        }
        return false;
    }
    public static void Clear(this Transform self)
    {
        // Children are listed first because reparenting shifts child indices during iteration.
        // Detaching drops each child from childCount at once.
        List<GameObject> tmp = new List<GameObject>();
        for (int i = 0; i < self.childCount; i++)
        {
            tmp.Add(self.GetChild(i).gameObject);
        }

        foreach (GameObject go in tmp)
        {
            go.transform.parent = null;
            CreateUtility.Destroy(go);
        }
    }

    public static void ClearInChilds<T>(this Transform self)
        where T : Component
    {
        // GetComponentsInChildren includes this transform's own components, so a match here
        // destroys this object as well.
        T[] objs = self.GetComponentsInChildren<T>();
        for (int i = 0; i < objs.Length; i++)
        {
            if (null != objs[i])
            {
                CreateUtility.Destroy(objs[i].gameObject);
            }
        }
    }

    public static Transform PackageToFolder(this Transform self, string name)
    {
        // Children are captured before the folder is created, so the new folder is not moved into
        // itself.
        Transform[] childs = new Transform[self.childCount];
        for (int i = 0; i < self.childCount; i++)
        {
            childs[i] = self.GetChild(i);
        }

        Transform folder = MountUtility.CreateEmptyChild(self).transform;
        folder.name = name;
        for (int i = 0; i < childs.Length; i++)
        {
            childs[i].parent = folder;
        }
        return folder;
    }

    public static void SetStatic(this Transform self, bool isStatic, bool includeChilds = true)
    {
        self.gameObject.isStatic = isStatic;
        if (includeChilds)
        {
            for (int i = 0; i < self.childCount; i++)
            {
                SetStatic(self.GetChild(i), isStatic, includeChilds);
            }
        }
    }
}
