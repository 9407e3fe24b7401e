/*
 * Returns the shift that moves a rectangle centred on the origin so the named edge or corner lands
 * on the origin; for size (2, 4), TopLeft gives (1, -2).
 */
using UnityEngine;

public static class AlignUtility {
	public static Vector2 GetAlignOffset(Align align, Vector2 size) {
		switch (align) {
			case Align.Left:
			return new Vector2(size.x / 2.0f, 0.0f);
			case Align.Top:
			return new Vector2(0.0f, -size.y / 2.0f);
			case Align.Right:
			return new Vector2(-size.x / 2.0f, 0.0f);
			case Align.Bottom:
			return new Vector2(0.0f, size.y / 2.0f);
			case Align.TopLeft:
			return new Vector2(size.x / 2.0f, -size.y / 2.0f);
			case Align.TopRight:
			return new Vector2(-size.x / 2.0f, -size.y / 2.0f);
			case Align.BottomLeft:
			return new Vector2(size.x / 2.0f, size.y / 2.0f);
			case Align.BottomRight:
			return new Vector2(-size.x / 2.0f, size.y / 2.0f);
			// Values without their own case fall through to the Center result of no offset.
			default:
			case Align.Center:
			return new Vector2(0.0f, 0.0f);
		}
	}
}
