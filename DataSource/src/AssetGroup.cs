/*
 * Asset groups with explicit values: Default 0, two roles, and four levels.
 */
using UnityEngine;

public enum AssetGroup
{
	Default = 0,
	Role01 = 1,
	Role02 = 2,
	Level01 = 3,
	Level02 = 4,
	Level03 = 5,
    Level04 = 6,
}
