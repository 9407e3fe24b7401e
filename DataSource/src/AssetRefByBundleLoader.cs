/*
 * When destroyed, releases the loader reference held under GUID, unless GUID is empty.
 */
using UnityEngine;

public class AssetRefByBundleLoader : MonoBehaviour
{
	public string GUID = string.Empty;

	private void OnDestroy()
	{
		if (!string.IsNullOrEmpty(GUID))
		{
			LoaderMngr.Release(GUID);
		}
	}
}
