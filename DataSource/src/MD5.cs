/*
 * Computes MD5 digests of a file on disk or of an in-memory byte array and turns them into strings
 * by formatting each byte in turn. The file variant logs and returns an empty string when the file
 * is missing or reading fails.
 */
using UnityEngine;
using System.IO;
using System.Security.Cryptography;
using System;


public static class MD5
{
    public static string ComputeFromFile(string path)
    {
        string hash = string.Empty;
        try
        {
            if (File.Exists(path))
            {    
                using (FileStream stream = File.OpenRead(path))
                {
                    using (MD5CryptoServiceProvider provider = new MD5CryptoServiceProvider())
                    {
                        byte[] data = provider.ComputeHash(stream); 
                        hash = ToHexStr(data);
                    }
                }
            }
            else
            {
                Debug.LogError("找不到文件:" + path);
            }
        }
        catch (Exception ex)     
        {    
            Debug.LogError("[Exception]ComputeFromFile=>" + ex.ToString() + " =>(" + path + ")");    
        }
        return hash;
    }
	
	public static string ComputeFromMemory(byte[] bytes)
	{
	     // Unlike the file variant, this one catches nothing, so errors such as null bytes reach
	     // the caller.
	     byte[] hash = System.Security.Cryptography.MD5.Create().ComputeHash(bytes);
	     return ToHexStr(hash);
	}
    static string ToHexStr(byte[] hash)
    {
        using (StringWriter writer = new StringWriter())
        {
            foreach (byte v in hash)
            {
                writer.Write("{0:X000}", v);
            }
            return writer.ToString();
        }
    }
}
