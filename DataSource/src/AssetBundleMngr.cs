/*
 * Owns every loaded bundle instance and handles its lifetime. Bundles form chains through each
 * BundleData's parent. WaitLoaded loads and references a whole chain from root to leaf, and
 * Release drops one reference on each member of that chain. Update frees instances whose count has
 * stayed at zero past their grace time. The class also chooses between bundle loading and
 * Resources loading, based on the asset config.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using EasyAssets;

public class AssetBundleMngr:SingleBehaviour<AssetBundleMngr>{
	private bool useBundle=true;
    public List<AssetBundleInstance> m_bundleInstances = new List<AssetBundleInstance>();
	public float overtimeIntervals = 3;
	public bool debugCollect = false;
	
	void Awake(){
		DontDestroyOnLoad (gameObject);
	}

	void Start(){
		SingleBehaviour<AssetConfig>.main.Load();
		useBundle = SingleBehaviour<AssetConfig>.main.data.useBundle;
	}

	void Update(){
		if (debugCollect) {
            debugCollect = false;
			Collect();
		}
	    // Example: the count hits 0 at t=10, so freeTime becomes 15, and the instance is disposed
	    // on the first Update after t=18.
	    ProcOvertime();
	}

	public void ProcOvertime(){
		this.m_bundleInstances.RemoveAll(delegate (AssetBundleInstance ins) {
			if(ins.refCounter==0&&0<=ins.freeTime&&ins.freeTime+overtimeIntervals<Time.realtimeSinceStartup){
				ins.Dispose();
				return true;
			}
			return false;
		});
	}

	/// <summary>
	/// Disposes every zero-count instance immediately, ignoring freeTime. Setting debugCollect runs
	/// this once on the next Update.
	/// </summary>
	public void Collect(){
		this.m_bundleInstances.RemoveAll (delegate (AssetBundleInstance ins) {
			if(ins.refCounter==0){
				ins.Dispose();
				return true;
			}
			return false;
		});
	}

	/// <summary>
	/// Disposes all instances, including those still referenced.
	/// </summary>
	public void ForceCollectAll(){
		this.m_bundleInstances.RemoveAll (delegate (AssetBundleInstance ins) {
			ins.Dispose();
			return true;
		});
	}

	public void Release(string bundleName){
		List<string> list= GetInheritList(bundleName);
		foreach(var curBundle in list){
			var bundleIns=Find(curBundle);
			bundleIns.Release();
		}
	}

	public static IAssetLoader CreateByAlias(string alias){
		if (SingleBehaviour<AssetBundleMngr>.main.useBundle) {
			string assetPath = SingleBehaviour<BundleDataMngr>.main.AssetAliasToAssetPath(alias);
			// An unknown alias is only logged; a loader with that path is still returned.
			if(string.IsNullOrEmpty(assetPath)){
				Debug.LogError("Asset not found!"+alias);
			}
			Debug.Log("AssetBundle"+alias+"->"+assetPath);
			return new AssetBundleLoader(assetPath);
		} else {
			Debug.Log("Resource:"+alias+"->"+alias);
			return new ResourceLoader(alias);
		}
	}
	
	public static string GetAssetBundleURL(string filename){
		return LocalIO.persistentAssetsBundles.GetFile(filename).ToUrl();
	}
	//取得继承列表
	private List<string> GetInheritList(string leafBundleName){
		// Walks parent links starting from the leaf. For leaf C with parent B and root A, the list
		// is [C, B, A].
		List<string> list = new List<string>();
		BundleData cur = SingleBehaviour<BundleDataMngr>.main.Find(leafBundleName);
		while(cur!=null){
			list.Add(cur.name);
			cur = SingleBehaviour<BundleDataMngr>.main.Find(cur.parent);
		}
		return list;
	}

	public IEnumerator WaitLoaded(string bundleName){
		List<string> bundleList = GetInheritList (bundleName);
		// Reversed to [A, B, C], so parents are loaded before the bundles that depend on them.
		bundleList.Reverse ();

		foreach(var curBundleName in bundleList){
			var bundleIns = Find (curBundleName);
			// The first requester creates, references and loads the instance. Later requesters add
			// a reference and check each frame until the first load sets Loaded.
			if (bundleIns == null) {
				bundleIns=new AssetBundleInstance(curBundleName);
				bundleIns.AddRef();
				m_bundleInstances.Add(bundleIns);
				yield return StartCoroutine(bundleIns.Load());
			}else{
				bundleIns.AddRef();
				while(bundleIns.state!=AssetBundleInstance.State.Loaded){
					yield return new WaitForEndOfFrame();
				}
			}
		}
	}

	public T LoadAsset<T>(string assetPath) where T:UnityEngine.Object{
		BundleData assetBundleNameData=SingleBehaviour<BundleDataMngr>.main.FindByAssetPath (assetPath);
		AssetBundleInstance assetBundleIns = Find (assetBundleNameData.name);
		// Throws unless the bundle holding the path is registered and has finished loading, which
		// is the case after WaitLoaded completes.
		if (assetBundleIns == null || assetBundleIns.state != AssetBundleInstance.State.Loaded) {
			throw new Exception ("资源包未加载就绪，无法取得资源！assetPath=" + assetPath);
		} else {
			return assetBundleIns.assetBundle.Load (StringUtility.GetFilename(assetPath), typeof(T)) as T;
		}
	}

	private AssetBundleInstance Find(string bundleName){
		return m_bundleInstances.Find (delegate(AssetBundleInstance ins) {
			return ins.bundleName == bundleName;
		});
	}
}
