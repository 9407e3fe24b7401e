/*
 * Stage ids centred on zero: Left -1, Center 0, Right 1, and None -2.
 */
using UnityEngine;

	public enum StageID
	{
		None = -2,
		Left = -1,
		Center = 0,
		Right = 1,
	}
