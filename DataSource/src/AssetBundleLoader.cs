/*
 * Creates a prefab instance from an asset bundle. It waits for the bundle chain to load, clones
 * the prefab under the given parent, and tags the clone with the bundle name so that destroying
 * the clone releases the references taken while waiting.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// AssetBundle
/// </summary>
public class AssetBundleLoader:IAssetLoader{
	private string m_path;

	public GameObject instance{ get; private set;}
	public AssetBundleLoader(string path){
		this.m_path = path;
		instance = null;
	}

	public IEnumerator CreateTo(Transform parent){
		Debug.Log("Create:"+m_path);
		BundleData bundle=SingleBehaviour<BundleDataMngr>.main.FindByAssetPath(m_path);
		if(bundle==null){
			Debug.LogError("Bundle not found!"+m_path);
			yield break;
		}
		string bundleName = bundle.name;
		//等待资源包加载就绪
		yield return SingleBehaviour<AssetBundleMngr>.main.StartCoroutine(SingleBehaviour<AssetBundleMngr>.main.WaitLoaded(bundleName));
		GameObject prefab = SingleBehaviour<AssetBundleMngr>.main.LoadAsset<GameObject> (m_path);
		this.instance = CreateUtility.CloneTo (prefab, parent);

		AssetBundleRef refComp = this.instance.AddComponent<AssetBundleRef> ();
		refComp.bundleName = bundleName;

		// With no parent the clone is destroyed at once, which releases those references again.
		if (null == parent) {
			CreateUtility.Destroy (this.instance);
		}
	}
}
