using Core;
using LuaInterface;
using UnityEngine;
using Xunit;

// Base of tests of the game's Lua API: the game root (GameConfig, Engine) as the boot scene sets it up, and
// Engine.StartUp, whose LuaClientMTJ reads the scripts through LuaLoadFileMTJ from the temporary Assets/Resources/Lua.
public class LuaGameFixture : EngineFixture
{
    protected Engine engine;

    public LuaGameFixture()
    {
        WriteResource("Game.prefab", @"{""name"": ""Game"", ""components"": [
            {""type"": ""GameConfig"", ""fields"": {""debugFlg"": true, ""platformTag"": ""ixdevikTest"",
                ""languageConfig"": {""tpls"": [{""language"": ""ZH_CN"", ""datas"": [], ""fonts"": []}]}}},
            {""type"": ""Engine""}]}");
        WriteResource("Lua/Common/Global.lua", "require 'Test'");
        WriteResource("Lua/Main.lua", "function Main(debug) mainDebug = debug end");
    }

    // Starts the game with Lua/Test.lua, which Common/Global.lua requires, and runs one frame.
    protected void StartGame(string test)
    {
        WriteResource("Lua/Test.lua", test);
        engine = ((GameObject)Object.Instantiate(Resources.Load("Game"))).GetComponent<Engine>();
        engine.StartUp();
        FrameLoop.Step();
        Assert.Equal("", engine.GetLogError());
    }

    protected static object[] Call(string func, object p1 = null, object p2 = null, object p3 = null, object p4 = null)
    {
        return LuaClientMTJ.CallLuaFunction(func, p1, p2, p3, p4);
    }
}
