using UnityEngine;
#if UNITY_EDITOR 
using UnityEditor;
#endif
public class BundleInfo : ScriptableObject
{
    public BundleManifest manifest;

	public BundleInfo()
	{}
}
