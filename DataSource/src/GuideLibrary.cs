/*
 * Looks up guide definitions by ID in an inspector-assigned array with a linear scan that returns
 * the first match; Has reports whether Find found one.
 */
using UnityEngine;

public class GuideLibrary : MonoBehaviour
{
    public GuideDefine[] guides;

    public bool Has(GuideID id)
    {
        return null != Find(id);
    }

    public GuideDefine Find(GuideID id)
    {
        for (int i = 0; i < guides.Length; i++)
        {
            if (guides[i].id == id)
                return guides[i];
        }
        return null;
    }
}
