/*
 * Logging helpers for quick checks. Log prefixes messages with [UT], and most Test overloads log a
 * [UT][UnitTest] error when given null or a false condition. TestFunc treats a non-null callback
 * result as the issue.
 */
using UnityEngine;

	public static class UT
	{
		public static void Log( object message )
		{
			Debug.Log( "[UT]" + message);
		}
		
		public static void Test( object obj )
		{
			if( obj == null )
			{
				Debug.LogError( "[UT][UnitTest]Issue!obj==null.");
			}
		}
		
		public static void Test( bool valid )
		{
			if( valid == false )
			{
				Debug.LogError( "[UT][UnitTest]Issue!");
			}
		}
		
		public static void Test( bool valid, object issueMessage )
		{
			if( valid == false )
			{
				Debug.LogError( "[UT][UnitTest]Issue:" + issueMessage);
			}
		}
		
		public static void Test( bool valid, object issueMessage, Object context )
		{
			if( valid == false )
			{
				Debug.LogError( "[UT][UnitTest]Issue:" + issueMessage, context );
			}
		}
		
		public static void TestFunc(System.Func<object> testFunc)
		{
			object issue = testFunc();
			if( issue != null )
			{
				Debug.LogError("[UT][UnitTest]Issue:" + issue.ToString());
			}
			// OK! is logged even after an issue was reported.
			Debug.Log("OK!");
		}
		
		public static void Test( this MonoBehaviour self, bool valid )
		{
		}
	}
