/*
 * One framed message: type, size, connection id, header and body bytes.
 */
namespace EasyNet
{
    public class MsgData
    {
        public int nMsgType;
        public int nMsgSize;
        public int nConnectionID;
        public byte[] header;
        public byte[] data;        
    }
}
