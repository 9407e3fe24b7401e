/*
 * Tag string constants, each spelled the same as its field name.
 */
using UnityEngine;

public static class Tags
{
    public const string Player = "Player";

    public const string Gold = "Gold";

    public const string UsePool = "UsePool";

    public const string Wall = "Wall";
}
