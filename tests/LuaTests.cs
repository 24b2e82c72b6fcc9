/*
 * Drives the game's classes from a bare bound LuaState: EventManager's listeners and cross-thread
 * queue, OTManager's text tables, a SocketManager connect to a closed port, and OSUtil, TimeUtil
 * and FogMode values. Lua numbers come back as doubles. UpdateUntil polls every 10 ms and fails
 * after 5 s.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Core.Manager;
using Xunit;

public class LuaTests : LuaStateFixture
{
    object[] Run(string chunk)
    {
        return lua.DoString(chunk);
    }

    // Runs EventManager.instance:Update() from Lua until the Lua condition holds.
    void UpdateUntil(string condition)
    {
        Stopwatch clock = Stopwatch.StartNew();
        // The condition follows the Update call in one chunk, so each poll delivers queued events
        // before testing it.
        while (!(bool)Run("Core.Manager.EventManager.instance:Update() return " + condition)[0])
        {
            Assert.True(clock.ElapsedMilliseconds < 5000, "timed out waiting for " + condition);
            Thread.Sleep(10);
        }
    }

    [Fact]
    public void EventManagerTriggerCallsListenersOfTheTargetAndEvent()
    {
        // Trigger returns whether a listener matched: a different table as target gives false, and
        // after RemoveListener the same trigger gives false.
        object[] r = Run(@"
            local EM = Core.Manager.EventManager
            local target = {}
            local got = {}
            EM.AddListener(target, 'hp', 'onHp', function(a, b) got[#got + 1] = a .. ':' .. b end)
            local has = EM.HasListener(target, 'hp', 'onHp')
            local fired = EM.Trigger(target, 'hp', 'x', 5)
            local other = EM.Trigger({}, 'hp', 'y', 6)
            local removed = EM.RemoveListener(target, 'hp', 'onHp')
            local after = EM.Trigger(target, 'hp', 'z', 7)
            return table.concat(got, ','), has, fired, other, removed, after, EM.HasListener(target, 'hp', 'onHp')");
        Assert.Equal(new object[] { "x:5", true, true, false, true, false, false }, r);
    }

    [Fact]
    public void EventManagerDeliversDispatchesFromOtherThreadsAtUpdate()
    {
        Run(@"
            pings = {}
            Core.Manager.EventManager.AddListener('net', 'ping', 'count', function(n) pings[#pings + 1] = n end)");
        Thread sender = new Thread(() =>
        {
            EventManager.Dispatch("net", "ping", 1);
            EventManager.Dispatch("net", "ping", 2);
        });
        sender.Start();
        sender.Join();
        // Events dispatched from another thread only wait in the queue, so no listener has run
        // before an Update.
        Assert.Equal(0.0, Run("return #pings")[0]);

        // With the queue limited to no time, each Update delivers one event.
        object[] r = Run(@"
            local em = Core.Manager.EventManager.instance
            em.LimitQueueProcesing = true
            em.QueueProcessTime = 0
            em:Update()
            local first = #pings
            em:Update()
            return first, table.concat(pings, ',')");
        // first is 1, and after the second Update the list reads "1,2", so the queue keeps
        // dispatch order.
        Assert.Equal(new object[] { 1.0, "1,2" }, r);
    }

    [Fact]
    public void OTManagerReadsTextsWithArgumentsAndFallsBackToTheDefaultTable()
    {
        // The Lua text 'Bye\\nnow' holds a backslash and n, which comes back as a newline; LoadOT
        // replaces hello in 'common' and drops the \r\n, and an unknown key returns itself.
        object[] r = Run(@"
            local OT = Core.Manager.OTManager
            local ot = OT.instance
            ot:Clear()
            ot:AddOT('common', 'hello\tHello {0}!\nbye\tBye\\nnow')
            ot:LoadDefaultOT()
            ot:LoadOT('hello\t你好 {0}，{1}\r\n', 'common')
            return ot:ContainsOT('common'), ot:ContainsOT('battle'), ot:GetOT('hello', 'Tom', 'Ann'), OT.Get('bye'), OT.Get('missing')");
        Assert.Equal(new object[] { true, false, "你好 Tom，Ann", "Bye\nnow", "missing" }, r);
    }

    [Fact]
    public void SocketManagerReportsAFailedConnectAsSocketError()
    {
        // Binding port 0 and stopping the listener leaves a port nothing listens on, so the
        // connect fails.
        TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
        closed.Start();
        int port = ((IPEndPoint)closed.LocalEndpoint).Port;
        closed.Stop();
        Run(@"
            local SM, EM = Core.Manager.SocketManager, Core.Manager.EventManager
            EM.AddListener(SM.instance, SM.SOCKET_ERROR, 'test', function(message) failure = message end)
            SM.instance:Init()
            SM.instance:Connect('127.0.0.1', " + port + ")");
        // failure is set by the SOCKET_ERROR listener, only when an Update delivers the queued
        // error.
        UpdateUntil("failure ~= nil");
        Assert.Equal(new object[] { true, false }, Run("return type(failure) == 'string', Core.Manager.SocketManager.instance.isLogin"));
        // An earlier test's socket may still report its own error first.
        Assert.True(SpinWait.SpinUntil(() => SocketManager.instance.client == null, 5000));
    }

    [Fact]
    public void OSUtilTimeUtilAndFogModeValuesReadFromLua()
    {
        // Carrier data makes NetAvailable true and IsWifi false.
        UnityEngine.Application.internetReachability = UnityEngine.NetworkReachability.ReachableViaCarrierDataNetwork;
        Assert.Equal(new object[] { true, false }, Run(@"
            local O = Core.Utilities.OSUtil
            O.ClearMemory()
            return O.NetAvailable, O.IsWifi"));

        object[] r = Run(@"
            local T, F = Core.Utilities.TimeUtil, UnityEngine.FogMode
            local format = 'yyyy-MM-dd HH:mm:ss'
            return T.SecondToMinute(125), T.SecondToHourString(3725), T.SecondToHourMinSecString(3725),
                T.MsToHourString(7325000), T.GetTimeShort(9, 5), T.SecondToHour(7300), T.SecondToMinuteInt(125),
                T.GetStrForTime(T.GetTimeForStr('2020-01-02 03:04:05', format), format),
                math.abs(T.GetTime() - os.time() * 1000) < 5000, T.day, T.SECOND, T.ONE_MS_IN_SECOND < 0.0011,
                tostring(F.Linear), F.IntToEnum(3) == F.ExponentialSquared");
        // 125 s is 2 min 5 s, "02:05"; 3725 s is 1 h 2 min 5 s; 7325000 ms is 2 h 2 min 5 s,
        // "02:02"; 7300 s gives 2 whole hours and 125 s gives 2 whole minutes.
        Assert.Equal(new object[] { "02:05", "01:02", "01:02:05", "02:02", "09:05", 2.0, 2.0, "2020-01-02 03:04:05",
            true, 86400.0, 60.0, true, "Linear", true }, r);
    }
}
