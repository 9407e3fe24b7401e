using System.Collections;

namespace NetWork
{
    /// <summary>
    /// Handler that GSNet calls with a message number and the values it read from the reply.
    /// </summary>
    public delegate void MsgCallBack(int nMsgType, ArrayList args);
}
