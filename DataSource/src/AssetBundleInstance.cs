/*
 * Tracks one asset bundle downloaded through WWW, with a reference count that decides when it may
 * be freed. The manager creates an instance, calls AddRef, runs Load as a coroutine, and later
 * calls Release once per holder. When the count drops to zero, freeTime records a deadline that
 * the manager checks before it calls Dispose.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using Object=UnityEngine.Object;

/// <summary>
/// AssetBundle加载实例
/// </summary>
[Serializable]
public class AssetBundleInstance:IDisposable{
	public AssetBundle assetBundle { get; private set; }
	public enum State { Loading, Loaded }
	public State state=State.Loading;

	//引用计数
	public int refCounter = 0;
	/// <summary>
	/// A value of -1 means the bundle is not scheduled for freeing. Otherwise it holds a
	/// realtimeSinceStartup deadline; for example, a release at 10s gives 15.
	/// </summary>
	public float freeTime = -1;

	private WWW www;
    public string bundleName=string.Empty;
	public const float CollectIntervals = 5f;
	
	/// <param name="bundleName">没有.assetbundle的bundle名字</param>
	public AssetBundleInstance(string bundleName){
		assetBundle = null;
		freeTime = -1;
		this.bundleName=bundleName;
		Debug.Log("Load:"+this.bundleName);
	}

	public void AddRef(){
		this.refCounter++;
		// Taking a reference cancels any pending free, so a bundle that is reused during its grace
		// period is kept.
		this.freeTime = -1;
	}

	public void Release(){
		this.refCounter--;
		if(refCounter==0){
			this.freeTime = Time.realtimeSinceStartup + CollectIntervals;
		}else if(0>this.refCounter){
			throw new Exception("发现引用计数异常:"+this.refCounter);
		}
	}
	
	public IEnumerator Load(){
		//去掉依赖加载，native包中内含了依赖
		if(state==State.Loading){
			Debug.Log("LoadBundle.Begin:"+this.bundleName);
			string url=AssetBundleMngr.GetAssetBundleURL(this.bundleName+".assetBundle");
			www = new WWW (url);
			yield return www;
			// On a download error the state still becomes Loaded and assetBundle stays null, so
			// coroutines polling the state do not wait forever.
			if(!string.IsNullOrEmpty(www.error)){
				Debug.LogError(www.error);
				this.state=State.Loaded;
				yield break;
			}
			this.assetBundle= www.assetBundle;
            if (null == assetBundle)
            {
                Debug.LogError("无法获得assetBundle:" + bundleName);
            }
			Debug.Log("LoadBundle.End:"+this.bundleName);
		}
		this.state=State.Loaded;
		Debug.Log("Loaded:"+this.bundleName);
	}
	
	~AssetBundleInstance(){
		OnDestroy();
	}

	public void Dispose(){
		Debug.Log("Dispose:"+this.bundleName);
		OnDestroy();
	}

	private void OnDestroy(){
		// www is set to null below, so a second call from the finalizer after Dispose does
		// nothing. Unload(true) also unloads objects that were loaded from the bundle.
		if(null!=www){
			if(string.IsNullOrEmpty(www.error)){
				//WWW assetbundle在release的时候如果还在下载，就无法获得assetBundle。
				//因此，需要等到下载完成，才去Dispose它
				//若要统一，可以在EasyAssets中增加通用的下载机制。
				//并且就要求EasyAssets必须在App的生命周期中一直存在。
				//但EasyAssets的作用类似于EasyFile原始版，它的作用只做一个加载库，而不是运行库。
				//考虑到现在需要游戏App运行中加载资源，还是先用简陋普通方法达到，先做一遍。
				if(this.assetBundle)
				this.assetBundle.Unload(true);
				this.assetBundle=null;
			}
			www.Dispose();
			www = null;
		}
	}
}
