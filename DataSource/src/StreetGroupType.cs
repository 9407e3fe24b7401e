/*
 * Street group kinds: Normal is 0, which is also the default, and Rare is 1.
 */
using UnityEngine;

public enum StreetGroupType
{
    Normal = 0,
    Rare = 1,
}
