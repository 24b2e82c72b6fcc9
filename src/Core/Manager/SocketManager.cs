/// <summary>
/// Socket管理类
/// 	 1、建立与服务器的连接
/// 	 2、编码转换（封包、解包）
/// 	 3、发送与接收数据
/// </summary>
namespace Core.Manager
{
    using Core.Net;
    using System;
    using System.IO;
    using System.Net.Sockets;
    using UnityEngine;

    /// <summary>
    /// Connects over TCP and sends each message with a 4-byte length prefix. It rebuilds incoming
    /// bytes into whole messages and reports every result with EventManager.Dispatch, so listeners
    /// run when EventManager.Update runs, not on the socket callback threads.
    /// </summary>
    public class SocketManager
    {
        /// <summary>
        /// Each event is dispatched with this manager as the target. SOCKET_DATA carries one
        /// ByteBuffer, and SOCKET_ERROR carries one message string.
        /// </summary>
        public const string SOCKET_CONNECT = "SOCKET_CONNECT";  /**< 连接完成 */
        public const string SOCKET_DATA = "SOCKET_DATA";        /**< 数据接收完成 */
        public const string SOCKET_CLOSE = "SOCKET_CLOSE";      /**< 连接关闭 */
        public const string SOCKET_ERROR = "SOCKET_ERROR";      /**< 网络错误 */

        /// <summary>
        /// This is the most one read can return. A longer message is put together across several
        /// reads in _memStream.
        /// </summary>
        private const int MAX_READ = 8192;      /**< 缓冲区 */
        private byte[] _byteBuffer = new byte[MAX_READ];    /**< 字节缓冲区 */

        private TcpClient _client = null;           /**< TCP连接客户端 */
        private NetworkStream _outStream = null;    /**< 网络流 */
        /// <summary>
        /// Holds received bytes that do not yet form a whole message. This stream and _reader are
        /// created only in Init, so Init must run before data arrives.
        /// </summary>
        private MemoryStream _memStream;            /**< 内存流 */
        private BinaryReader _reader;               /**< 二进制读取 */

        private string _ip;         /**< IP */
        private int _port;          /**< 端口 */
        public bool isLogin = false;  //是否已经和服务器通过本机的握手 ，仅服务器通知一次即可，断线时更新这个状态

        public TcpClient client
        {
            get { return this._client; }
        }

        /// <summary>
        /// The field initializer runs the constructor while _instance is still null. Any later
        /// `new` logs an error but still builds a separate object.
        /// </summary>
        private static SocketManager _instance = new SocketManager();

        public static SocketManager instance
        {
            get
            {
                return _instance;
            }
        }

        public SocketManager()
        {
            if (_instance != null)
            {
                UnityEngine.Debug.LogError("Please use instance to get SocketManager");
            }
        }

        public void Init()
        {
            this._memStream = new MemoryStream();
            this._reader = new BinaryReader(this._memStream);
        }

        /// <summary>
        /// Closes the connection (dispatching SOCKET_CLOSE if one was open) and then the receive
        /// buffer. Init must run again before the next use.
        /// </summary>
        public void Despose()
        {
            this.Close();
            this._reader.Close();
            this._memStream.Close();
        }
        /// <summary>
        /// 建立连接(Socket)
        /// </summary>
        public void Connect(string ip, int port)
        {
            // The address is stored so that Reconnect can use it again.
            this._ip = ip;
            this._port = port;
            this._Connect();
        }

        /// <summary>
        /// 重连
        /// </summary>
        public void Reconnect()
        {
            // Close dispatches SOCKET_CLOSE only if a client existed; the reconnect then targets
            // the address last passed to Connect.
            this.Close();
            this._Connect();
        }

        private void _Connect()
        {
            // This closes the old client directly, so no SOCKET_CLOSE is dispatched, unlike Close.
            if (_client != null) _client.Close();
            _client = null;
            this._client = new TcpClient();
            _client.SendTimeout = 1000;
            _client.ReceiveTimeout = 1000;
            // NoDelay turns off Nagle batching, so small messages are sent right away.
            _client.NoDelay = true;

            try
            {
                // The client is passed as the async state so that _OnConnect and _OnRead can tell
                // whether they belong to the current connection.
                this._client.BeginConnect(this._ip, this._port, new AsyncCallback(this._OnConnect), this._client);
            }
            catch (Exception e)
            {
                this.Close();
                UnityEngine.Debug.LogError(e.Message);
            }
        }

        /// <summary>
        /// Runs on a callback thread. SOCKET_CONNECT is dispatched before the read loop starts.
        /// </summary>
        private void _OnConnect(IAsyncResult asr)
        {
            // A closed connection's late connect leaves the current one alone.
            if (asr.AsyncState != this._client) return;
            try
            {
                // EndConnect throws if the connection failed. The handler closes and dispatches
                // SOCKET_ERROR with the exception message.
                this._client.EndConnect(asr);
            }
            catch (Exception e)
            {
                this.Close();
                EventManager.Dispatch(this, SOCKET_ERROR, new object[] { e.Message });
                UnityEngine.Debug.LogError("Error: SocketManager._OnConnect -> " + e.Message);
                return;
            }
            this._outStream = this._client.GetStream();
            EventManager.Dispatch(this, SOCKET_CONNECT);
            // Starts the read loop; each _OnRead starts the next read.
            this._client.GetStream().BeginRead(this._byteBuffer, 0, MAX_READ, new AsyncCallback(this._OnRead), this._client);
        }

        private void _WriteMessage(byte[] message)
        {
            MemoryStream ms = null;

            // The frame is the length as a little-endian Int32 (BinaryWriter), then the payload.
            // Example: a 3-byte message goes out as 7 bytes, 03 00 00 00 followed by the three
            // bytes.
            using (ms = new MemoryStream())
            {
                ms.Position = 0;
                BinaryWriter writer = new BinaryWriter(ms);
                int msglen = message.Length;
                writer.Write(msglen);
                writer.Write(message);
                writer.Flush();
                // When there is no connected client, the message is dropped and only logged.
                if (this._client != null && this._client.Connected)
                {
                    byte[] payload = ms.ToArray();
                    // _OnWrite finishes this write; a failure there is only logged and does not
                    // close the connection.
                    this._outStream.BeginWrite(payload, 0, payload.Length, new AsyncCallback(this._OnWrite), null);
                }
                else
                {
                    Debug.LogError("client.connected----->>false");
                }
            }
        }

        private void _OnRead(IAsyncResult asr)
        {
            int bytesRead = 0;

            // A closed connection's late read leaves the current one alone.
            if (asr.AsyncState != this._client) return;
            try
            {
                lock (this._client.GetStream())
                {
                    bytesRead = this._client.GetStream().EndRead(asr);
                }
                // Reading zero bytes means the remote side closed. Close queues SOCKET_CLOSE
                // before this SOCKET_ERROR, so listeners receive them in that order.
                if (bytesRead < 1)
                {
                    this.Close();
                    EventManager.Dispatch(this, SOCKET_ERROR, new object[] { "bytesRead < 1" });
                    UnityEngine.Debug.LogError("Error: Connection was closed by the server -> bytesRead < 1");
                    return;
                }
                // The chunk is parsed before the next read starts, so _byteBuffer cannot be
                // refilled while it is being read.
                this._OnReceive(this._byteBuffer, bytesRead);
                lock (this._client.GetStream())
                {
                    Array.Clear(this._byteBuffer, 0, this._byteBuffer.Length);
                    this._client.GetStream().BeginRead(this._byteBuffer, 0, MAX_READ, new AsyncCallback(this._OnRead), this._client);
                }
            }
            catch (Exception e)
            {
                // This includes the IOException _OnReceive throws for a negative length, which
                // ends the connection.
                this.Close();
                EventManager.Dispatch(this, SOCKET_ERROR, new object[] { e.Message });
                UnityEngine.Debug.LogError("Error: Connection was closed by the server -> " + e.Message + "");
            }
        }

        /// <summary>
        /// Logs a hex dump of all MAX_READ bytes of the buffer, not only the bytes last read.
        /// </summary>
        private void _PrintBytes()
        {
            string returnStr = string.Empty;

            for (int i = 0; i < this._byteBuffer.Length; i++)
            {
                returnStr += this._byteBuffer[i].ToString("X2");
            }

            UnityEngine.Debug.LogError(returnStr);
        }

        private void _OnWrite(IAsyncResult r)
        {
            try
            {
                this._outStream.EndWrite(r);
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogError("Error: SocketManager._OnWrite -> " + e.Message + "");
            }
        }

        /// <summary>
        /// Appends the new chunk after any leftover bytes and then parses from the start. Example:
        /// the length 10 plus 6 payload bytes leave 6 &lt; 10, so the position moves back 4 and all
        /// 10 bytes are kept for the next chunk.
        /// </summary>
        private void _OnReceive(byte[] bytes, int length)
        {
            this._memStream.Seek(0, SeekOrigin.End);
            this._memStream.Write(bytes, 0, length);
            this._memStream.Seek(0, SeekOrigin.Begin);

            // The loop needs more than 4 bytes, so a length prefix alone waits for more data.
            while (this._GetRemainingBytes() > 4)
            {
                int messageLen = this._reader.ReadInt32();

                // A negative length cannot be framed, so the buffered bytes are dropped before
                // throwing.
                if (messageLen < 0)
                {
                    this._memStream.SetLength(0);
                    throw new IOException("Invalid message length: " + messageLen);
                }

                if (this._GetRemainingBytes() >= messageLen)
                {
                    // Each payload gets its own stream, so the dispatched message does not share
                    // _memStream.
                    MemoryStream ms = new MemoryStream();
                    BinaryWriter writer = new BinaryWriter(ms);
                    writer.Write(this._reader.ReadBytes(messageLen));
                    ms.Seek(0, SeekOrigin.Begin);
                    this._OnReceivedMessage(ms);
                }
                else
                {
                    // Moves back over the length prefix so the next call reads it again.
                    this._memStream.Position = this._memStream.Position - 4;
                    break;
                }
            }

            // Moves the unparsed tail to the start of the stream, so the next call begins at a
            // message boundary.
            byte[] leftover = this._reader.ReadBytes((int)this._GetRemainingBytes());

            this._memStream.SetLength(0);
            this._memStream.Write(leftover, 0, leftover.Length);
        }

        private long _GetRemainingBytes()
        {
            return this._memStream.Length - this._memStream.Position;
        }

        private void _OnReceivedMessage(MemoryStream ms)
        {
            BinaryReader r = new BinaryReader(ms);
            byte[] message = r.ReadBytes((int)(ms.Length - ms.Position));
            Core.Net.ByteBuffer buffer = new Core.Net.ByteBuffer(message);
            // The ByteBuffer is the only argument of SOCKET_DATA.
            EventManager.Dispatch(this, SOCKET_DATA, new object[] { buffer });
        }

        /// <summary>
        /// 关闭连接
        /// </summary>
        public void Close()
        {
            // The field is cleared before closing. Late callbacks then compare their state with
            // null and return. SOCKET_CLOSE is dispatched only if a client existed, and isLogin is
            // reset either way.
            if (this._client != null)
            {
                TcpClient client = this._client;
                this._client = null;
                client.Close();
                EventManager.Dispatch(this, SOCKET_CLOSE);
            }
            isLogin = false;
        }

        /// <summary>
        /// The buffer is closed after its bytes are framed, whether or not they could be sent.
        /// </summary>
        public void SendMessage(Core.Net.ByteBuffer buffer)
        {
            this._WriteMessage(buffer.ToBytes());
            buffer.Close();
        }

    }
}
