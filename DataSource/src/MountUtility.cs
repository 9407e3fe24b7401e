/*
 * Attaches prefabs to named bones. Add finds the bone, or uses the role when none matches, and
 * hangs an empty holder there whose MountObject spawns the prefab on its own Start. Set first
 * destroys every MountObject holder under that bone.
 */
using UnityEngine;

public static class MountUtility
{
    public static GameObject CreateEmptyChild( this Transform self )
    {
        Transform child = new GameObject().transform;
        child.parent   = self;

        // The new GameObject starts at the world origin and keeps that placement when parented, so
        // the local values are reset here.
        Reset( child );
        return child.gameObject;
    }

	public static void Reset( this Transform self )
    {
        self.localRotation = Quaternion.identity;
        self.localPosition = Vector3.zero;
        self.localScale    = Vector3.one;
	}

    public static Transform FindBone( Transform role, string boneName )
    {
        // The result includes role itself; the first name match in the returned order wins, and
        // inactive children are not searched.
        Transform[] transforms = role.GetComponentsInChildren<Transform>();

        foreach( Transform child in transforms )
        {
            if( child.name == boneName )
            {
                return child;
            }
        }

        return null;
    }

    public static MountObject Add( this Transform role, string boneName, GameObject prefab )
    {
        Transform bone = FindBone( role, boneName );

        if( null == bone )
        {
            bone = role;
        }

        // 挂占构造
        GameObject emptyObject   = new GameObject();
        emptyObject.transform.parent = bone;

        Reset( emptyObject.transform );

        MountObject mountObject  = emptyObject.AddComponent<MountObject>();
        mountObject.boneName     = boneName;
        mountObject.prefab       = prefab;

        return mountObject;
    }

    // Clear, before Add new
    public static MountObject Set( this Transform role, string boneName, GameObject prefab )
    {
		Transform bone = FindBone( role, boneName );
        // If no bone matches, Clear gets null and removes nothing, while Add still mounts on the
        // role.
        Clear( bone );

        return Add( role, boneName, prefab );
    }

    public static void Clear( Transform boneOrRole )
    {
        if( null == boneOrRole )
            return;

        // The Role will be mounted New, When role loaded ok.
        MountObject[] mountObjects = boneOrRole.GetComponentsInChildren<MountObject>();

        foreach(  MountObject mountObject in mountObjects )
        {
            if( null != mountObject )
            {
                // Destroy takes effect at the end of the frame, so the holders remain until then.
                GameObject.Destroy( mountObject.gameObject );
            }
        }
    }
}
