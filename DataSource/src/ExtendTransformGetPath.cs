/*
 * Builds a slash-separated path from the root down to this transform by prepending each ancestor's
 * name; for Leaf under Mid under Root it returns "Root/Mid/Leaf".
 */
using System;

using UnityEngine;

internal static class ExtendTransformGetPath
{
    static public String GetHierarchyPath( this Transform self )
    {
        string path = string.Empty;

        for( Transform currentParent = self; currentParent != null; currentParent = currentParent.parent )
        {
            if( string.IsNullOrEmpty( path ) )
            {
				path = currentParent.name;
            }
            else
            {
                path = currentParent.name + "/" + path;
            }
        }

        return path;
    }
}
