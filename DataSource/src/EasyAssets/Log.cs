/*
 * Appends timestamped entries to files inside LocalIO.log. The static Log class creates one
 * LogWriter per log file name when Log is first used.
 */
using System;
using System.IO;
using UnityEngine;

namespace EasyAssets
{
	//
	// 記録者
	//
	public class LogWriter
	{
		public LogWriter( string logFilename )
		{
			m_logFile = LocalIO.log.GetFile( logFilename );
		}

		public void Write( params object[] logs )
		{
			// The writer is opened and disposed on every call, so no handle stays open between
			// entries.
			using ( TextWriter writer = m_logFile.CreateTextWriter( true ) )
			{
				writer.Write( writer.NewLine );
				writer.WriteLine( "[" + DateTime.Now.ToLocalTime().ToString() + "]" );

				foreach ( var log in logs )
				{
					// The objects are written back to back with no separator between them.
					writer.Write( log );
				}

				writer.Write( writer.NewLine );
			}
		}

		public void Clear()
		{
			m_logFile.Delete();
		}

		LocalFile m_logFile;
	}

	// ログ
	public static class Log
	{
		// bundlize
		public static LogWriter buildAssetBundle = new LogWriter( "BuildAssetBundle.Log" );

		// サーバーからのダウンロード記録
		public static LogWriter updateAssets = new LogWriter( "updateassets.Log" );
	}
}
