/*
 * Maintains one TCP client connection that exchanges framed messages on two background threads.
 * Init or ReConnect starts the connect and waits up to three seconds; on success the connect
 * callback clears both queues and starts a receive thread and a send thread. The receive thread
 * reads a 15-byte header, deserializes it to learn the body size, reads exactly that many body
 * bytes, and queues the finished MsgData for ReadData, counting keep-alive messages instead of
 * queuing them. SendData queues messages that the send thread writes header first, then body. Any
 * error goes through _proc_exception, which stops both threads, closes the socket and passes a
 * code to the disconnect callback if one is set.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Net;
using System.Net.Sockets;
using System.IO;
using System.Security;
using NetMsg;
using ProtoBuf.Meta;

namespace EasyNet
{
    public class NetConnection
    {
        public delegate void DisConnectCallback(int nErrorcode, string strMessage);
        public delegate void ConnectSuccessCallback();

        /// <summary>
        /// Replaced on every connect attempt and read by the connect callback and both worker
        /// threads, so it is volatile.
        /// </summary>
        private volatile Socket m_sSocket;
        private string m_strErrorMsg = "";
        private bool m_bExitRecv = true;
        private bool m_bExitSend = true;
        /// <summary>
        /// Every message starts with a header of exactly this many bytes; the header buffer is
        /// created with this capacity and counts as complete when full.
        /// </summary>
        private int m_nHeaderLength = 15;
        /// <summary>
        /// Receive state: m_CurrentBuffer is sized exactly to the part being read, its Position
        /// counts the bytes received so far, m_bHeader says whether that part is the header, and
        /// m_curMsgData collects the header fields until the body completes.
        /// </summary>
        private MsgData m_curMsgData;
        private MemoryStream m_CurrentBuffer;
        private bool m_bHeader = true;
        private DisConnectCallback m_IDisconnectCallback;
        private ConnectSuccessCallback m_IConnectedCallback;
        private LinkedList<MsgData> m_linkedList_Recv;
        /// <summary>
        /// Monitor lock objects: m_ReadLock guards the receive queue and m_SendLock the send queue;
        /// each worker holds its exit lock for its whole loop so _Finit can wait for it to end.
        /// </summary>
        private byte[] m_ReadLock = new byte[1];
        private LinkedList<MsgData> m_linkedList_Send;
        private byte[] m_SendLock = new byte[1];
        private byte[] m_ExitSendThreadLock = new byte[1];
        private byte[] m_ExitThreadLock = new byte[1];

        private Thread m_RecvThread;
        private volatile bool m_bInit;
        private volatile bool m_IsConnected;
        /// <summary>
        /// True from the start of a connect attempt until it succeeds or fails; it blocks
        /// overlapping Init or ReConnect calls.
        /// </summary>
        private bool m_IsConnecting;
        private long m_lsendinterval;
        private volatile int m_nSendHeartBeatCount;
        private volatile int m_nRecvHeartBeatCount;

        protected NetConnection()
        {
            m_linkedList_Recv = new LinkedList<MsgData>();
            m_ReadLock = new byte[1];
            m_linkedList_Send = new LinkedList<MsgData>();
            m_SendLock = new byte[1];
            m_ExitSendThreadLock = new byte[1];
            m_ExitThreadLock = new byte[1];
        }

        /// <summary>
        /// Returns false only when already initialized or a connect is in progress; true means the
        /// attempt was started, and a failed connection is reported through the disconnect
        /// callback, not the return value.
        /// </summary>
        public bool Init(string strIP, int nPort, DisConnectCallback IDisConnectCallBack, ConnectSuccessCallback IConnectedCallBack)
        {
            if (m_bInit || m_IsConnecting)
            {
                Debug.Log("had been init or initing!");
                return false;
            }
            m_IsConnecting = true;

            Debug.Log("begin init");
            m_IDisconnectCallback = IDisConnectCallBack;
            m_IConnectedCallback = IConnectedCallBack;
            m_IsConnected = false;

            _Init(strIP, nPort);
            return true;
        }

        public bool IsConnect()
        {
            return m_IsConnected;
        }

        /// <summary>
        /// Blocks the caller up to 3000 ms for the asynchronous connect. Failures use -1001 before
        /// the first successful connect and -1003 afterwards, because only ConnectCallBack sets
        /// m_bInit.
        /// </summary>
        private void _Init(string strIP, int nPort)
        {
            try
            {
                Debug.Log("Netconnection init");
                m_nSendHeartBeatCount = 0;
                m_nRecvHeartBeatCount = 0;

                m_sSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                IAsyncResult result = m_sSocket.BeginConnect(System.Net.IPAddress.Parse(strIP), nPort, ConnectCallBack, m_sSocket);
                result.AsyncWaitHandle.WaitOne(3000, true);
                // Still pending after the wait counts as failure; _proc_exception then closes the
                // socket.
                if (!result.IsCompleted)
                {
                    m_IsConnecting = false;

                    Debug.LogWarning("exception callback call at netconnection init-1");
                    if (m_bInit)
                        _proc_exception(-1003, "Failed to reconnect server address");
                    else
                        _proc_exception(-1001, "Failed to connect server address");
                }
                else
                {
                    // Completed without a connection, such as when the server refuses it.
                    Socket socket = result.AsyncState as Socket;
                    if (!socket.Connected)
                    {
                        Debug.LogWarning("exception callback call at netconnection init-2");
                        m_IsConnecting = false;

                        if (m_bInit)
                            _proc_exception(-1003, "Failed to reconnect server");
                        else
                            _proc_exception(-1001, "Failed to connect server");
                    }
                }
            }
            catch (SocketException Err)
            {
                m_IsConnecting = false;

                Debug.LogWarning("exception callback call at netconnection init-3 some exception on init");
                if (m_bInit)
                    _proc_exception(-1003, Err.Message);
                else
                    _proc_exception(-1001, Err.Message);
            }
        }
        
        /// <summary>
        /// Runs when the connect finishes, on a thread other than the caller's. On success it
        /// resets the receive state to expect a header, empties both queues so nothing from an
        /// earlier connection survives, starts both workers, and only then marks the connection
        /// usable and calls the connected callback.
        /// </summary>
        private void ConnectCallBack(IAsyncResult asyncresult)
        {
            try
            {
                m_sSocket = asyncresult.AsyncState as Socket;
                if (m_sSocket.Connected)
                {
                    #region header data
                    m_sSocket.EndConnect(asyncresult);
                    // After 500 ms without data Receive fails with TimedOut, which _ReadTcpData
                    // ignores, so the receive loop rechecks m_bExitRecv at least that often.
                    m_sSocket.ReceiveTimeout = 500;
                    m_bHeader = true;
                    m_curMsgData = new MsgData();
                    m_CurrentBuffer = new MemoryStream(m_nHeaderLength);
                    Monitor.Enter(m_ReadLock);
                    m_linkedList_Recv.Clear();
                    Monitor.Exit(m_ReadLock);
                    Monitor.Enter(m_SendLock);
                    m_linkedList_Send.Clear();
                    Monitor.Exit(m_SendLock);
                    m_bExitRecv = false;
                    Thread RecvThread = new Thread(new ThreadStart(this.RecvThread));
                    m_RecvThread = RecvThread;
                    RecvThread.Start();
                    m_bExitSend = false;
                    Thread SendThread = new Thread(new ThreadStart(this.SendDataThread));
                    SendThread.Start();
                    m_bInit = true;
                    m_IsConnected = true;

                    m_lsendinterval = DateTime.Now.Ticks;
                    #endregion

                    Debug.Log("connect ok~: " + m_sSocket.RemoteEndPoint.ToString() + " " + m_sSocket.Connected);

                    if (m_IConnectedCallback != null)
                        m_IConnectedCallback();
                }
                // Nothing is reported here when the socket is not connected; _Init reports that
                // case after its wait.
                m_IsConnecting = false;
            }
            catch (Exception error)
            {
                Debug.LogWarning("connect callback exception:" + error.Message);
                this._proc_exception(-1001, error.Message);
                m_IsConnecting = false;
            }
        }

        public bool IsInitialized()
        {
            return m_bInit;
        }

        /// <summary>
        /// Keeps the callbacks given to Init. After a dropped connection m_bInit is still true, so
        /// a failed attempt here reports -1003.
        /// </summary>
        public void ReConnect(string strIP, int nPort)
        {

            try
            {
                if (m_IsConnected || m_IsConnecting)
                {
                    Debug.Log("socket is connected or connecting can not ReConnect! ");
                    return;
                }

                m_IsConnecting = true;
                Debug.Log("ReConnect and init");
                _Init(strIP, nPort);
            }
            catch (SocketException Err)
            {
                Debug.LogWarning("exception callback call at netconnection Reconnect");
                _proc_exception(-1003, Err.Message);
            }
        }

        /// <summary>
        /// Requires a prior successful connect. It also discards queued messages and both
        /// callbacks, and clears m_bInit so Init can be called again.
        /// </summary>
        public void Finit()
        {
            if (!m_bInit)
            {
                Debug.Log("init=false，can not Finit");
                return;
            }

            Debug.Log("Finit begin");
            _Finit();
            Monitor.Enter(m_ReadLock);
            m_linkedList_Recv.Clear();
            Monitor.Exit(m_ReadLock);
            Monitor.Enter(m_SendLock);
            m_linkedList_Send.Clear();
            Monitor.Exit(m_SendLock);

            m_IDisconnectCallback = null;
            m_IConnectedCallback = null;
            m_bInit = false;
        }

        /// <summary>
        /// Signals both worker loops to stop, then waits for each by entering and leaving its exit
        /// lock, which the worker holds until its loop ends. Monitor locks are reentrant, so a
        /// worker reaching this through _proc_exception passes its own lock without waiting.
        /// </summary>
        private void _Finit()
        {
            m_bExitRecv = true;
            m_bExitSend = true;
            Monitor.Enter(m_ExitThreadLock);
            Monitor.Exit(m_ExitThreadLock);
            // The receive thread skips waiting for the send thread, because the send thread may
            // itself be here waiting for m_ExitThreadLock, and the two would then wait on each
            // other.
            if (Thread.CurrentThread != m_RecvThread)
            {
                Monitor.Enter(m_ExitSendThreadLock);
                Monitor.Exit(m_ExitSendThreadLock);
            }
            m_bHeader = true;
            m_curMsgData = null;
            m_CurrentBuffer = null;
            m_sSocket.Close();
            m_IsConnected = false;

            Debug.Log("_Finit");
        }

        /// <summary>
        /// Returns -1 when not connected, -2 for a null message and 0 once queued; the write
        /// happens later on the send thread, and its errors reach only the disconnect callback.
        /// </summary>
        public int SendData(MsgData msg)
        {
            if (!m_bInit || !m_IsConnected)
            {             
                return -1;
            }
            if (msg == null)
            {
                m_strErrorMsg = "send data NULL PTR ";
                return -2;
            }
            Monitor.Enter(m_SendLock);
            Debug.Log("m_linkedList_Send AddLast type = " + msg.nMsgType.ToString());
            m_linkedList_Send.AddLast(msg);
            Monitor.Exit(m_SendLock);
            return 0;
        }

        /// <summary>
        /// Sends the queue's first message while holding m_SendLock, so SendData callers wait
        /// during the write; the message is removed only after both writes succeed.
        /// </summary>
        private void SendDataThread()
        {
            Monitor.Enter(m_ExitSendThreadLock);
            while (!m_bExitSend)
            {
                Monitor.Enter(m_SendLock);
                if (m_linkedList_Send.Count != 0)
                {                   
                    Debug.Log("m_linkedList_Send " + m_linkedList_Send.Count);
                    LinkedListNode<MsgData> node = m_linkedList_Send.First;
                    MsgData msg = node.Value;

                    try
                    {
                        m_sSocket.Send(msg.header, 0, msg.header.Length, SocketFlags.None);
                        m_sSocket.Send(msg.data, 0, msg.data.Length, SocketFlags.None);                     
                        m_linkedList_Send.RemoveFirst();
                        Monitor.Exit(m_SendLock);
                    }
                    catch (ArgumentNullException Err)
                    {
                        Monitor.Exit(m_SendLock);
                        Debug.LogWarning("exception callback call at netconnection SendThread-1");
                        this._proc_exception(-1101, Err.Message);
                    }
                    catch (ArgumentOutOfRangeException Err)
                    {
                        Monitor.Exit(m_SendLock);
                        Debug.LogWarning("exception callback call at netconnection SendThread-2");
                        this._proc_exception(-1102, Err.Message);
                    }
                    catch (SocketException Err)
                    {
                        Monitor.Exit(m_SendLock);
                        Debug.LogWarning("SendDataThread + code = " + Err.ErrorCode);
                        // A timeout or would-block leaves the message at the head of the queue, so
                        // the next iteration tries it again.
                        if (Err.SocketErrorCode != SocketError.TimedOut && Err.SocketErrorCode != SocketError.WouldBlock)
                        {
                            Debug.LogWarning("exception callback call at netconnection SendThread-4");
                            // Other socket errors are reported as the negated error code, for
                            // example 10054 becomes -10054.
                            this._proc_exception(-1 * Err.ErrorCode, Err.Message);
                        }
                    }
                    catch (ObjectDisposedException Err)
                    {
                        Monitor.Exit(m_SendLock);
                        Debug.LogWarning("exception callback call at netconnection SendThread-5");
                        this._proc_exception(-1103, Err.Message);
                    }
                    catch (Exception Err)
                    {
                        Monitor.Exit(m_SendLock);
                        Debug.LogWarning("exception callback call at netconnection SendThread-6");
                        this._proc_exception(-1104, Err.Message);
                    }
                }
                else 
                {
                    Monitor.Exit(m_SendLock);
                    // Empty queue: release the lock and sleep 1 ms so the loop does not spin.
                    Thread.Sleep(1);
                }
            }
            Monitor.Exit(m_ExitSendThreadLock);
        }

        /// <summary>
        /// Non-blocking: returns the oldest received message, or null both when the queue is empty
        /// and when not connected, so callers poll it.
        /// </summary>
        public MsgData ReadData()
        {
            if (!m_bInit || !m_IsConnected)
            {
                m_strErrorMsg = "can not call this before Init()";
                return null;
            }
            MsgData data = null;
            Monitor.Enter(m_ReadLock);
            if (m_linkedList_Recv.Count != 0)
            {
                LinkedListNode<MsgData> node = m_linkedList_Recv.First;
                m_linkedList_Recv.RemoveFirst();
                data = node.Value;
            }
            Monitor.Exit(m_ReadLock);
            return data;
        }

        private void RecvThread()
        {
            Monitor.Enter(m_ExitThreadLock);
            while (!m_bExitRecv)
            {
                this._ReadTcpData();
            }
            Monitor.Exit(m_ExitThreadLock);
        }
        private int _ReadTcpData()
        {
            try
            {
                // Reads only into the free tail of the current buffer, so one call never reads
                // past the header or body being assembled.
                int nBytesRec = m_sSocket.Receive(m_CurrentBuffer.GetBuffer(), (int)m_CurrentBuffer.Position, (int)(m_CurrentBuffer.Capacity - m_CurrentBuffer.Position), SocketFlags.None);
                // Zero bytes while space remains means the peer closed the connection; a body of
                // size 0 asks for zero bytes and is not treated as closed.
                if (nBytesRec == 0 && m_CurrentBuffer.Capacity > m_CurrentBuffer.Position)
                    throw new SocketException((int)SocketError.ConnectionReset);
                m_CurrentBuffer.Position += nBytesRec;
            }
            catch (ArgumentNullException Err)
            {
                Debug.LogWarning("exception callback call at netconnection ReadTcpData-1");
                return this._proc_exception(-1201, Err.Message);
            }
            catch (ArgumentOutOfRangeException Err)
            {
                Debug.LogWarning("exception callback call at netconnection ReadTcpData-2");
                return this._proc_exception(-1202, Err.Message);
            }
            catch (SocketException Err)
            {
                // Timeouts from the 500 ms ReceiveTimeout are idle wake-ups; other socket errors
                // map to -10000 minus the error code, so 10054 becomes -20054.
                if (Err.SocketErrorCode != SocketError.TimedOut && Err.SocketErrorCode != SocketError.WouldBlock)
                {
                    Debug.LogWarning("exception callback call at netconnection ReadTcpData-4" + Err.ErrorCode + "isconnected=" + m_sSocket.Connected);
                    return this._proc_exception(-10000 + -1 * Err.ErrorCode, Err.Message);     
                }
                else
                {
                    Debug.LogWarning("exception callback call at netconnection ReadTcpData-3 code=" + Err.ErrorCode + "isconnected=" + m_sSocket.Connected);
                }
            }
            catch (ObjectDisposedException Err)
            {
                Debug.LogWarning("exception callback call at netconnection ReadTcpData-5");
                return this._proc_exception(-1203, Err.Message);
            }
            catch (SecurityException Err)
            {
                Debug.LogWarning("exception callback call at netconnection ReadTcpData-6");
                return this._proc_exception(-1204, Err.Message);
            }
            catch (Exception Err)
            {
                Debug.LogWarning("exception callback call at netconnection ReadTcpData-7");
                this._proc_exception(-1205, Err.Message);
            }

            // Full buffer: either all 15 header bytes or exactly msg_size body bytes have arrived.
            if (m_CurrentBuffer.Capacity == (int)m_CurrentBuffer.Position)
            {
                if (m_bHeader)
                {
                    this._HeaderReady();
                }
                else
                {
                    this._BodyReady();
                }
            }

            return 0;
        }

        /// <summary>
        /// Records the message, tears the connection down, then calls the disconnect callback on
        /// whichever thread hit the error; returns nCode so callers can pass it on.
        /// </summary>
        private int _proc_exception(int nCode, string strMsg)
        {
            m_strErrorMsg = strMsg;

            Debug.LogWarning("_proc_exception error code = " + nCode + "msg=" + strMsg);
            this._Finit();

            if (m_IDisconnectCallback != null)
            {
                Debug.LogWarning("exception callback call at netconnection _proc_exception");
                m_IDisconnectCallback(nCode, strMsg);
            }

            return nCode;
        }

        /// <summary>
        /// Deserializes the full header with SGSerializer; a null result or negative msg_size ends
        /// the connection with -1206. Otherwise it records size and type and swaps in a body buffer
        /// whose capacity is exactly msg_size, for example 100, so reading stops after 100 body
        /// bytes.
        /// </summary>
        private void _HeaderReady()
        {
            SGSerializer sg = new SGSerializer();
            MsgHeaderData data;
            using (MemoryStream m_HeaderBuf = new MemoryStream(m_CurrentBuffer.GetBuffer()))
            {
                data = sg.Deserialize(m_HeaderBuf, null, typeof(MsgHeaderData)) as MsgHeaderData;
            }

            if (data == null || data.msg_size < 0)
            {
                Debug.LogWarning("exception callback call at netconnection HeaderReady-1");
                this._proc_exception(-1206, "Invalid message header");
                return;
            }

            m_curMsgData.nMsgSize = data.msg_size;
            m_curMsgData.nMsgType = data.msg_type;
            // This header array stays with the message; a new buffer replaces it below.
            m_curMsgData.header = m_CurrentBuffer.GetBuffer();
            //切换成读取消息体
            MemoryStream bodyBuffer;
            try
            {
                // An allocation failure for a very large msg_size is caught and reported as -1207.
                bodyBuffer = new MemoryStream(m_curMsgData.nMsgSize);
            }
            catch (OutOfMemoryException Err)
            {
                Debug.LogWarning("exception callback call at netconnection HeaderReady-2");
                this._proc_exception(-1207, Err.Message);
                return;
            }
            m_CurrentBuffer = bodyBuffer;
            m_bHeader = false;
        }

        /// <summary>
        /// Keep-alive messages only increment m_nRecvHeartBeatCount and are never queued; others go
        /// to the receive queue under m_ReadLock. State then resets to read the next 15-byte header
        /// into a fresh MsgData.
        /// </summary>
        private void _BodyReady()
        {
            // GetBuffer returns the whole backing array, whose length equals msg_size because the
            // buffer was created with that capacity.
            m_curMsgData.data = m_CurrentBuffer.GetBuffer();
            Monitor.Enter(m_ReadLock);
            if (m_curMsgData.nMsgType == (int)MsgType.CONNECT_KEEP_ALIVE)
            {
                Debug.LogWarning("ENGINE RECEIVE HEART BEAT!!!");
                m_nRecvHeartBeatCount++;
            }
            else
            {
                m_linkedList_Recv.AddLast(m_curMsgData);
            }
            Monitor.Exit(m_ReadLock);

            m_CurrentBuffer = new MemoryStream(m_nHeaderLength);
            m_curMsgData = new MsgData();
            m_bHeader = true;
        }   
    }
}
