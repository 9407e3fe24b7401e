/*
 * Pairs one material with named sprite rectangles; GetSprite returns the first sprite with the
 * given name, or null.
 */
using UnityEngine;

public class GridAtlas : MonoBehaviour {
	[System.Serializable]
	public class Sprite {
		public string name;
		public Rect uv;
		public Align align;
		public Vector2 size = new Vector2(1.0f, 1.0f);
	}

	public Material mat;
	public Sprite[] sprites;

	public Sprite GetSprite(string name) {
		foreach (Sprite sprite in sprites) {
			if (sprite.name == name) {
				return sprite;
			}
		}

		return null;
	}
}
