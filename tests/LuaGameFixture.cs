using System;
using LuaInterface;
using UnityEngine;

// Base of tests of the game's Lua API: GameConfig and Engine as the boot scene sets them up, and
// Engine.StartUp, whose LuaClientMTJ reads the scripts through LuaLoadFileMTJ from the temporary Assets/Resources/Lua.
public class LuaGameFixture : EngineFixture
{
    protected Engine engine;

    public LuaGameFixture()
    {
        WriteResource("Lua/Common/Global.lua", "require 'Test'");
        WriteResource("Lua/Main.lua", "function Main(debug) mainDebug = debug end");
    }

    // Starts the game with Lua/Test.lua, which Common/Global.lua requires, and runs one frame; GameConfig gets the
    // debug flag and the given inspector values.
    protected void StartGame(string test, Action<GameConfig> inspector = null)
    {
        WriteResource("Lua/Test.lua", test);
        StartConfig(PlatformDataEnum.ixdevikTest, c => { c.debugFlg = true; inspector?.Invoke(c); });
        engine = new GameObject("Engine").AddComponent<Engine>();
        engine.StartUp();
        FrameLoop.Step();
    }

    protected static object[] Call(string func, object p1 = null, object p2 = null, object p3 = null, object p4 = null)
    {
        return LuaClientMTJ.CallLuaFunction(func, p1, p2, p3, p4);
    }
}
