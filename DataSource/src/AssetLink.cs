/*
 * On Awake, asks an AsyncLoader to create the asset named by type and alias under this transform.
 */
using UnityEngine;

public class AssetLink : MonoBehaviour
{
	public AssetType type;
	public string alias;

	private void Awake()
	{
		AsyncLoader loader = new AsyncLoader(this);
		loader.CreateAsync(transform, type, alias);
	}
}
