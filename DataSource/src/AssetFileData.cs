/*
 * Describes a set of asset files by path, length, MD5 and group, serialized as JSON. It also
 * checks whether a local copy of each file is present and intact.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using EasyAssets;
using LitJson;

/// <summary>
/// 资源文件信息数据格式
/// </summary>
[Serializable]
public class AssetFileData
{
	[Serializable]
	public class FileInfo
	{
		public string filePath;
		public int fileLength;
		public string md5Code;
		public AssetGroup assetGroup;
		
		/// <summary>
		/// fileLength is not compared.
		/// </summary>
		public bool Equals(FileInfo other){
			return this.filePath == other.filePath
				&& this.md5Code == other.md5Code
					&& this.assetGroup == other.assetGroup;
		}
		
		/// <summary>
		/// 检测此文件是否存在，且与描述一致。
		/// </summary>
		/// <returns></returns>
		public bool CheckReady(){
			LocalFile persistFile = LocalIO.persistentAssets.GetFile (this.filePath);
			LocalFile downloadFile = LocalIO.downloads.GetFile (this.filePath);
			// A file counts as ready if either the persistent copy or the downloaded copy exists
			// with the recorded MD5. The persistent copy is checked first.
			return CheckFileReady (persistFile) || CheckFileReady (downloadFile);
		}
		private bool CheckFileReady(LocalFile file){
			if (!file.Exists){
				return false;
			}
			// Hashes the whole file on every call.
			string md5= file.ComputeMD5();
			if (md5.Equals (this.md5Code)) {
				return true;
			} else {
				Debug.Log("[MD5Check]file:"+file.path+", ori:"+this.md5Code+", new:"+md5);
				return false;
			}
		}
	}

	public List<FileInfo> fileInfos=new List<FileInfo>();

	/// <summary>
	/// Order matters: two lists with the same entries in a different order compare as unequal.
	/// </summary>
	public bool FileInfoEqual(AssetFileData other){
		if (this.fileInfos.Count != other.fileInfos.Count) {
			return false;
		}
		for (int i=0; i<fileInfos.Count; i++) {
			if(!fileInfos[i].Equals(other.fileInfos[i])){
				return false;}
		}
		return true;
	}

	/// <summary>
	/// Loads from the json.
	/// </summary>
	/// <returns>The load json.</returns>
	/// <param name="json">Json.</param>
	public static AssetFileData LoadJson(string json){
		return JsonMapper.ToObject<AssetFileData>(json);
	}
	
	/// <summary>
	/// To the json.
	/// </summary>
	/// <returns>The json.</returns>
	public string ToJson(){
		return JsonFormatter.PrettyPrint (JsonMapper.ToJson(this));
	}
	/// <summary>
	/// 根据路径查找
	/// </summary>
	/// <returns>The find.</returns>
	/// <param name="path">Path.</param>
	public FileInfo Find(string path){
		// Returns the first entry with exactly this path, or null.
		foreach (var v in this.fileInfos) {
			if (v.filePath==path) {
				return v;
			}
		}
		return null;
	}
}
