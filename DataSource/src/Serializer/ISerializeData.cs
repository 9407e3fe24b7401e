namespace Serializer
{
    /// <summary>
    /// 可序列化的数据: passes each of its fields to the serializer.
    /// </summary>
    public interface ISerializeData
    {
        void Serialize(ISerializer so);
    }
}
