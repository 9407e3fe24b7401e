/*
 * Creates instances from a prefab listed in the StaticAssets asset under Resources, for use when
 * bundle mode is off. No bundle references are taken.
 */
using System.Collections;
using UnityEngine;

public class ResourceLoader:IAssetLoader{
	public GameObject instance{ get; private set;}
	private GameObject m_assetPrefab;

	public ResourceLoader(string assetName){
		// The prefab is resolved once here; CreateTo only clones it and finishes in one step.
		AssetStaticList asset = Resources.Load ("StaticAssets", typeof(AssetStaticList)) as AssetStaticList;
		if (asset != null) {
			m_assetPrefab = asset.GetAsset<GameObject>(assetName);
			if (null == m_assetPrefab) {
				Debug.LogError("[ResourceMode] missing asset : " + assetName);
			}
		}else{
			Debug.LogError ("[ResourceMode]StaticAssets not found!");
		}
		
	}
	public IEnumerator CreateTo(Transform parent){
		this.instance = CreateUtility.CloneTo (m_assetPrefab, parent);
		yield break;
	}
}
