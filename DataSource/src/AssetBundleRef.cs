/*
 * Releases its bundle chain in the manager when the tagged object is destroyed during play.
 */
using UnityEngine;

public class AssetBundleRef:MonoBehaviour{
	public string bundleName;

	void OnDestroy () {
		if(Application.isPlaying){
			if(null!=AssetBundleMngr.main)
			AssetBundleMngr.main.Release (this.bundleName);
		}
	}

}
