/*
 * Saves and loads one object in a file at a fixed path, stored as one version byte followed by
 * BinaryFormatter output. Read keeps the version it finds, so a caller can check version after
 * loading. Write stores whatever version is currently set. Failures caught here are kept in error
 * instead of being thrown.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

public class FileSerializer
{
    public FileSerializer(string path)
    {
        m_path = path;
    }

    public object Read()
    {
        object ret = null;
        try
        {
            using (FileStream fileStream = new FileStream(m_path, FileMode.Open))
            {
                try
                {
                    // At end of file ReadByte returns -1, which this cast turns into 255;
                    // Deserialize then fails on the empty remainder, and that failure is caught
                    // below.
                    m_version = (byte)fileStream.ReadByte();
                    BinaryFormatter binaryFormatter = new BinaryFormatter();
                    ret = binaryFormatter.Deserialize(fileStream);
                }
                catch (Exception exception)
                {
                    m_error = exception.ToString();
                    Debug.LogError(m_error);
                }

                fileStream.Close();
            }
        }
        catch (FileNotFoundException ex)
        {
            m_error = ex.ToString();
        }
        return ret;
    }


    public void Write(object obj)
    {
        try
        {
            using (FileStream fileStream = new FileStream(m_path, FileMode.Create))
            {
                BinaryFormatter binFormat = new BinaryFormatter();

				fileStream.WriteByte(m_version);
                binFormat.Serialize(fileStream, obj);

                fileStream.Close();
            }
        }
        catch (Exception exception)
        {
            m_error = exception.ToString();
			Debug.LogError("[Write File Error]"+m_path);
            Debug.LogError(m_error);
        }
    }

    public string error
    {
        get { return m_error; }
    }

	public byte version
	{
		get {
			return m_version;}
		set {
			m_version = value;}
	}

	private byte m_version = 0;
    private string m_path;
    private string m_error = string.Empty;
}
