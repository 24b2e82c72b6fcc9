/*
 * Starts the game through LuaGameFixture.StartGame with a test script, calls Lua functions by
 * dotted name through Call, and feeds EventManager from C# into a Lua listener driven by
 * UpdateBeat.
 */
using Core.Manager;
using LuaInterface;
using UnityEngine;
using Xunit;

// The Lua host as the game starts it, and C# calling into Lua.
public class LuaGameTests : LuaGameFixture
{
    [Fact]
    public void CallLuaFunctionReachesTheStartedScriptsAndDestroyRunsDisposeGameFirst()
    {
        // Before StartUp there is no Lua host, so Call returns null.
        Assert.Null(Call("Main"));
        StartGame(@"
            Net = { Rsp = {} }
            function Net.Rsp.add(a, b, c) return a + b, a .. b, c == nil, mainDebug end
            function DisposeGame() Util.SetString('disposed', tostring(Net ~= nil)) end");

        // Lua numbers come back as double, and mainDebug is true because StartGame sets debugFlg
        // and Main stores its argument.
        Assert.Equal(new object[] { 5.0, "23", true, true }, Call("Net.Rsp.add", 2, 3));
        // A missing function or table along the path gives null rather than throwing.
        Assert.Null(Call("Net.Rsp.none"));
        Assert.Null(Call("Net.Missing.add"));

        // ClearGame runs DisposeGame while Net still exists, then LuaClient.Instance is gone and
        // calls return null.
        engine.ClearGame(0);
        Assert.Equal("true", Util.GetString("disposed"));
        Assert.Null(LuaClient.Instance);
        Assert.Null(Call("Net.Rsp.add", 2, 3));
    }

    [Fact]
    public void UpdateBeatDeliversEventsDispatchedFromCSharpAfterMainReturned()
    {
        StartGame(@"
            local EM = Core.Manager.EventManager
            pings = {}
            UpdateBeat:Add(function(self, dt) self.dt = dt EM.instance:Update() end, pings)
            EM.AddListener('net', 'ping', 'count', function(n) pings[#pings + 1] = n end)
            function Pings() return table.concat(pings, ','), pings.dt end");

        // The event reaches Lua only when the UpdateBeat handler calls Update in the next step,
        // which also records Time.deltaTime.
        EventManager.Dispatch("net", "ping", 7);
        FrameLoop.Step();
        Assert.Equal(new object[] { "7", (double)Time.deltaTime }, Call("Pings"));
    }
}
