/*
 * Exercises small helpers from AlvaNia.Utils and Core without the engine: a timer driven by
 * TickManager updates, the Threader worker, the type-keyed ObjectPool, and string and address
 * helpers. The pool and Threader are static, so tests call Clear on them to keep state from
 * leaking into later tests.
 */
using System.Collections.Generic;
using System.Threading;
using AlvaNia.Utils;
using Core;
using Xunit;

public class UtilsTests
{
    [Fact]
    public void TimerFiresEachPeriodThenCompletesAndLeavesTheManager()
    {
        var fired = new List<float>();
        bool completed = false;
        var timer = new AlvaNia.Utils.Timer(1f, 2);
        timer.timerHandler = d => fired.Add(d);
        timer.completeHandler = () => completed = true;

        for (int i = 0; i < 5; i++)
            TickManager.GetIns().Update(0.6f);

        // Ticks of 0.6 give totals of 0.6, 1.2, 1.8 and 2.4. With a 1-second period and 2 repeats,
        // the handler fires at 1.2 and 2.4, each time given that tick's 0.6 delta. The timer then
        // completes and is no longer valid.
        Assert.Equal(new[] { 0.6f, 0.6f }, fired);
        Assert.True(completed);
        Assert.False(timer.isValid);
    }

    [Fact]
    public void ThreaderRunsQueuedWorkAndClearStopsItsWorker()
    {
        var done = new ManualResetEventSlim();
        var running = new ManualResetEventSlim();
        // Work queued while the worker runs a batch runs after it.
        Threader.RunFunc(() => { running.Set(); Thread.Sleep(100); });
        Assert.True(running.Wait(2000));
        Threader.RunFunc(() => done.Set());
        Assert.True(done.Wait(2000));

        Threader.Clear();
        var again = new ManualResetEventSlim();
        Threader.RunFunc(() => again.Set(), true);
        Threader.RunFunc(() => again.Set());
        // After Clear stopped the worker, queued work is still expected to run.
        Assert.True(again.Wait(2000));
        Threader.Clear();
    }

    [Fact]
    public void ObjectPoolClearsAndReusesReturnedObjectsOnce()
    {
        ObjectPool.Clear();
        var first = ObjectPool.GetInstance<AlvaNia.Events.Event>();
        first.type = "a";
        ObjectPool.ReturnInstance(first);
        // ReturnInstance resets the object's fields, so type is null once it is back in the pool.
        Assert.Null(first.type);
        ObjectPool.ReturnInstance(first);
        // Returning the same object twice stores it once: the first GetInstance reuses it, and the
        // second creates a new one.
        Assert.Same(first, ObjectPool.GetInstance<AlvaNia.Events.Event>());
        Assert.NotSame(first, ObjectPool.GetInstance<AlvaNia.Events.Event>());

        var evt = new AlvaNia.Events.NetStatusEvent();
        // Passing the type files an object returned through its base type under NetStatusEvent, so
        // a request for that type gets it back.
        ObjectPool.ReturnInstance<AlvaNia.Events.Event>(evt, typeof(AlvaNia.Events.NetStatusEvent));
        Assert.Same(evt, ObjectPool.GetInstance<AlvaNia.Events.NetStatusEvent>());
        ObjectPool.Clear();
    }

    [Fact]
    public void StringAndNetHelpers()
    {
        Assert.Equal("a1b", StringUtil.Append("a", null, "1", "b"));
        Assert.Equal("x2", StringUtil.Append("x", 2));
        string ip = NetUtil.GetAddressIP();
        // GetAddressIP gives an IPv4 address, or an empty string when it finds none.
        Assert.True(ip == string.Empty || System.Net.IPAddress.Parse(ip).AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork);
    }
}
