/*
 * Each frame while mode is not None, activates the child whose name equals the mode's name; Get
 * returns null when no child matches.
 */
using UnityEngine;

public class UIViewTweenCtrl : MonoBehaviour {

	public Mode mode;

	void Update() {
		if (Mode.None != mode) {
			var go = Get(mode);
			go.SetActive(true);
		}
	}
	GameObject Get(Mode mode) {
		string name = mode.ToString();
		for (int i = 0; i < transform.childCount; ++i) {
			var child = transform.GetChild(i);
			if (null != child && child.name == name) {
				return child.gameObject;
			}
		}
		return null;
	}
	public enum Mode {
		None,
	}
}
