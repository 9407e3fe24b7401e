/*
 * Two kinds of placement for added objects: Normal is 0 and Street is 1.
 */
using UnityEngine;

public enum AddObjPlaceType
{
    Normal,
    Street,
}
