/*
 * Values run from 0 to 3; Default is 0, the same as default(TestLocalDataEnum).
 */
using UnityEngine;

    public enum TestLocalDataEnum
    {
        Default = 0,
        UI = 1,
        UI2 = 2,
        UI3 = 3,
    }
