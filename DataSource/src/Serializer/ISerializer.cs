using System.Collections.Generic;

namespace Serializer
{
    /// <summary>
    /// 序列化器: one Serialize method both writes (SerializerWrite) and reads (SerializerRead)
    /// a data object, field by field, in the same order.
    /// </summary>
    public interface ISerializer
    {
        void Convert(ref bool value);
        void Convert(ref int value);
        void Convert(ref float value);
        void Convert(ref string value);
        void Convert(ref List<string> valueList);
        void Convert<T>(ref List<T> valueList) where T : ISerializeData, new();
        void Convert<T>(ref T value) where T : ISerializeData, new();
        void ConvertEnum<T>(ref T enumValue);
    }
}
