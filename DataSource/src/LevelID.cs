/*
 * Level ids; the type's default value, 0, is Level01, not None (-1).
 */
using UnityEngine;

public enum LevelID
{
    None = -1,

    //正式区域
    Level01 = 0,
    Level02 = 1,
    Level03 = 2,
    Level04 = 3,

    //非正式区域
    LevelDefault = -2,

    TestLevel01 = 100,
}
