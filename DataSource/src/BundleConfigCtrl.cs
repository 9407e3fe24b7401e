/*
 * Maps level IDs onto asset groups in the shared AssetConfig data. SetLevel writes an enable flag
 * and saves, and GetLevel reads the flag back after a fresh load.
 */
using UnityEngine;


public class BundleConfigCtrl
{
	public void SetLevel( LevelID levelId, bool enable )
	{
		switch( levelId )
		{
		case LevelID.Level01:
			SingleBehaviour< AssetConfig >.main.data.SetEnable( AssetGroup.Level01, enable );
			break;
		case LevelID.Level02:
			SingleBehaviour< AssetConfig >.main.data.SetEnable( AssetGroup.Level02, enable );
			break;
		case LevelID.Level03:
			SingleBehaviour< AssetConfig >.main.data.SetEnable( AssetGroup.Level03, enable );
			break;
		case LevelID.Level04:
			SingleBehaviour< AssetConfig >.main.data.SetEnable( AssetGroup.Level04, enable );
			break;
		}
		// Saves even when the level matched no case, which rewrites the config unchanged.
		SingleBehaviour< AssetConfig >.main.Save();
	}
	/// <summary>
	/// Reloads the config first so the answer reflects the saved file. When bundles are off, every
	/// level counts as available. A level outside Level01 to Level04 reads as unavailable.
	/// </summary>
	public bool GetLevel( LevelID levelId )
	{
		SingleBehaviour< AssetConfig >.main.Load();
		if( false == SingleBehaviour< AssetConfig >.main.data.useBundle )
		{
			return true;
		}
		switch( levelId )
		{
		case LevelID.Level01:
			return SingleBehaviour< AssetConfig >.main.data.GetEnable( AssetGroup.Level01 );
		case LevelID.Level02:
			return SingleBehaviour< AssetConfig >.main.data.GetEnable( AssetGroup.Level02 );
		case LevelID.Level03:
			return SingleBehaviour< AssetConfig >.main.data.GetEnable( AssetGroup.Level03 );
		case LevelID.Level04:
			return SingleBehaviour< AssetConfig >.main.data.GetEnable( AssetGroup.Level04 );
		}
		return false;
	}
}
