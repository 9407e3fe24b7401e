/*
 * Writes fields to a stream in the binary layout SerializerRead expects. The same Serialize
 * methods drive both classes, so each value written here must match its read there. Strings are
 * UTF-8 with a 2-byte length prefix, lists an int count then their elements, objects a one-byte
 * presence flag then their fields, and enums their member name as a string.
 */
using System;
using System.Text;
using System.IO;
using UnityEngine;
using System.Collections.Generic;

namespace Serializer
{
    /// <summary>
    /// 写入器
    /// </summary>
    public class SerializerWrite : ISerializer
    {
        Stream stream;
        public SerializerWrite(Stream inStream)
        {
            stream = inStream;
        }

        /// <summary>
        /// 检查List长度（保护性写法）
        /// </summary>
        public static int CheckListLength(int count, string log)
        {
            // Shared by reader and writer to cap list lengths at 1024. Example: a list of 1500 is
            // logged and written as 1024 elements, so the last 476 are not stored.
            if (count > 1024)
            {
                Debug.LogError("[ListLengthError]Length=" + count + ", " + log);
                return 1024;
            }
            return count;
        }

        public void Convert(ref bool value)
        {
            if (value)
            {
                // True is stored as 1 and false as 0, one byte each.
                WriteByte((byte)1);
            }
            else
            {
                WriteByte((byte)0);
            }
        }

        public void Convert(ref int value)
        {
            byte[] bytes = BitConverter.GetBytes(value);
            WriteBuffer(bytes, bytes.Length);
        }

        public void Convert(ref ushort value)
        {
            byte[] bytes = BitConverter.GetBytes(value);
            WriteBuffer(bytes, bytes.Length);
        }

        public void Convert(ref float value)
        {
            byte[] bytes = BitConverter.GetBytes(value);
            WriteBuffer(bytes, bytes.Length);
        }

        public void Convert(ref string value)
        {
            // Null and empty are both written as length 0, so a null string reads back as empty.
            if (string.IsNullOrEmpty(value))
            {
                ushort nullLength = (ushort)0;
                Convert(ref nullLength);
            }
            else
            {
                byte[] bytes = System.Text.Encoding.UTF8.GetBytes(value);
                // Text longer than ushort.MaxValue characters is rejected with ArgumentException,
                // and the prefix written is the UTF-8 byte count.
                if (value.Length > ushort.MaxValue)
                {
                    throw new ArgumentException();
                }
                ushort size = (ushort)bytes.Length;
                Convert(ref size);
                WriteBuffer(bytes, size);
            }
        }

        public void Convert(ref List<int> valueList)
        {
            // A null list is written as count 0 and reads back as an empty list.
            if (valueList == null)
            {
                int nullLength = 0;
                Convert(ref nullLength);
            }
            else
            {
                int size = CheckListLength(valueList.Count, "void Convert(ref List<int> valueList)");
                Convert(ref size);
                // Only the first size elements are written, matching the clamped count.
                for (int i = 0; i < size; i++)
                {
                    int v = valueList[i];
                    Convert(ref v);
                }
            }
        }
        public void Convert(ref List<string> valueList)
        {
            if (valueList == null)
            {
                int nullLength = 0;
                Convert(ref nullLength);
            }
            else
            {
                int size = CheckListLength(valueList.Count, "void Convert(ref List<string> valueList)");
                Convert(ref size);
                for (int i = 0; i < size; i++)
                {
                    string v = valueList[i];
                    Convert(ref v);
                }
            }
        }
        /// <summary>
        /// A null list writes count 0; otherwise the clamped count is followed by each element with
        /// its own presence flag.
        /// </summary>
        public void Convert<T>(ref List<T> value) where T : ISerializeData, new()
        {
            // 为null时，长度为0
            int count = (value == null) ? 0 : CheckListLength(value.Count, "void Convert<T>(ref List<T> value)");

            // 写入长度
            Convert(ref count);

            // 写入实例
            for (ushort i = 0; i < count; i++)
            {
                T v = value[i];
                // 写实例
                Convert<T>(ref v);
            }
        }

        /// <summary>
        /// 转换为二进制，或从解析成实例
        /// </summary>
        /// <typeparam name="T">继承ISerializeData的</typeparam>
        /// <param name="value">实例</param>
        public void Convert<T>(ref T value) where T : ISerializeData, new()
        {
            // For null, false is written with nothing after it; otherwise true is followed by the
            // object's own Serialize output.
            bool isValid = !(value == null);
            Convert(ref isValid);
            if (isValid)
            {
                value.Serialize(this);
            }
        }
        /// <summary>
        /// 转换为二进制，或从解析成枚举
        /// </summary>
        public void ConvertEnum<T>(ref T enumValue)
        {
            // Enums are stored by name, so renaming a member changes what is read back (the reader
            // falls back to the default value), while reordering members does not.
            string s = enumValue.ToString();
            Convert(ref s);
        }

        /// <summary>
        /// 写字节
        /// </summary>
        private void WriteByte(byte value)
        {
            stream.WriteByte(value);
        }

        /// <summary>
        /// 写缓冲区
        /// </summary>
        private void WriteBuffer(byte[] bytes, int size)
        {
            // A request to write more bytes than the array holds throws instead of writing a short
            // block.
            if ((bytes.Length) < size)
            {
                throw new ArgumentOutOfRangeException("SerializerWrite.WriteBuffer():bytes.Length=" + bytes.Length.ToString() + ", size=" 
                    + size.ToString());
            }
            stream.Write(bytes, 0, size);
        }
    }
}
