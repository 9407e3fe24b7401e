/*
 * Id enum with a single member; Test is 0, which is also the default.
 */
using UnityEngine;

    public enum TellID {
        Test,
    }
