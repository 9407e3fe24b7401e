using UnityEngine;

/// <summary>
/// Base for object providers; this default always yields null, so subclasses must override Get.
/// </summary>
public class ObjectSource : MonoBehaviour {

	/// <summary>
	/// 取得一个对象
	/// </summary>
	virtual public Object Get()
	{
		return null;
	}
}
