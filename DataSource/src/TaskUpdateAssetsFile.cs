/*
 * Keeps a local copy of remote files in step with an index.txt made of "path : md5 : size" lines.
 * The task fetches the remote index, reads the local one from persistent data, diffs the two into
 * change and remove tables, and downloads each changed file whose local MD5 does not already
 * match. Each stage runs as a nested coroutine that finishes before the next begins. The remote
 * index is saved locally only when no step failed, so failed files show up as changes again on the
 * next run. PersistentFileUtil supplies the directory, path and URL helpers.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Collections.Generic;

public static class PersistentFileUtil
{
	public static void WriteFile( string localPath, byte[] bytes )
	{
		CheckOrCreateFilePath( localPath );
		File.WriteAllBytes( localPath, bytes );
	}
	/// <summary>
	/// Returns true only when the directory was missing and has just been created.
	/// </summary>
	public static bool CheckOrCreateFilePath( string localPath )
	{
		return CheckOrCreatePath( GetDirectaryPath( localPath ) );
	}
	private static bool CheckOrCreatePath( string directoryPath )
	{
		if( false == Directory.Exists( directoryPath ) )
		{
			Directory.CreateDirectory( directoryPath );
			return true;
		}
		return false;
	}
	/// <summary>
	/// Cuts at whichever separator comes last, so "a/b\c.txt" keeps "a/b".
	/// </summary>
	public static string GetDirectaryPath( string path )
	{
		int sep = path.LastIndexOf( '/' );
		sep = Mathf.Max( sep, path.LastIndexOf( '\\' ) );
		return path.Substring( 0, sep );
	}
	public static bool CheckWindowsLocalHost( string remoteHost )
	{
		return remoteHost.Contains( ":\\" );
	}
	public static string GetURL( string url )
	{
		string finalURL = url;
		if( false == finalURL.Contains( "://" ) )
		{
			finalURL = "file:///" + finalURL;
		}
		return finalURL;
	}
}
public class TaskUpdateAssetsFile : ITaskBehaviour
{
	private const string IndexFilename = "index.txt";
	public string remoteHost;
	public string localAssetDirectory = string.Empty;
	public string localCacheDirectory = string.Empty;
	/// <summary>
	/// Successes count files that already matched plus files written. Failures count errors on the
	/// index download, paths outside the folder, file downloads and file writes.
	/// </summary>
	[SerializeField]
	private int m_resultSuccess;
	[SerializeField]
	private int m_resultFail;
	[SerializeField]
	private int m_totalCount;
	/// <summary>
	/// The ratio of successes to changed entries, so 3 of 4 gives 0.75. With no changes it stays at
	/// 0 and jumps to 1 once the task finishes.
	/// </summary>
	public override float progress
	{
		get
		{
			if( 0 == m_changeInfos.Count )
				return isDone ? 1.0f : 0.0f;
			return m_resultSuccess / ( float )( m_changeInfos.Count );
		}
	}
	/// <summary>
	/// Remote and local hold the parsed indexes; remove and change are rebuilt from them by
	/// taskMakeChangeTable.
	/// </summary>
	private UpdateAssetsFile m_remoteInfos = new UpdateAssetsFile();
	private UpdateAssetsFile m_localInfos = new UpdateAssetsFile();
	private UpdateAssetsFile m_removeInfos = new UpdateAssetsFile();
	private UpdateAssetsFile m_changeInfos = new UpdateAssetsFile();
	[SerializeField]
	private string debugLocalDocPath = null;
	private void Start()
	{
		debugLocalDocPath = Application.persistentDataPath;
		StartCoroutine( taskUpdate() );
	}
	private IEnumerator taskUpdate()
	{
		m_resultSuccess = 0;
		m_resultFail = 0;
		float startTime = Time.realtimeSinceStartup;
		Log( "更新...开始" );
		//	■获取完整的index
		yield return StartCoroutine( taskGetRemoteIndex() );
		yield return StartCoroutine( taskGetLocalIndex() );
		//
		//	■建立差异表
		yield return StartCoroutine( taskMakeChangeTable() );
		List< KeyValuePair< string, string > > completePaths = new List< KeyValuePair< string, string > >();
		yield return StartCoroutine( taskUpdateAssetFiles( completePaths ) );
		//
		//	顺便创建该Index文件，用于运行过程中的比较
		if( 0 == m_resultFail )
		{
			Log( "写入索引文件!" );
			taskWriteIndexFileToLocal();
		}
		else
		{
			Log( "更新失败(" + m_resultFail + ")，未写入索引文件!" );
		}
		//	update done
		float lengthTime = Time.realtimeSinceStartup - startTime;
		PrintUpdateLog( lengthTime );
		//
		Log( "更新...完成." );
		// isDone is what TaskCtrl polls; state is set to OK whatever the failure count.
		isDone = true;
		state = TaskState.OK;
		gameObject.SetActive( false );
	}
	private void PrintUpdateLog( float lengthTime )
	{
		Log( "更改:" + m_changeInfos.Count );
		Log( "移除:" + m_removeInfos.Count );
		Log( "成功:" + m_resultSuccess );
		Log( "失败:" + m_resultFail );
		Log( "总耗时:" + lengthTime );
	}
	private string GetRemoteURL( string subPath )
	{
		return PersistentFileUtil.GetURL( remoteHost + "/" + subPath ).Replace( '\\', '/' );
	}
	/// <summary>
	/// A localAssetDirectory of "/assets/" is trimmed to "assets", so "a.bin" maps to
	/// persistentDataPath + "/assets/a.bin". An empty subPath yields the folder ending in '/',
	/// which IsInLocalDirectory uses as its base.
	/// </summary>
	private string GetLocalPath( string subPath )
	{
		if( string.IsNullOrEmpty( localAssetDirectory ) )
		{
			return ( Application.persistentDataPath + "/" + subPath ).Replace( '\\', '/' );
		}
		return ( Application.persistentDataPath + "/" + localAssetDirectory.Trim( '/' ) + "/" + subPath ).Replace( '\\', '/' );
	}
	private IEnumerator taskGetRemoteIndex()
	{
		Log( "从服务器获取索引信息...开始" );
		//	注意因为index本身是TextAsset，而TextAsset会把文本内容作为UTF8的BOM文件头处理
		//	所以为了必要的区分，主动加上了.txt的后缀
		string url = GetRemoteURL( IndexFilename );
		Log( "load : " + url );
		WWW www = new WWW( url ); //When using WWW, use the 'file' uri scheme instead of 'files'. Example: file:///projectdir/Assets/Resources/Spaceship.prefab
		yield return www;
		// On an error the remote table stays empty, so no changes are found, and the counted
		// failure stops the index from being written.
		if( string.IsNullOrEmpty( www.error ) )
		{
			m_remoteInfos.FromText( www.text );
		}
		else
		{
			Log( www.error );
			m_resultFail ++;
		}
		Log( "从服务器获取索引信息...完成" );
	}
	private IEnumerator taskGetLocalIndex()
	{
		Log( "从本地读索引信息...开始" );
		string indexPath = GetLocalPath( IndexFilename );
		// Without a local index the local table is empty and every remote entry becomes a change.
		// Files whose MD5 already matches are still not downloaded again.
		if( File.Exists( indexPath ) )
		{
			m_localInfos.FromLines( File.ReadAllLines( indexPath ) );
		}
		else
		{
			Log( "本地没找到文件index.txt" );
		}
		yield return new WaitForEndOfFrame();
		Log( "从本地读索引信息...完成" );
	}
	private IEnumerator taskMakeChangeTable()
	{
		Log( "生成差异表...开始" );
		//	被移除的是 local - remote
		m_removeInfos = UpdateAssetsFile.GetRemove( m_localInfos, m_remoteInfos );
		//	需要修改的是 local <> remote
		m_changeInfos = UpdateAssetsFile.GetChange( m_localInfos, m_remoteInfos );
		m_totalCount += m_changeInfos.Count;
		Log( "生成差异表...完成" );
		yield return new WaitForEndOfFrame();
	}
	private IEnumerator taskRemoveInvalidFiles()
	{
		for( int i = 0; i < m_removeInfos.Count; ++i )
		{
			UpdateAssetsFileItem node = m_removeInfos.GetByIndex( i );
			//
			string localPath = GetLocalPath( node.filePath );
			// Entries whose path resolves outside the local asset folder, such as ones using "..",
			// are skipped rather than deleted.
			if( false == IsInLocalDirectory( localPath ) )
			{
				Log( "Skip:" + node.filePath );
				continue;
			}
			Log( "Del:" + localPath );
			try
			{
				File.Delete( localPath );
			}
			catch ( System.Exception )
			{
			}
		}
		yield break;
	}
	private IEnumerator taskUpdateAssetFiles( List< KeyValuePair< string, string > > outputCompletedAssetPath )
	{
		//	然后，先更新本包内的东西
		Log( "下载数据包...开始:" + m_changeInfos.Count );
		for( int i = 0; i < m_changeInfos.Count; ++i )
		{
				UpdateAssetsFileItem node = m_changeInfos.GetByIndex( i );
			// A path that escapes the local folder counts as a failure and is not downloaded,
			// which also keeps the index from being written.
			if( false == IsInLocalDirectory( GetLocalPath( node.filePath ) ) )
			{
				Debug.LogError( "出错了:" + node.filePath );
				m_resultFail ++;
				continue;
			}
			Debug.Log( "下载:node.key=" + node.filePath + ", node.value=" + node.md5Code );
			// A matching local hash counts as a success without a download, so a lost local index
			// does not force intact files to be fetched again.
			if( false == CheckLocalMD5( node.filePath, node.md5Code ) )
			{
				Debug.Log("1");
				yield return StartCoroutine( taskDownloadFile( node.filePath ) );
				Debug.Log("1.5");
				outputCompletedAssetPath.Add( new KeyValuePair< string, string >( node.filePath, node.filePath ) );
				Debug.Log("1.6");
			}
			else
			{
				Debug.Log("2");
				Log( node.filePath + "...pass!" );
				m_resultSuccess ++;
				// Yields once per skipped file, which spreads a long pass over several frames.
				yield return new WaitForEndOfFrame();
			}
		}
		Log( "下载数据包...完成" );
	}
	private bool IsInLocalDirectory( string localPath )
	{
		try
		{
			// GetFullPath resolves ".." segments. The trailing '/' stops a sibling such as
			// ".../assets2/x" from matching the base ".../assets/". Any path error yields false.
			string baseDir = Path.GetFullPath( GetLocalPath( string.Empty ) ).Replace( '\\', '/' ).TrimEnd( '/' ) + "/";
			string fullPath = Path.GetFullPath( localPath ).Replace( '\\', '/' );
			return fullPath.StartsWith( baseDir, System.StringComparison.Ordinal );
		}
		catch ( System.Exception )
		{
			return false;
		}
	}
	private bool CheckLocalMD5( string path, string md5 )
	{
		string localPath = GetLocalPath( path );
		// A plain string comparison, so the index hash must match MD5.ComputeFromFile's output
		// exactly, letter case included.
		return MD5.ComputeFromFile( localPath ) == md5;
	}
	private IEnumerator taskDownloadFile( string path )
	{
		Debug.Log( "Download:" + path );
		//	① 获取远端的下载地址
		string url = GetRemoteURL( path );
		Debug.Log( "Download.URL=" + url );
		//	② 建立新路径
		string localPath = GetLocalPath( path );
		Debug.Log( "Download.localPath=" + localPath );
		
		//	③ 然后，更新这些文件到本地指定的目录
		using( WWW www = new WWW( url ) )
		{
			Debug.Log( "Download.WWW!" );
			//
			yield return www;
			//
			if( string.IsNullOrEmpty( www.error ) )
			{
				Debug.Log( "Download.OK!" );
				try
				{
					Debug.Log( "Download.WriteFile" + localPath );
					// WriteFile creates any missing parent directories first. A success is counted
					// only after the write, and an exception counts as a failure.
					PersistentFileUtil.WriteFile( localPath, www.bytes );
					Log( "Download:" + url + " > " + localPath );
					m_resultSuccess ++;
				}
				catch ( System.Exception )
				{
					m_resultFail ++;
				}
			}
			else
			{
				Debug.LogError( "出错了:" + www.error );
				m_resultFail ++;
			}
		}
	}
	private void taskWriteIndexFileToLocal()
	{
		string localPath = GetLocalPath( IndexFilename );
		PersistentFileUtil.CheckOrCreateFilePath( localPath );
		// Writes the remote table, which after a run with no failures matches the files now on
		// disk; invalid items are dropped.
		File.WriteAllLines( localPath, m_remoteInfos.ToLines() );
	}
	private void Log( string str )
	{
		Debug.Log( str );
	}
}
