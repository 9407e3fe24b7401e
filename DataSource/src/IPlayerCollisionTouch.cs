/*
 * Contract that exposes a collision normal vector and an associated GameObject.
 */
using UnityEngine;

public interface IPlayerCollisionTouch
{
    Vector3 normal { get; }
    GameObject gameObject { get; }
}
