/*
 * Saves and restores a hierarchy's lightmap assignments as an asset. Load records the scene's far
 * lightmap textures and, for each Renderer and Terrain under root, a LightmapInfo keyed by its
 * name path below root. Apply finds each recorded object by that path and binds it to the stored
 * texture through LightmapHelper, which appends textures missing from the scene list.
 */
using UnityEngine;
using System.Collections.Generic;

public class LightmapAsset : ScriptableObject 
{
    public LayerMask cullLayer;
    public Texture2D[] textures;
    public List<LightmapInfo> infos = new List<LightmapInfo>();
    public void Load(Transform root)
    {
        infos.Clear();
        Renderer[] renderers = root.GetComponentsInChildren<Renderer>();
        // Textures are stored by position; an info's lightmapIndex is later used as an index into
        // this array, not into the scene list at Apply time.
        textures = new Texture2D[LightmapSettings.lightmaps.Length];
        for (int i = 0; i < textures.Length; i++ )
        {
            textures[i] = LightmapSettings.lightmaps[i].lightmapFar;
        }
        foreach (Renderer renderer in renderers)
        {
            string path = GetChildTransformPath(root, renderer.transform);
            infos.Add(new LightmapInfo(path, renderer));
        }
        Terrain[] terrains = root.GetComponentsInChildren<Terrain>();
        foreach (Terrain terrain in terrains)
        {
            string path = GetChildTransformPath(root, terrain.transform);
            infos.Add(new LightmapInfo(path, terrain));
        }
    }
    public void Apply(Transform root)
    {
        foreach (LightmapInfo info in infos)
        {
            SetTarget(root, info);
        }
    }
    LightmapInfo GetLightmapInfo(Transform root , Renderer renderer)
    {
        string path = GetChildTransformPath(root, renderer.transform);
        return new LightmapInfo(path, renderer);
    }

    /// <summary>
    /// Joins names with '/' from just below root down to target: for root/A/B/C it returns "A/B/C".
    /// </summary>
    static string GetChildTransformPath(Transform root, Transform target)
    {
        string path = target.name;
        Transform parent = target.parent;
        while (parent != root && parent != null)
        {
            path = parent.name + "/" + path;
            parent = parent.parent;
        }
        return path;
    }
    void SetTarget(Transform root , LightmapInfo info)
    {
        var trans = root.FindChild( info.path );
        if (null != trans && null != textures )
        {
            // Objects whose layer bit is set in cullLayer are skipped; layer 8 is tested by 1 << 8
            // = 256.
            if ((cullLayer.value & (1 << trans.gameObject.layer)) != 0)
            {
                return;
            }
            Renderer renderer = trans.GetComponent<Renderer>();
            if (null != renderer)
            {
                if (info.lightmapIndex < textures.Length)
                {
                    if (LightmapHelper.UpdateLightmapSetting(renderer, textures[info.lightmapIndex]))
                    {
                        renderer.lightmapTilingOffset = info.lightmapTilingOffset;
                        return;
                    }
                }
                else
                {
                    Debug.Log("发现LMI越界:"+name);
                }
            }
            // Reached when the object has no Renderer or its index was out of range; the same
            // range check stops textures being read past its end.
            Terrain terrain = trans.GetComponent<Terrain>();
            if (null != terrain && info.lightmapIndex < textures.Length)
            {
                LightmapHelper.UpdateLightmapSetting(terrain, textures[info.lightmapIndex]);
            }
        }
    }
}
