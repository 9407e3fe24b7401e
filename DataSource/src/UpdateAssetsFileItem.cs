/*
 * Holds one index entry, parsed from "path : md5" or "path : md5 : size" and written back in the
 * three-part form.
 */
using System;

[System.Serializable]
public class UpdateAssetsFileItem
{
	public string filePath;
	public string md5Code;
	public int fileSize;
	//
	/// <summary>
	/// Clone
	/// </summary>
	public UpdateAssetsFileItem( UpdateAssetsFileItem other )
	{
		filePath = other.filePath;
		md5Code = other.md5Code;
		fileSize = other.fileSize;
	}
	public UpdateAssetsFileItem( string filePath, string md5Code, int fileSize )
	{
		// Normalizing backslashes makes path lookups match however the index was written; the
		// clone constructor copies the path as it is.
		this.filePath = filePath.ToNormalizePath();
		this.md5Code = md5Code;
		this.fileSize = fileSize;
	}
	//
	//	Parse
	public static UpdateAssetsFileItem Parse( string nodeStr )
	{
		// "bundles/a.dat : 9f : 120" splits into three parts, and the size parses from " 120" as
		// 120. A path containing ':' yields extra parts and is rejected with a logged error.
		nodeStr = nodeStr.Trim();
		string[] ss = nodeStr.Split( new char[] { ':' } );
		if( ss.Length == 2 )
		{
			return new UpdateAssetsFileItem( ss[ 0 ].Trim(), ss[ 1 ].Trim(), 0 );
		}
		else if( ss.Length == 3 )
		{
			return new UpdateAssetsFileItem( ss[ 0 ].Trim(), ss[ 1 ].Trim(), Int32.Parse( ss[2] ) );
		}
		UnityEngine.Debug.LogError( "UpdateAssetIndex格式错误:" + nodeStr );
		return null;
	}
	//	ToString
	public override string ToString()
	{
		if( false == valid )
			return string.Empty;
		return filePath + " : " + md5Code + " : " + fileSize;
	}
	//
	//	有效性
	public bool valid
	{
		get
		{
			//	路径不能为空，且Md5Code不能为空
			return ( false == string.IsNullOrEmpty( filePath ) ) && ( false == string.IsNullOrEmpty( md5Code ) ) && ( false == ( fileSize < 0 ) );
		}
	}
	public bool isIndexFile
	{
		get
		{
			// True only for .txt files under the "bundles/" prefix, matched with forward slashes
			// and case-sensitively.
			return inBundlesFolder && filePath.EndsWith( ".txt" );
		}
	}
	public bool inBundlesFolder
	{
		get
		{
			return filePath.StartsWith( "bundles/" );
		}
	}
}
