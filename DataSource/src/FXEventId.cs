/*
 * Effect event ids with implicit values: Test1 is 0 and Test2 is 1.
 */
using UnityEngine;

 public enum FXEventId {
        Test1,
        Test2,
    }
