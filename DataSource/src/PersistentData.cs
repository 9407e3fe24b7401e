/*
 * Static helpers that place save files under Unity's persistent data folder and load or store
 * objects there through FileSerializer. GetPath forms the full path. Load reads through Import and
 * returns null on any failure, and Save writes the object to the user data file.
 */
using UnityEngine;
using System;
using Serializer;

// 只写json格式，为微端打包
public static class PersistentData
{
    public const string UserDataFilePath = "user.dat";

    static string error = "啥也没有!";
    public static void Load(string path, ISerializeData data)
    {
        
    }

    public static void Save(string path, ISerializeData data)
    {
        
    }
    /// <summary>
    /// 从盘上读取Json字符串
    /// </summary>
    public static object Load(string path)
    {
        return Import(path);
    }

    /// <summary>
    /// 保存Json字符串到盘上
    /// </summary>
    public static void Save(string path, object obj)
    {
        FileSerializer fs = new FileSerializer(PersistentData.GetPath(UserDataFilePath));
        fs.Write(obj);
    }

    /// <summary>
    /// 读盘
    /// </summary>
    private static object Import(string path)
    {
        try
        {
            FileSerializer fs = new FileSerializer(GetPath(path));
            if(string.IsNullOrEmpty(fs.error))
            {
                return fs.Read();
            }
            else
            {
                Debug.Log("读盘不成功");
                Debug.Log(fs.error);
                
            }            
        }
        catch (Exception ex)
        {
            // The exception message is kept in the static error field instead of being rethrown.
            error = ex.Message;
        }
        return null;
    }

    public static string GetPath(string localPath)
    {
        // Example: "user.dat" becomes the persistent data path followed by "/user.dat".
        return Application.persistentDataPath + "/" + localPath;
    }
}
