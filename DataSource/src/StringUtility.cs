/// <summary>
/// Path and name helpers written as string extension methods. Most of them first turn backslashes
/// into forward slashes, so Windows and Unix paths split the same way. Most getters return an empty
/// string when the separator they look for is missing, but GetFullFilename and GetFilename return
/// the input instead.
/// </summary>
public static class StringUtility
{
	//	string.GetDirectoryPath
	public static string GetDirectoryPath( this string self )
	{
		// "a\b/c.txt" becomes "a/b/c.txt"; the last '/' is at index 3, so the result is "a/b".
		self = self.Replace( '\\', '/' );
		int no = self.LastIndexOf( '/' );
		if( 0 <= no )
		{
			return self.Substring( 0, no );
		}
		return string.Empty;
	}
	//
	//	string.GetFullFilename
	//	D:\test\test2\a.exe => a.exe
	public static string GetFullFilename( this string self )
	{
		self = self.Replace( '\\', '/' );
		int no = self.LastIndexOf( '/' );
		if( 0 <= no )
		{
			return self.Substring( no + 1 );
		}
		return self;
	}
	//
	//	string.GetParentFolderName
	public static string GetParentFolderName( this string self )
	{
		self = self.Replace( '\\', '/' );
		int no = self.LastIndexOf( '/' );
		if( 0 <= no )
		{
			// a/b/c/x.ext => c
			int no2 = self.LastIndexOf( '/', no - 1 );
			// For "a/b/c/x.ext", no is 5 and no2 is 3, so Substring(4, 1) gives "c". A one-level
			// path such as "c/x.ext" has no second slash and returns empty.
			if( 0 <= no2 )
			{
				return self.Substring( no2 + 1, no - no2 - 1 );
			}
		}
		return string.Empty;
	}
	//
	//	string.GetFilename
	public static string GetFilename( this string self )
	{
		self = self.GetFullFilename();
		// Cuts at the last dot, so "a.tar.gz" gives "a.tar"; a name with no dot is returned whole.
		int no = self.LastIndexOf( '.' );
		//	aaa.bbb
		if( 0 <= no && no < self.Length )
		{
			return self.Substring( 0, no );
		}
		return self;
	}
	//
	//	aaa.bbb => bbb
	//
	//	string.GetExtendFilename
	public static string GetExtendFilename( this string self )
	{
		self = self.GetFullFilename();
		// "a.tar.gz" gives "gz"; a name with no dot gives an empty string.
		int no = self.LastIndexOf( '.' );
		//	aaa.bbb
		if( 0 <= no && no < self.Length )
		{
			return self.Substring( no + 1 );
		}
		return string.Empty;
	}
	//
	//	string.GetMainName
	//
	public static string GetMainName( this string self )
	{
		// Splitting "sword(2)" on both parentheses yields "sword", "2" and "", so the part before
		// the first parenthesis is returned. Text with no parenthesis gives an empty string.
		string[] ss = self.Split( new char[] { '(', ')' } );
		if( 1 < ss.Length )
		{
			return ss[ 0 ];
		}
		return string.Empty;
	}
	//
	//	string.GetPlusName
	//
	public static string GetPlusName( this string self )
	{
		// Returns the second split part, for example "2" from "sword(2)".
		string[] ss = self.Split( new char[] { '(', ')' } );
		if( 1 < ss.Length )
		{
			return ss[ 1 ];
		}
		return string.Empty;
	}
	//
	//	ToSerialName
	public static string ToSerialName( this string self, int serialNum )
	{
		// A serial of 1 or less leaves the name alone, so "Item" stays "Item" with 1 and becomes
		// "Item3" with 3.
		if( 1 < serialNum )
		{
			return self + serialNum.ToString();
		}
		return self;
	}
	//
	//	realPath => debugPath
	//	"c:/project/AssetPackageBuild/Assets/blafoo.prefab" => "Assets/blafoo.prefab"
	//
	//	string.ToProjectPath
	//	"c:/project/AssetPackageBuild/Assets/blafoo.prefab" => "Assets/blafoo.prefab"
	//
	public static string ToProjectPath( this string realPath )
	{
		realPath = realPath.Replace( '\\', '/' );
		// Cuts at the first "Assets/"; a path without it is returned with only its slashes
		// normalized.
		int i = realPath.IndexOf( "Assets/" );
		return ( i < 0 ) ? realPath : realPath.Substring( i );
	}
	//
	//	debugPath => platformPath
	//	"Assets/blafoo.prefab" => "c:/project/AssetPackageBuild/Assets/blafoo.prefab"
	//
	//	string.ToLocalPath
	//	"Assets/blafoo.prefab" => "c:/project/AssetPackageBuild/Assets/blafoo.prefab"
	//
	public static string ToLocalPath( this string projectPath )
	{
		// Rebuilds an absolute path by dropping "/Assets" from the end of Application.dataPath and
		// appending projectPath. When dataPath does not end that way, the path is returned
		// unchanged.
		if( UnityEngine.Application.dataPath.EndsWith( "/Assets" ) )
		{
			return UnityEngine.Application.dataPath.Substring( 0, UnityEngine.Application.dataPath.Length - "/Assets".Length ) + "/" + projectPath;
		}
		return projectPath;
	}
	//
	//	最標準的形態
	//	string.ToNormalizePath
	public static string ToNormalizePath( this string self )
	{
		return self.Replace( '\\', '/' );
	}
}
