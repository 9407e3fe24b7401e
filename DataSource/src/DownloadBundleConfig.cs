/*
 * Downloads bundleconfig.txt from host, parses it, parses the copy from LocalIO.assets, and writes
 * their MergeBoolOr result to outputPath in LocalIO.cache. OnTask waits for the download coroutine
 * before the local read and merge, because the merge needs both configs, and then deactivates this
 * object.
 */
using UnityEngine;
using System.Collections;
using EasyAssets;
using System.IO;
public class DownloadBundleConfig : MonoBehaviour
{
	public string host;
	public string outputPath;
	EasyConfig m_remoteConfig;
	EasyConfig m_localConfig;
	void Start()
	{
		StartCoroutine( OnTask() );
	}
	IEnumerator Step1_LoadRemoteConfig()
	{
		// The URL is host plus "/bundleconfig.txt", so host is set without a trailing slash.
		using( WWW www = new WWW( host + "/bundleconfig.txt" ) )
		{
			yield return www;
			using( StringReader reader = new StringReader( www.text ) )
			{
				m_remoteConfig = EasyConfig.Parser.ParseDoc( reader );
				Debug.Log( www.text );
			}
		}
	}
	void Step2_LoadLocalConfig()
	{
		LocalFile localFile = LocalIO.assets.GetFile("bundleconfig.txt" );
		using( StringReader reader = new StringReader( localFile.ReadAllText() ) )
		{
			m_localConfig = EasyConfig.Parser.ParseDoc( reader );
			Debug.Log( localFile.ReadAllText() );
		}
	}
	void Step3_Merge()
	{
		m_localConfig = EasyConfig.MergeBoolOr( m_remoteConfig, m_localConfig );
		LocalFile localFile = LocalIO.cache.GetFile( outputPath );
		localFile.WriteText( m_localConfig.WriteToString() );
	}
	IEnumerator OnTask()
	{
		yield return StartCoroutine( Step1_LoadRemoteConfig() );
		Step2_LoadLocalConfig();
		Step3_Merge();
		gameObject.SetActive( false );
	}
}
