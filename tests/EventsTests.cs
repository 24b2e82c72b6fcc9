/*
 * Checks EventDispatcher's call order and removal by target, and NetDataEvent's typing, hex body
 * and MessagePack conversion. The dispatcher test reuses one Listener whose OnLeave removes every
 * handler of its own target during a dispatch, so the order of adds decides what still runs. The
 * second test builds one event and converts a MessagePack map into .NET dictionaries and arrays.
 */
using System.Collections.Generic;
using AlvaNia.Events;
using MsgPack;
using Xunit;

public class EventsTests
{
    [Fact]
    public void DispatcherCallsNewestFirstAndRemovesByTarget()
    {
        var dispatcher = new EventDispatcher();
        var calls = new List<string>();
        var owner = new Listener(calls);
        dispatcher.AddEventListener("a", e => calls.Add("first:" + e.type));
        // The same handler is added twice, yet "owner:a" appears once in the expected calls, and
        // it runs before the older lambda.
        dispatcher.AddEventListener("a", owner.OnEvent);
        dispatcher.AddEventListener("a", owner.OnEvent);
        dispatcher.DispatchEvent(new Event("a"));
        Assert.Equal(new[] { "owner:a", "first:a" }, calls);

        calls.Clear();
        // Removal goes by the handler's target object, so both of owner's entries go while the
        // lambda stays; event "b" has no listener and adds nothing.
        dispatcher.RemoveEventListener(owner);
        dispatcher.DispatchEvent(new Event("a"));
        dispatcher.DispatchEvent(new Event("b"));
        Assert.Equal(new[] { "first:a" }, calls);

        // A handler that drops all of its target's handlers, itself among them, leaves the older ones to run.
        calls.Clear();
        owner.dispatcher = dispatcher;
        dispatcher.AddEventListener("a", owner.OnEvent);
        dispatcher.AddEventListener("a", owner.OnLeave);
        dispatcher.DispatchEvent(new Event("a"));
        Assert.Equal(new[] { "leave:a", "first:a" }, calls);
    }

    [Fact]
    public void NetDataEventTypesByCommandAndConvertsMessagePack()
    {
        // 258 is 0x0102, so the type is "0102", and the body bytes 0x1A and 0xFF read back as
        // lowercase "1aff".
        var evt = new NetDataEvent().Init(258, 7, new byte[] { 0x1A, 0xFF });
        Assert.Equal("0102", evt.type);
        Assert.Equal("1aff", evt.body_str);

        var map = new MessagePackObjectDictionary();
        map.Add("list", new MessagePackObject(new List<MessagePackObject> { 1, "two" }));
        // The integer key 3 comes back as the string "3", as the lookup below shows.
        map.Add(3, "three");
        var converted = (Dictionary<string, object>)evt.Convert(new MessagePackObject(map));
        Assert.Equal(new object[] { 1, "two" }, (object[])converted["list"]);
        Assert.Equal("three", converted["3"]);

        evt.Clear();
        Assert.Null(evt.type);
        // NetStatusEvent.Init keeps its second argument as message.
        Assert.Equal("connect", new NetStatusEvent().Init(NetStatusEvent.EVENT_DISCONNECT, "connect").message);
    }

    class Listener
    {
        readonly List<string> _calls;
        public EventDispatcher dispatcher;

        public Listener(List<string> calls)
        {
            _calls = calls;
        }

        public void OnEvent(Event e)
        {
            _calls.Add("owner:" + e.type);
        }

        public void OnLeave(Event e)
        {
            _calls.Add("leave:" + e.type);
            dispatcher.RemoveEventListener(this);
        }
    }
}
