/*
 * Builds a module list from two line files read through AssetFile. Names in the local file are
 * added enabled, and names found only in the remote file are added disabled. ModuleMngr owns one
 * such list on an object kept across scene loads.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

[System.Serializable]
public class ModuleList
{
	[System.Serializable]
	public class ModuleInfo
	{
		public string moduleName;
		public bool enabled = true;
		public ModuleInfo( string inModuleName, bool inEnabled )
		{
			moduleName = inModuleName;
			enabled = inEnabled;
		}
	}
	public List< ModuleInfo > module;
	
	private string remoteModulesPath = "remote_modules.txt";
	private string modulesPath = "modules.txt";

	public ModuleList()
	{
	}
	public void Load()
	{
		Init( AssetFile.ReadLines( remoteModulesPath ), AssetFile.ReadLines( modulesPath ) );
	}
	public void Save()
	{
	}
	public void Init( string[] remoteModules, string[] localModules )
	{
		// Local names go first in file order, duplicates included; a remote name that is already
		// present locally is not added again.
		module.Clear();
		foreach ( string s in localModules )
		{
			module.Add( new ModuleInfo( s, true ) );
		}
		List< string > listLocalModules = new List< string >( localModules );
		foreach ( string s in remoteModules )
		{
			if( false == listLocalModules.Contains( s ) )
				module.Add( new ModuleInfo( s, false ) );
		}
	}
}

public class ModuleMngr : SingleBehaviour< ModuleMngr >
{
	public ModuleList modules = new ModuleList();
	private void Awake()
	{
		DontDestroyOnLoad( gameObject );
	}
	private void Start()
	{
		StartCoroutine( TaskInit() );
	}
	private IEnumerator TaskInit()
	{
		yield break;
	}
	public void Init( string[] remoteModules, string[] localModules )
	{
	}
}
