/*
 * Reads the binary layout produced by SerializerWrite, so each ISerializeData.Serialize call
 * restores fields in the order they were written. Scalars are fixed-size BitConverter values (bool
 * 1 byte, ushort 2, int and float 4). Strings are a ushort byte count plus UTF-8 bytes, lists an
 * int count plus elements, nested objects a presence flag plus their fields, and enums their
 * member name. All reads share one reusable buffer, so each value is decoded before the next read.
 */
using System;
using System.Text;
using System.IO;
using UnityEngine;
using System.Collections.Generic;

namespace Serializer
{
    /// <summary>
    /// 读取器
    /// </summary>
    public class SerializerRead : ISerializer
    {
        protected Stream stream
        {
            get
            {
                return m_stream;
            }
            private set
            {
                m_stream = value;
            }
        }

        /// <summary>
        /// Shared scratch buffer from UseBuffer; the next ReadBytes call replaces its contents.
        /// </summary>
        private byte[] m_buffer;

        private Stream m_stream;

        public SerializerRead(Stream inStream)
        {
            stream = inStream;
        }

        public void Convert(ref bool value)
        {
            byte data = ReadByte();
            // Any non-zero byte reads as true.
            value = (data == 0) ? false : true;
        }

        public void Convert(ref int value)
        {
            byte[] bytes = ReadBytes(4);
            // BitConverter uses the machine's byte order, which matches SerializerWrite on the
            // same platform.
            value = BitConverter.ToInt32(bytes, 0);
        }

        public void Convert(ref ushort value)
        {
            byte[] bytes = ReadBytes(2);
            value = BitConverter.ToUInt16(bytes, 0);
        }
        public void Convert(ref float value)
        {
            byte[] bytes = ReadBytes(4);
            value = BitConverter.ToSingle(bytes, 0);
        }
        public void Convert(ref string value)
        {
            ushort strLen = 0;
            Convert(ref strLen);
            // A zero length, which the writer uses for both null and empty, reads back as
            // string.Empty.
            if (strLen == 0)
            {
                value = string.Empty;
            }
            else
            {
                byte[] bytes = ReadBytes(strLen);
                // Only the first strLen bytes are decoded, because the shared buffer can be
                // longer.
                value = System.Text.Encoding.UTF8.GetString(bytes, 0, strLen);
            }
        }
        public void Convert(ref List<int> valueList)
        {
            int size = 0;
            Convert(ref size);
            // Counts above 1024 are clamped the same way the writer clamps them.
            size = SerializerWrite.CheckListLength(size, "void Convert(ref List<int> valueList)");
            if (valueList == null)
            {
                valueList = new List<int>(size);
            }
            else
            {
                // An existing list is cleared and refilled rather than replaced.
                valueList.Clear();
            }
            valueList.Capacity = size;
            for (int i = 0; i < size; i++)
            {
                int v = 0;
                Convert(ref v);
                valueList.Add(v);
            }
        }
        public void Convert(ref List<string> valueList)
        {
            int size = 0;
            Convert(ref size);
            size = SerializerWrite.CheckListLength(size, "void Convert(ref List<string> valueList)");
            if (valueList == null)
            {
                valueList = new List<string>(size);
            }
            else
            {
                valueList.Clear();
            }
            valueList.Capacity = size;
            for (int i = 0; i < size; i++)
            {
                string v = string.Empty;
                Convert(ref v);
                valueList.Add(v);
            }
        }
        public void Convert<T>(ref List<T> valueList) where T : ISerializeData, new()
        {
            int size = 0;
            Convert(ref size);
            size = SerializerWrite.CheckListLength(size, "void Convert<T>(ref List<T> valueList)");
            if (valueList == null)
            {
                valueList = new List<T>(size);
            }
            else
            {
                valueList.Clear();
            }
            valueList.Capacity = size;
            T t;
            for (int i = 0; i < size; i++)
            {
                // Each element goes through Convert<T>(ref T), which reads its presence flag and
                // then either replaces this instance or sets the element to default(T) when the
                // flag is false.
                t = new T();
                // 转换为T
                Convert(ref t);
                // 添加内容
                valueList.Add(t);
            }
        }

        /// <summary>
        /// 转换为二进制，或从解析成实例
        /// </summary>
        /// <typeparam name="T">继承ISerializeData的</typeparam>
        /// <param name="value">实例</param>
        public void Convert<T>(ref T value) where T : ISerializeData, new()
        {
            bool isValid = false;
            // The flag mirrors the writer's null check: false means the value was null and no
            // fields follow.
            Convert(ref isValid);
            if (isValid)
            {
                value = new T();
                value.Serialize(this);
            }
            else
            {
                value = default(T);
            }
        }

        /// <summary>
        /// 转换为二进制，或从解析成枚举
        /// </summary>
        public void ConvertEnum<T>(ref T enumValue)
        {
            string s = string.Empty;
            Convert(ref s);
            try
            {
                // An empty or unrecognized name falls back to default(T), the enum's zero value,
                // instead of throwing.
                enumValue = (T)System.Enum.Parse(typeof(T), s);
            }
            catch (Exception)
            {
                enumValue = default(T);
            }
        }

        /// <summary>
        /// 读字节
        /// </summary>
        private byte ReadByte()
        {
            return (byte)stream.ReadByte();
        }

        /// <summary>
        /// 读缓冲区
        /// </summary>
        private byte[] ReadBytes(int size)
        {
            byte[] buffer = UseBuffer(size);
            try
            {
                // Read返回0代表已到流的末尾
                stream.Read(buffer, 0, size);
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.ToString());
            }
            return buffer;
        }

        /// <summary>
        /// 取得一个指定长度的缓冲区
        /// </summary>
        private byte[] UseBuffer(int size)
        {
            // The buffer grows to twice the requested size. Example: a first request of 4 bytes
            // allocates 8, a later request of 10 allocates 20, and requests up to 20 then reuse
            // it.
            if ((m_buffer == null) || (m_buffer.Length < size))
            {
                // 直接创建
                m_buffer = new byte[size * 2];
            }
            return m_buffer;
        }
    }
}
