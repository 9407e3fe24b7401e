using UnityEngine;
#if UNITY_EDITOR 
#endif
public class BundleInfo : ScriptableObject
{
    public BundleManifest manifest;

	public BundleInfo()
	{}
}
