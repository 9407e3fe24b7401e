/*
 * Nine alignment values, numbered 0 to 8: Center, then the four edges, then the four corners.
 */
using UnityEngine;

	/// <summary>
	/// 对齐方式
	/// </summary>
public enum Align
{
	Center,
	Left,
	Top,
	Right,
	Bottom,
	TopLeft,
	TopRight,
	BottomLeft,
	BottomRight,
}
