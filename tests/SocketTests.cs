/*
 * Drives the game's socket from Lua against a loopback TcpListener the test owns. The script gives
 * each of the four socket events a listener that appends a line to Net.events, and the event
 * manager is pumped from the UpdateBeat, so events reach Lua only while frames run. Each test
 * calls the Net functions, acts as the peer on the accepted TcpClient, and compares the
 * comma-joined log through AssertEvents. Messages travel as a four-byte length followed by the
 * payload.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Core.Manager;
using UnityEngine;
using Xunit;

// The socket as the game's scripts use it: SocketManager from Lua, its events delivered by the UpdateBeat each frame.
public class SocketTests : LuaGameFixture
{
    /// <summary>
    /// A data event is logged as its payload's bytes in decimal, space-separated, so a frame of 9 8
    /// 7 6 logs 'SOCKET_DATA 9 8 7 6'; an event without data logs the bare name.
    /// </summary>
    const string Script = @"
        local SM, EM = Core.Manager.SocketManager, Core.Manager.EventManager
        local sm = SM.instance
        UpdateBeat:Add(function() EM.instance:Update() end)
        Net = { events = {} }
        for _, name in ipairs({SM.SOCKET_CONNECT, SM.SOCKET_DATA, SM.SOCKET_CLOSE, SM.SOCKET_ERROR}) do
            EM.AddListener(sm, name, 'test', function(data)
                if name == SM.SOCKET_DATA then data = table.concat({string.byte(data:ToBytes(), 1, -1)}, ' ') end
                Net.events[#Net.events + 1] = data and name .. ' ' .. data or name
            end)
        end
        sm:Init()
        function Net.Connect(port) sm:Connect('127.0.0.1', port) end
        function Net.Send() sm:SendMessage(Core.Net.ByteBuffer.New(string.char(0, 255, 7))) end
        function Net.Close() sm:Close() end
        function Net.Reconnect() sm:Reconnect() end
        function Net.Events() return table.concat(Net.events, ',') end";

    /// <summary>
    /// Port 0 lets the system pick a free port; Connect reads the chosen one back from
    /// LocalEndpoint.
    /// </summary>
    readonly TcpListener server = new TcpListener(IPAddress.Loopback, 0);

    public SocketTests()
    {
        server.Start();
        StartGame(Script);
    }

    public override void Dispose()
    {
        SocketManager.instance.Close();
        server.Stop();
        base.Dispose();
    }

    // Connects from Lua; gives the peer's end.
    TcpClient Connect()
    {
        // AcceptTcpClient blocks until the connection started from Lua arrives.
        Call("Net.Connect", ((IPEndPoint)server.LocalEndpoint).Port);
        return server.AcceptTcpClient();
    }

    // Runs frames until the Lua listeners have seen just these events (5 s at most).
    static void AssertEvents(string events)
    {
        // RunUntil's result is ignored; the Assert.Equal after it reports the log actually seen if
        // the wait ran out.
        FrameLoop.RunUntil(() => (string)Call("Net.Events")[0] == events, 5);
        Assert.Equal(events, Call("Net.Events")[0]);
    }

    static void WriteFrame(Stream stream, params byte[] payload)
    {
        // BitConverter uses machine byte order, so WriteFrame(s, 1) sends 1 0 0 0 and then 1 on a
        // little-endian machine.
        stream.Write(BitConverter.GetBytes(payload.Length));
        stream.Write(payload);
    }

    [Fact]
    public void AScriptSendsAMessageBuiltFromBytesAndReadsTheFramesThePeerAnswers()
    {
        using (TcpClient peer = Connect())
        {
            AssertEvents("SOCKET_CONNECT");
            Call("Net.Send");
            NetworkStream stream = peer.GetStream();
            BinaryReader reader = new BinaryReader(stream);
            Assert.Equal(3, reader.ReadInt32());
            Assert.Equal(new byte[] { 0, 255, 7 }, reader.ReadBytes(3));

            // A frame split over two writes, the second carrying another whole frame.
            stream.Write(new byte[] { 4, 0, 0, 0, 9 });
            // The pause keeps the two writes apart, so the reader has to hold the frame of length
            // 4 with only byte 9 received.
            Thread.Sleep(100);
            // Bytes 8 7 6 complete that frame; 2 0 0 0 5 5 is a whole second frame of length 2.
            stream.Write(new byte[] { 8, 7, 6, 2, 0, 0, 0, 5, 5 });
            AssertEvents("SOCKET_CONNECT,SOCKET_DATA 9 8 7 6,SOCKET_DATA 5 5");
        }
    }

    [Fact]
    public void SocketConnectReachesLuaBeforeThePeersFirstFrame()
    {
        // Busy pool threads hold the connect's callback back until the peer's first frame is there to read.
        ManualResetEventSlim busy = new ManualResetEventSlim();
        // Sixty-four pool work items, each blocked until busy is set.
        for (int i = 0; i < 64; i++)
            ThreadPool.QueueUserWorkItem(_ => busy.Wait());
        using (TcpClient peer = Connect())
        {
            WriteFrame(peer.GetStream(), 1);
            // Lets the frame arrive before the pool is released, so data is already waiting when
            // the connect callback runs.
            Thread.Sleep(100);
            busy.Set();
            AssertEvents("SOCKET_CONNECT,SOCKET_DATA 1");
        }
    }

    [Fact]
    public void CloseGivesOneSocketCloseAndTheClosedReadLeavesTheReconnectedSocketAlone()
    {
        using (TcpClient first = Connect())
        {
            AssertEvents("SOCKET_CONNECT");
            Call("Net.Close");
            // A read of 0 bytes means the peer saw the Lua side close.
            Assert.Equal(0, first.GetStream().Read(new byte[1], 0, 1));
            Call("Net.Reconnect");
            using (TcpClient second = server.AcceptTcpClient())
            {
                AssertEvents("SOCKET_CONNECT,SOCKET_CLOSE,SOCKET_CONNECT");
                WriteFrame(second.GetStream(), 1);
                AssertEvents("SOCKET_CONNECT,SOCKET_CLOSE,SOCKET_CONNECT,SOCKET_DATA 1");
            }
        }
    }

    [Fact]
    public void AReconnectWhileTheConnectWaitsLeavesTheNewConnectionAlone()
    {
        // A server whose backlog is full: a connect to it waits until the server accepts.
        TcpListener full = new TcpListener(IPAddress.Loopback, 0);
        // With a backlog of 0, the client queued below fills the queue and the Lua connect stays
        // pending.
        full.Start(0);
        using (TcpClient queued = new TcpClient())
        {
            queued.Connect((IPEndPoint)full.LocalEndpoint);
            Call("Net.Connect", ((IPEndPoint)full.LocalEndpoint).Port);
            Call("Net.Reconnect");
            // Accepting and dropping one pending connection frees the backlog; the log must then
            // hold only a close followed by one connect.
            full.AcceptTcpClient().Dispose();
            AssertEvents("SOCKET_CLOSE,SOCKET_CONNECT");
        }
        full.Stop();
    }
}
