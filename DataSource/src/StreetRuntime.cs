using UnityEngine;

public static class ExtendTransformGetOrCreateChild
{
	/// <summary>
	/// 查找或创建子节点
	/// </summary>
	/// <param name="self"></param>
	/// <param name="name"></param>
	/// <returns></returns>
	public static Transform GetOrCreateChild(this Transform self,string name)
	{
		// Finds only a direct child with this name, not deeper descendants.
		Transform child = self.FindChild(name);
		//如果没有，创建
		if (null == child)
		{
			child = MountUtility.CreateEmptyChild(self).transform;
			child.name = name;
		}
		return child;
	}

	/// <summary>
	/// 如果不存在指定类型组件,则添加
	/// </summary>
	/// <typeparam name="T"></typeparam>
	/// <param name="self"></param>
	/// <returns></returns>
	public static T GetOrAddComponent<T>(this Component self) where T : Component
	{
		T com = self.GetComponent<T>();
		if (null != com)
		{
			return com;
		}
		return self.gameObject.AddComponent<T>();
	}
	/// <summary>
	/// 如果不存在指定类型组件,则添加
	/// </summary>
	/// <typeparam name="T"></typeparam>
	/// <param name="self"></param>
	/// <returns></returns>
	public static T GetOrAddComponent<T>(this GameObject self) where T : Component
    {
        var com = self.GetComponent<T>();
        return (null != com) ? com : self.AddComponent<T>();
    }

}


/// <summary>
/// 街道的运行时表现
/// </summary>
public class StreetRuntime : Street {

    protected override void Start()
    {
        base.Start();

		var roads = transform.GetOrCreateChild("Roads");
		//添加碰撞器
		var mc = roads.GetOrAddComponent<MeshCollider>();
    }

}
