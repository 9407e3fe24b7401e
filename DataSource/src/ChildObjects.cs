/*
 * Component with no members, usable only as a type on a GameObject.
 */
using UnityEngine;

public class ChildObjects : MonoBehaviour
{
}
