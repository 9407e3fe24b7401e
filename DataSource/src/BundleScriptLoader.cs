/*
 * Starts an asynchronous load of the configured asset type and name from Awake or Start, depending
 * on mode; with Mode.None nothing is loaded.
 */
using UnityEngine;

public class BundleScriptLoader : MonoBehaviour
{
	public AssetType type;
	public string assetName = string.Empty;
	public enum Mode
	{
		None,
		OnAwake,
		OnStart,
	}
	public Mode mode = Mode.OnAwake;
	private void Start()
	{
		if( mode == Mode.OnStart )
			Hold();
	}
	private void Awake()
	{
		if( mode == Mode.OnAwake )
			Hold();
	}
	private void Hold()
	{
		AsyncLoader asyc = new AsyncLoader( this );
		asyc.LoadAsync( type, assetName );
	}
	private void Free()
	{
	}
}
