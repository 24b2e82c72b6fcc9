/*
 * Connects Lua's SocketManager to a loopback TcpListener and reads back the frame TcpGameClient
 * sends, so the framing is checked byte by byte on the peer's side.
 */
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using AlvaNia.Net;
using MessagePack;
using MsgPack;
using Xunit;

public class NetTests : LuaStateFixture
{
    [Fact]
    public void TcpGameClientSendsAMsgPackBodyOnTheLuaConnection()
    {
        // Port 0 lets the system pick a free port, which is then read from LocalEndpoint and
        // passed to the Lua Connect call.
        TcpListener server = new TcpListener(IPAddress.Loopback, 0);
        server.Start();
        try
        {
            Assert.False(TcpGameClient.GetIns().isConnected);
            lua.DoString("local sm = Core.Manager.SocketManager.instance sm:Init() sm:Connect('127.0.0.1', " + ((IPEndPoint)server.LocalEndpoint).Port + ")");
            using (TcpClient peer = server.AcceptTcpClient())
            {
                // isConnected is polled rather than read once, because the accept on this side can
                // return before the client sets its flag.
                Assert.True(SpinWait(() => TcpGameClient.GetIns().isConnected));
                var dict = new MessagePackObjectDictionary();
                dict.Add("t", 0);
                TcpGameClient.GetIns().SendBytes(263, MsgPackSerializeHelp.Serialize(dict));

                BinaryReader reader = new BinaryReader(peer.GetStream());
                // The leading length counts the 4-byte command id plus the body, so a 10-byte body
                // arrives with length 14 and length - 4 bytes are read for it.
                int length = reader.ReadInt32();
                Assert.Equal(263, reader.ReadInt32());
                var body = (IDictionary<object, object>)MessagePackSerializer.Deserialize<object>(reader.ReadBytes(length - 4));
                Assert.Equal(0, System.Convert.ToInt32(body["t"]));

                TcpGameClient.GetIns().Close();
                Assert.False(TcpGameClient.GetIns().isConnected);
            }
        }
        finally
        {
            server.Stop();
        }
    }

    static bool SpinWait(System.Func<bool> done)
    {
        // SpinUntil gives up after 5000 ms and returns false, so the Assert.True fails instead of
        // hanging.
        return System.Threading.SpinWait.SpinUntil(done, 5000);
    }
}
