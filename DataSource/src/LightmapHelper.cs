/*
 * Points a renderer or terrain at a far lightmap texture by its index in the scene's
 * LightmapSettings.lightmaps, appending a new LightmapData entry when the texture is not listed.
 * Lookup compares textures by reference, so repeated calls with the same texture reuse one slot.
 */
using UnityEngine;
using System;

public class LightmapHelper : MonoBehaviour
{
    static int FindLightmapSetting(Texture2D far)
    {
        for (int i = 0; i < LightmapSettings.lightmaps.Length; i++)
        {
            if (far == LightmapSettings.lightmaps[i].lightmapFar)
            {
                return i;
            }
        }
        return -1;
    }
    static int AddLightmapSetting(Texture2D far)
    {
        int rt = LightmapSettings.lightmaps.Length;
        // The list is copied into an array one slot longer and the whole array is assigned back to
        // LightmapSettings; the new entry's index is the old length.
        LightmapData[] newData = new LightmapData[LightmapSettings.lightmaps.Length + 1];
        LightmapSettings.lightmaps.CopyTo(newData, 0);
        LightmapData data = new LightmapData();
        data.lightmapFar = far;
        data.lightmapNear = null;
        newData[rt] = data;
        LightmapSettings.lightmaps = newData;
        return rt;
    }
    public static bool UpdateLightmapSetting(Renderer renderer, Texture2D far )
    {
        int lightmapIndex = FindLightmapSetting(far);
        if (lightmapIndex < 0)
        {
            lightmapIndex = AddLightmapSetting(far);
        }
        renderer.lightmapIndex = lightmapIndex;
        return true;
    }
    public static bool UpdateLightmapSetting(Terrain terrain, Texture2D far)
    {
        int lightmapIndex = FindLightmapSetting(far);
        if (lightmapIndex < 0)
        {
            lightmapIndex = AddLightmapSetting(far);
        }
        terrain.lightmapIndex = lightmapIndex;
        return true;
    }
}
