/*
 * Holds the folders that the asset code reads and writes, each exposed as a read-only static
 * property over one LocalFolder built once in a static field initializer. Most are rooted under
 * Application.persistentDataPath. The rest come from the project folder,
 * Application.streamingAssetsPath, the log folder type or a plain LocalFolder.
 */
using UnityEngine;

namespace EasyAssets
{
	public static class LocalIO
	{
		/// <summary>
		/// Returns the assets/allbundles folder, which is a different instance from
		/// persistentAssetsBundles (assets/bundles).
		/// </summary>
		public static LocalFolder loadBundles
		{
			get { return m_persistentAssetsAllbundles; }
		}

		public static LocalFolder outputBundles
		{
			get { return m_outputBundles; }
		}

		public static LocalFolder streamingAssets
		{
			get { return m_streamingAssets; }
		}

		public static LocalFolder project
		{
			get { return m_project; }
		}

		public static LocalFolder projectTemp
		{
			get { return m_projectTemp; }
		}

		public static LocalFolder downloads
		{
			get { return m_cacheDownloads; }
		}

		public static LocalFolder cache
		{
			get { return m_cache; }
		}

		public static LocalFolder temp
		{
			get { return m_temp; }
		}

		public static LocalFolder direct
		{
			get { return m_direct; }
		}

		public static LocalFolder log
		{
			get { return m_log; }
		}

		public static LocalFolder persistentAssets
		{
			get { return m_persistentAssets; }
		}

		public static LocalFolder persistentAssetsBundles
		{
			get { return m_persistentAssetsBundles; }
		}

		public static LocalFolder persistent
		{
			get { return m_persistent; }
		}

		/// <summary>
		/// Returns the same instance as persistentAssets, so both names reach
		/// persistentDataPath/assets.
		/// </summary>
		public static LocalFolder assets
		{
			get { return m_persistentAssets; }
		}

		/// <summary>
		/// These initializers run once, when LocalIO is first used. Paths are built by appending a
		/// subpath to Unity's path properties, e.g. persistentDataPath + "/cache".
		/// </summary>
		static private LocalFolder m_outputBundles = new LocalFolderProject( "Bundles" );
		static private LocalFolder m_streamingAssets = new LocalFolderSet( Application.streamingAssetsPath );
		static private LocalFolder m_project = new LocalFolderProject();
		static private LocalFolder m_projectTemp = new LocalFolderProject( "Temp" );
		static private LocalFolder m_direct = new LocalFolder();
		static private LocalFolder m_temp = new LocalFolderSet( Application.persistentDataPath + "/temp" );
		static private LocalFolder m_log = new LocalFolderLog();
		static private LocalFolder m_persistentAssets = new LocalFolderSet( Application.persistentDataPath + "/assets" );
		/// <summary>
		/// Both assets/bundles and assets/allbundles nest inside the assets folder above.
		/// </summary>
		static private LocalFolder m_persistentAssetsBundles = new LocalFolderSet( Application.persistentDataPath + "/assets/bundles" );
		static private LocalFolder m_persistent = new LocalFolderSet( Application.persistentDataPath );
		/// <summary>
		/// Downloads sits inside cache, so anything done to the cache folder as a whole also
		/// reaches downloads.
		/// </summary>
		static private LocalFolder m_cacheDownloads = new LocalFolderSet( Application.persistentDataPath + "/cache/downloads" );
		static private LocalFolder m_cache = new LocalFolderSet( Application.persistentDataPath + "/cache" );
		static private LocalFolder m_persistentAssetsAllbundles = new LocalFolderSet( Application.persistentDataPath + "/assets/allbundles" );
	}
}
