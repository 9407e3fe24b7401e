/*
 * Extension helpers for destroying, cloning and delaying calls on Unity objects. The Destroy
 * overloads use deferred destruction in play mode and immediate destruction in the editor, where
 * deferred Destroy is not allowed. Delayed calls run as coroutines on the given behaviour, so they
 * stop if its object is deactivated or destroyed.
 */
using UnityEngine;
using System.Collections;
using System;
using Serializer;
public static class CreateUtility {
	public static void Destroy(this GameObject self) {
		if (Application.isPlaying) {
			UnityEngine.Object.Destroy(self);
		} else {
			UnityEngine.Object.DestroyImmediate(self);
		}
	}

	public static void CancelWaitCall(this MonoBehaviour self){
		self.StopCoroutine("_waitCall");
	}

	public static void WaitCall(this MonoBehaviour self, Action func, float time){
		self.StartCoroutine(_waitCall(func, time));
	}

	private static IEnumerator _waitCall(Action func, float time){
		yield return new WaitForSeconds(time);
		func.Invoke();
	}

	public static void WaitCallRealtime(this MonoBehaviour self, Action func, float time){
		self.StartCoroutine(_waitCallRealtime(func, time));
	}

	private static IEnumerator _waitCallRealtime(Action func,float time){
		// The wait is measured in unscaled real time and checked once per frame, so it ignores
		// Time.timeScale and the call can run up to a frame late.
		float endTime = Time.realtimeSinceStartup + time;
		while (Time.realtimeSinceStartup < endTime) {
			yield return new WaitForEndOfFrame();
		}
		func.Invoke();
	}

	public static void Destroy(this Component self) {
		if (Application.isPlaying) {
			UnityEngine.Object.Destroy(self);
		} else {
			UnityEngine.Object.DestroyImmediate(self);
		}
	}

	public static bool HasComponent<T>(this Component self) where T : Component {
		return null != self.GetComponent<T>();
	}

	public static bool HasComponentInChild<T>(this Component self) where T : Component {
		return null != self.GetComponentInChildren<T>();
	}

	public static T Clone<T>(this GameObject self) where T : UnityEngine.Object {
		if (null == self) {
			throw new ArgumentNullException();
		}
		// The as cast gives null when the instantiated copy cannot be cast to T.
		return UnityEngine.Object.Instantiate(self) as T;
	}

	public static GameObject Clone(this GameObject self) {
		return Clone<GameObject>(self);
	}

	public static void RemoveAllComponent<T>(this GameObject go) where T:Component {
		var items = go.GetComponents<T>();
		for (int i = 0; i < items.Length; i++) {
			items[i].Destroy();
		}
	}

	public static GameObject CloneTo(this GameObject self, Transform parent) {
		var obj = self.Clone<GameObject>();
		obj.transform.parent = parent;
		obj.transform.Reset();
		// Instantiate appends "(Clone)" to the name, and copying the source name back keeps
		// lookups by name working.
		obj.name = self.name;
		return obj;
	}
}
