/*
 * Child object ids; None is 0, so an unset field reads as None.
 */
using UnityEngine;

 public enum ChildObjectId
    {
        None = 0,
        Test1 = 1,
        Test2 = 2,
    }
