/*
 * Tests the wire protocol in two layers: SGSerializer round trips of a header and a message, and
 * GSLinker against a loopback TcpListener acting as the server. Frame builds every message the
 * same way, and Receive reads an exact byte count on the server side. The link test sends a frame,
 * reads it on the server, idles, replies, then closes the server socket and waits for the drop
 * callback.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using EasyNet;
using NetMsg;
using Xunit;

public class ProtocolTests
{
    /// <summary>
    /// The body is serialized first because the header carries its byte length as msg_size.
    /// msg_stamp is fixed at 7, which the expected header bytes include.
    /// </summary>
    static byte[] Frame(object body, int type, out byte[] header)
    {
        SGSerializer sg = new SGSerializer();
        MemoryStream ms = new MemoryStream();
        sg.Serialize(ms, body);
        MemoryStream hs = new MemoryStream();
        sg.Serialize(hs, new MsgHeaderData { msg_type = type, msg_size = (int)ms.Length, msg_stamp = 7 });
        header = hs.ToArray();
        return ms.ToArray();
    }

    [Fact]
    public void HeaderAndMessageRoundTripThroughSGSerializer()
    {
        byte[] body = Frame(new C2GSLoginData { userid = "u1", os = 2, channel = "c" }, 10002, out byte[] header);
        // The expected header is 15 bytes long; the link test reads exactly 15 bytes for a header.
        Assert.Equal(new byte[] { 0x0D, 0x12, 0x27, 0, 0, 0x15, (byte)body.Length, 0, 0, 0, 0x1D, 7, 0, 0, 0 }, header);

        SGSerializer sg = new SGSerializer();
        MsgHeaderData h = (MsgHeaderData)sg.Deserialize(new MemoryStream(header), null, typeof(MsgHeaderData));
        Assert.Equal(10002, h.msg_type);
        Assert.Equal(body.Length, h.msg_size);
        C2GSLoginData back = (C2GSLoginData)sg.Deserialize(new MemoryStream(body), null, typeof(C2GSLoginData));
        Assert.Equal("u1", back.userid);
        Assert.Equal(2, back.os);
        Assert.Equal("c", back.channel);
        // equipid was never set, so it comes back null.
        Assert.Null(back.equipid);
    }

    [Fact]
    public void GSLinkerSendsAndReadsFramedMessagesSurvivesIdleTimeoutAndDropsWhenTheServerCloses()
    {
        // Port 0 lets the system pick a free port, which is read back from LocalEndpoint.
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        GSLinker linker = new GSLinker();
        int dropped = 0;
        // dropped stays 0 until the linker reports a drop through this callback.
        Assert.True(linker.Init("127.0.0.1", port, (code, message) => dropped = code, null));
        using (Socket peer = listener.AcceptSocket())
        {
            // The connection completes in the background, so it is polled up to 100 × 20 ms = 2 s.
            for (int i = 0; i < 100 && !linker.IsConnect(); i++) Thread.Sleep(20);
            Assert.True(linker.IsConnect());

            MsgData out1 = new MsgData { nMsgType = 120 };
            out1.data = Frame(new C2GSLoadLogonAwardData { dbid = 42 }, 120, out out1.header);
            Assert.Equal(0, linker.SendData(out1));

            SGSerializer sg = new SGSerializer();
            byte[] header = Receive(peer, 15);
            MsgHeaderData h = (MsgHeaderData)sg.Deserialize(new MemoryStream(header), null, typeof(MsgHeaderData));
            Assert.Equal(120, h.msg_type);
            C2GSLoadLogonAwardData got = (C2GSLoadLogonAwardData)sg.Deserialize(new MemoryStream(Receive(peer, h.msg_size)), null, typeof(C2GSLoadLogonAwardData));
            Assert.Equal(42, got.dbid);

            // Waits 1.5 s with no traffic; the link must still be up afterwards.
            Thread.Sleep(1500);
            Assert.True(linker.IsConnect());

            byte[] body = Frame(new GS2CLoadLogonAwardReturnData { ret = 0, day = 3 }, 121, out byte[] replyHeader);
            peer.Send(replyHeader);
            peer.Send(body);
            MsgData reply = null;
            // ReadData returns null until a whole framed message has arrived, so it is polled for
            // up to 2 s.
            for (int i = 0; i < 100 && (reply = linker.ReadData()) == null; i++) Thread.Sleep(20);
            Assert.NotNull(reply);
            Assert.Equal(121, reply.nMsgType);
            GS2CLoadLogonAwardReturnData r = (GS2CLoadLogonAwardReturnData)sg.Deserialize(new MemoryStream(reply.data), null, typeof(GS2CLoadLogonAwardReturnData));
            Assert.Equal(3, r.day);
        }
        // The server closed the connection: the client drops it and says so.
        for (int i = 0; i < 100 && dropped == 0; i++) Thread.Sleep(20);
        Assert.NotEqual(0, dropped);
        Assert.False(linker.IsConnect());
        linker.Finit();
        listener.Stop();
    }

    static byte[] Receive(Socket s, int n)
    {
        byte[] buf = new byte[n];
        s.ReceiveTimeout = 5000;
        // Socket.Receive may return fewer bytes than asked, so the loop adds them up until n. The
        // 5 s timeout makes a stalled read throw instead of hanging.
        for (int got = 0; got < n; ) got += s.Receive(buf, got, n - got, SocketFlags.None);
        return buf;
    }
}
