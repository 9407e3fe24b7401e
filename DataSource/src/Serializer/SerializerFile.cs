/*
 * Binds a file under the persistent data folder to the binary reader and writer. Read builds a new
 * T and lets its Serialize pull fields from a SerializerRead. Write lets the object push its
 * fields into a SerializerWrite. Failures are caught and kept in error rather than thrown.
 */
using UnityEngine;
using System;
using System.IO;

namespace Serializer
{
    /// <summary>
    /// 文件流
    /// </summary>
    public class SerializerFile
    {
        string m_path;
        string m_error = string.Empty;
        /// <summary>
        /// 创建流
        /// </summary>
        public SerializerFile(string path)
        {
            // The given path is relative and is resolved here through PersistentData.GetPath.
            m_path = PersistentData.GetPath(path);
        }

        /// <summary>
        /// 读取二进制转换成对象
        /// </summary>
        public T Read<T>() where T : ISerializeData, new()
        {
            try
            {
                using (FileStream fs = new FileStream(m_path, FileMode.Open))
                {
                    T data = new T();
                    SerializerRead reader = new SerializerRead(fs);
                    data.Serialize(reader);
                    return data;
                }
            }
            catch(Exception exErr)
            {
                m_error = exErr.ToString();
                // On failure the result is default(T), which is null for class types, and the
                // exception text is kept in error.
                return default(T);
            }
        }

        /// <summary>
        /// 把对象转为二进制存储
        /// </summary>
        public void Write(ISerializeData data)
        {
            try
            {
                // FileMode.Create replaces any existing file at this path.
                using (FileStream fs = new FileStream(m_path, FileMode.Create))
                {
                    SerializerWrite writer = new SerializerWrite(fs);
                    data.Serialize(writer);
                }
            }
            catch (Exception exErr)
            {
                m_error = exErr.ToString();
                Debug.LogError("[Write File Error]" + m_path);
                Debug.LogError(m_error);
            }
        }

        public string error
        {
            get
            {
                return m_error;
            }
        }
    }
}
