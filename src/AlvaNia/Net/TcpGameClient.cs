/*
 * Sends game messages from C# over the socket that SocketManager holds, through one shared
 * instance. Each frame is the message id as four little-endian bytes followed by the raw body,
 * passed on as a ByteBuffer.
 */
using System.IO;
using Core.Manager;
using Core.Net;

namespace AlvaNia.Net
{
    /// <summary>
    /// 游戏服务器连接(C#端),与Lua共用 SocketManager 的连接
    /// 消息体:协议号(Int32),然后是协议数据
    /// </summary>
    public class TcpGameClient
    {
        static TcpGameClient _ins = new TcpGameClient();

        public static TcpGameClient GetIns()
        {
            return _ins;
        }

        public bool isConnected
        {
            // Reads the shared client on every call, so it reflects connects and closes made
            // elsewhere.
            get { return SocketManager.instance.client != null && SocketManager.instance.client.Connected; }
        }

        public void SendBytes(int msgId, byte[] body)
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(ms);
            // For example, msgId 5 with a 3-byte body gives 7 bytes: 05 00 00 00, then the body.
            writer.Write(msgId);
            writer.Write(body);
            writer.Flush();
            SocketManager.instance.SendMessage(new ByteBuffer(ms.ToArray()));
            writer.Close();
        }

        public void Close()
        {
            SocketManager.instance.Close();
        }
    }
}
