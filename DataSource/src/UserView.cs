/*
 * Rebuilds the pairs list every frame from the current user's attribute snapshot, so the inspector
 * shows live values.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DataSource;
public class UserView : MonoBehaviour {
	[Serializable]
	public class Pair {
		public EffectType type;
		public float value;
	}
	public List<Pair> pairs = new List<Pair>();
	void Update() {
		pairs.Clear();
		User.main.snapshot.Foreach((type, value) =>
		{
			var pair = new Pair();
			pair.type = type;
			pair.value = value;
			pairs.Add(pair);
		});
	}
}
