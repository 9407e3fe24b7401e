/*
 * Start runs a coroutine that opens a WWW request for path after ToStreamingAssetsURL and waits
 * for it to finish.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TestLoadBundleInfo : MonoBehaviour
{
	public string path;

	void Start()
	{
		StartCoroutine(Load());
	}

	IEnumerator Load()
	{
		WWW www = new WWW(path.ToStreamingAssetsURL());
		yield return www;
		
	}
}
