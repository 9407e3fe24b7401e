/*
 * Holds an index as an ordered list of path, MD5 and size items that is parsed from and written
 * back to text lines. It also diffs two indexes: GetRemove lists paths found only in the first,
 * and GetChange lists paths in the second that are new or have a different MD5. Lookups scan the
 * list linearly and use the first matching path.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// index文件
/// </summary>
[Serializable]
public class UpdateAssetsFile
{
	//	构造函数
	public UpdateAssetsFile()
	{
	}
	/// <summary>
	/// 获取缺失的文件表
	/// 存在于 ori，但是不存在于cur
	/// </summary>
	public static UpdateAssetsFile GetRemove( UpdateAssetsFile ori, UpdateAssetsFile cur )
	{
		UpdateAssetsFile result = new UpdateAssetsFile();
		foreach( UpdateAssetsFileItem node in ori.m_table )
		{
			//	存在于 ori，但是不存在于cur时
			if( false == cur.ContainsKey( node.filePath ) )
			{
				//	记录
				result.AddNode( new UpdateAssetsFileItem( node ) );
			}
		}
		return result;
	}
	/// <summary>
	/// e.g.
	/// ori.c.d.e.f
	/// cur.c.d.e
	/// 
	/// remove:
	/// c.d.e
	/// change:
	/// c.d.e
	/// </summary>
	public static UpdateAssetsFile GetChange( UpdateAssetsFile ori, UpdateAssetsFile cur )
	{
		// For ori {a:1, b:2} and cur {b:3, c:4}, b has a new hash and c is new, so the result is
		// {b, c}; GetRemove on the same pair gives {a}.
		UpdateAssetsFile result = new UpdateAssetsFile();
		foreach( UpdateAssetsFileItem node in cur.m_table )
		{
			//	如果索引中，新增了记录
			if( false == ori.ContainsKey( node.filePath ) )
			{
				//	记录
				result.AddNode( new UpdateAssetsFileItem( node ) );
			}
			else
			{
				//	如果索引中，存在文件但哈希值有变化
				if( ori.GetValue( node.filePath ) != node.md5Code )
				{
					//	记录
					result.AddNode( new UpdateAssetsFileItem( node ) );
				}
			}
		}
		return result;
	}
	/// <summary>
	/// Applies the same comparison as GetChange to curValid.
	/// </summary>
	public static UpdateAssetsFile GetChangeValid( UpdateAssetsFile ori, UpdateAssetsFile curValid )
	{
		UpdateAssetsFile result = new UpdateAssetsFile();
		foreach( UpdateAssetsFileItem node in curValid.m_table )
		{
			//	如果索引中，新增了记录
			if( false == ori.ContainsKey( node.filePath ) )
			{
				//	记录
				result.AddNode( new UpdateAssetsFileItem( node ) );
			}
			else
			{
				//	如果索引中，存在文件但哈希值有变化
				if( ori.GetValue( node.filePath ) != node.md5Code )
				{
					//	记录
					result.AddNode( new UpdateAssetsFileItem( node ) );
				}
			}
		}
		return result;
	}
	public bool ContainsKey( string key )
	{
		for( int i = 0; i < m_table.Count; ++i )
		{
			if( m_table[ i ].filePath == key )
			{
				return true;
			}
		}
		return false;
	}
	public UpdateAssetsFileItem Find( string filePath )
	{
		for( int i = 0; i < m_table.Count; ++i )
		{
			if( m_table[ i ].filePath == filePath )
			{
				return m_table[ i ];
			}
		}
		return null;
	}
	/// <summary>
	/// Returns the MD5 of the first item with this path, or an empty string when no item matches.
	/// </summary>
	public string GetValue( string key )
	{
		for( int i = 0; i < m_table.Count; ++i )
		{
			if( m_table[ i ].filePath == key )
			{
				return m_table[ i ].md5Code;
			}
		}
		return string.Empty;
	}
	public void WriteTo( EasyAssets.LocalFile destFile )
	{
		destFile.WriteAllLines( ToLines() );
	}
	public void ReadFrom( EasyAssets.LocalFile srcFile )
	{
		FromLines( srcFile.ReadAllLines() );
	}
	/// <summary>
	/// Invalid items are dropped, so written lines never carry an empty path, an empty hash or a
	/// negative size.
	/// </summary>
	public string[] ToLines()
	{
		List< string > texts = new List< string >();
		for( int i = 0; i < m_table.Count; ++i )
		{
			if( m_table[ i ].valid )
				texts.Add( m_table[ i ].ToString() );
		}
		return texts.ToArray();
	}
	public void FromText( string text )
	{
		// Splitting on both '\n' and '\r' and removing empty entries handles CRLF text without
		// producing blank lines.
		FromLines( text.Split( new char[] { '\n', '\r' }, System.StringSplitOptions.RemoveEmptyEntries ) );
	}
	public void FromLines( string[] lines )
	{
		// Clears first so the table reflects only these lines; lines that Parse rejects are
		// skipped.
		m_table.Clear();
		for( int i = 0; i < lines.Length; ++i )
		{
			string str = lines[ i ];
			UpdateAssetsFileItem node = UpdateAssetsFileItem.Parse( str );
			if( null != node )
			{
				AddNode( node );
			}
		}
	}
	/// <summary>
	/// Does no duplicate check, so a repeated path is stored twice.
	/// </summary>
	public void AddNode( UpdateAssetsFileItem node )
	{
		m_table.Add( node );
	}
	/// <summary>
	/// An out-of-range index returns null instead of throwing.
	/// </summary>
	public UpdateAssetsFileItem GetByIndex( int index )
	{
		if( 0 <= index && index < m_table.Count )
		{
			return m_table[ index ];
		}
		return null;
	}
	public int Count
	{
		get
		{
			return m_table.Count;
		}
	}
	private List< UpdateAssetsFileItem > m_table = new List< UpdateAssetsFileItem >();
}
