/*
 * Reuses GameObjects tagged "UsePool", keyed by object name. Release parks a tagged object,
 * inactive, under the pool's object and destroys untagged ones. Pop returns the most recently
 * released object with a matching name, or else clones the prefab. The pool object is found or
 * created on first use.
 */
using UnityEngine;
using System.Collections.Generic;

public class InstancePool : MonoBehaviourEx {
	public static bool CheckUseObjectPool(GameObject prefabOrInstance) {
		return prefabOrInstance.CompareTag("UsePool");
	}

	public static void Clear() {
		main.m_instances.Clear();

		ExtendTransformClear.Clear(main.transform);
	}

	public static bool Release(GameObject instance) {
		if (!CheckUseObjectPool(instance)) {
			instance.Destroy();
			return false;
		}

		List<GameObject> list = null;
		foreach(var pair in main.m_instances) {
			if(pair.Key == instance.name) {
				list = pair.Value;
				break;
			}
		}
		if (null == list) {
			list = new List<GameObject>();
			// The name is the key, so an object whose name differs from its prefab's is stored
			// where Pop(prefab) will not look.
			main.m_instances.Add(instance.name, list);
		}

		list.Add(instance);
		instance.transform.parent = main.transform;
		instance.SetActive(false);

		return true;
	}

	public static GameObject Pop(string prefabName) {
		if (main.m_instances.ContainsKey(prefabName)) {
			var list = main.m_instances[prefabName];
			GameObject go = list[list.Count - 1];
			list.RemoveAt(list.Count - 1);
			if (list.Count == 0) {
				// Empty lists are removed, so a key that is present always has at least one object
				// to take.
				main.m_instances.Remove(prefabName);
			}
			go.transform.parent = null;
			go.SetActive(true);
			Debug.Log("================>成功复活：" + prefabName);
			return go;
		}

		return null;
	}

	public static GameObject Pop(GameObject prefab) {
		GameObject go;
		if (CheckUseObjectPool(prefab)) {
			go = Pop(prefab.name);
			if (null != go) {
				return go;
			}
		}

		go = prefab.Clone();
		// Resetting the name keeps the clone's key equal to the prefab name for its later Release.
		go.name = prefab.name;
		return go;
	}

	static InstancePool main {
		get {
			if (null == m_main) {
				m_main = GameObject.FindObjectOfType<InstancePool>();
			}
			if (null == m_main) {
				m_main = new GameObject().AddComponent<InstancePool>();
				m_main.name = "Instance Pool";
			}
			return m_main;
		}
	}

	private static InstancePool m_main;

	Dictionary<string, List<GameObject>> m_instances = new Dictionary<string, List<GameObject>>();
}
