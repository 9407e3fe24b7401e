/*
 * ObjectClone deep-copies a value by writing it through BinaryFormatter and reading it back.
 * LightmapInfo records, for one child path, which lightmap a renderer or terrain uses and at what
 * tiling offset. StreetArtRT shows or hides its child PrefabLinks. When shown, it applies the
 * stored LightmapAsset and, in play mode, marks the hierarchy static. It can also copy the older
 * rendererInfo list into a new LightmapAsset.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;


//深拷贝对象类
public static class ObjectClone
{
	//实现序列化与系列化的克隆
	public static T Clone<T>(T source)
	{
		// The check is on the declared type T, not on the runtime type of source. It runs before
		// the null check, so a null of a non-serializable T still throws.
		if (!typeof(T).IsSerializable)
		{
			throw new ArgumentException("The type must be serializable.", "source");
		}
		if (object.ReferenceEquals(source, null))
		{
			return default(T);
		}
		//序列化
		var formatter = new BinaryFormatter();
		Stream stream = new MemoryStream();
		using (stream)
		{
			formatter.Serialize(stream, source);
			// Serialize leaves the stream at its end, so it is rewound before reading.
			stream.Seek(0, SeekOrigin.Begin);
			//反序列化
			return (T)formatter.Deserialize(stream);
		}
	}
}

[System.Serializable()]
public class LightmapInfo
{
	
	/// <summary>
	/// 路径
	/// </summary>
	public string path;
	public int lightmapIndex;
	public Vector4 lightmapTilingOffset;

	/// <summary>
	/// 复制构造
	/// </summary>
	/// <param name="Other"></param>
	public LightmapInfo(LightmapInfo Other)
	{
		path = Other.path;
		lightmapIndex = Other.lightmapIndex;
		lightmapTilingOffset = Other.lightmapTilingOffset;
	}

	/// <summary>
	/// 从渲染器捕获
	/// </summary>
	/// <param name="childPath"></param>
	/// <param name="renderer"></param>
	public LightmapInfo(string childPath, Renderer renderer)
	{
		path = childPath;
		var Lightmaps = LightmapSettings.lightmaps;
		if (renderer.lightmapIndex >= 0 && renderer.lightmapIndex < Lightmaps.Length)
		{
			lightmapIndex = renderer.lightmapIndex;
			var lm = LightmapSettings.lightmaps[renderer.lightmapIndex];
			lightmapTilingOffset = renderer.lightmapTilingOffset;
		}
	}

	/// <summary>
	/// 从地形捕获
	/// </summary>
	/// <param name="childPath"></param>
	/// <param name="terrain"></param>
	public LightmapInfo(string childPath, Terrain terrain)
	{
		path = childPath;
		var Lightmaps = LightmapSettings.lightmaps;
		if (terrain.lightmapIndex >= 0 && terrain.lightmapIndex < Lightmaps.Length)
		{
			lightmapIndex = terrain.lightmapIndex;
			var lm = LightmapSettings.lightmaps[terrain.lightmapIndex];

			lightmapTilingOffset = Vector4.zero;
		}
	}
}

public class StreetArtRT : MonoBehaviourEx
{
	/// <summary>
	/// 显示与否的标志
	/// </summary>
	bool m_present = false;

	/// <summary>
	/// 预设资产
	/// </summary>
	[SerializeField()]
	LightmapAsset m_lightmap;

	/// <summary>
	/// 旧的光照映射信息，已经迁移到新方法中了
	/// </summary>
	[HideInInspector()]
	public List<LightmapInfo> rendererInfo = new List<LightmapInfo>();


	public bool present
	{
		get
		{
			return m_present;
		}
		set
		{
			if (value != m_present)
			{
				m_present = value;
				PresentAll(value);
			}
		}
	}


	/// <summary>
    /// 应用保存的lightmap
    /// </summary>
	public void ApplyLightmap()
	{
        if (null != lightmap)
        {
            lightmap.Apply(this.transform);
        }
	}

	/// <summary>
	/// 转换光照到新的信息存储方法
	/// </summary>
	/// <returns></returns>
	public LightmapAsset ConvertToNewLightmapInfo()
	{
		var instance = ScriptableObject.CreateInstance<LightmapAsset>();

		instance.infos = new List<LightmapInfo>();
		//复制一份用户信息
		foreach(var info in rendererInfo)
		{
			instance.infos.Add(new LightmapInfo(info));
		}
		return instance;
	}

	public void PresentAll(bool isPresent)
    {
        var preLinks = GetComponentsInChildren<PrefabLink>();
        foreach (var link in preLinks)
        {
            try
            {
                link.loaded = isPresent;
            }
            catch (System.Exception)
            {
            }
        }
        // Hiding only unloads links. Lightmaps are applied and static marking is done only when
        // showing.
        if (isPresent)
        {
            ApplyLightmap();
            if (Application.isPlaying)
            {
                ExtendTransformClear.SetStatic(this.transform, true, true);
            }
        }
    }

	/// <summary>
	/// 光照信息
	/// </summary>
	public LightmapAsset lightmap
	{
		get
		{
			return m_lightmap;
		}
		set
		{
			m_lightmap = value;
		}
	}

    void Start()
    {
        // PresentAll is called directly here and m_present stays false, so a later present = true
        // runs it again.
        if(Application.isPlaying)
            PresentAll(true);
    }
}
