/*
 * Serializable record pairing a `ChildObjectId` with a humanoid bone and a prefab.
 */
using System;
using UnityEngine;

[Serializable]
public class ChildObjectInfo
{
	public ChildObjectId    id;
	public HumanBodyBones   parentBone;
    public GameObject       prefab;
}
