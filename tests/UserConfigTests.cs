/*
 * Drives UserConfig through Lua wrappers as a game script does, and mimics a new process by
 * clearing the class's private static instance before each game start, so the next GetInstance has
 * to load what was saved.
 */
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The user config file as the game's scripts use it.
public class UserConfigTests : LuaGameFixture
{
    const string Script = @"
        Cfg = {}
        function Cfg.Set(k, v, save)
            local c = UserConfig.GetInstance()
            c:SetConfig(k, v)
            if save then c:Save() end
        end
        function Cfg.Get(...)
            local c, r = UserConfig.GetInstance(), {}
            for i, k in ipairs({...}) do r[i] = c:GetValue(k) end
            return table.unpack(r)
        end";

    // The game in a new process: no config in memory yet.
    void StartProcess()
    {
        typeof(UserConfig).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        StartGame(Script);
    }

    [Fact]
    public void SavedValuesSurviveARestartAndUnsavedOnesDoNot()
    {
        StartProcess();
        Call("Cfg.Set", "music", "1");
        Call("Cfg.Set", "lang", "english", true);
        Call("Cfg.Set", "lang", "en", true);
        Call("Cfg.Set", "temp", "x");
        Assert.Equal(new object[] { "1", "en", "x" }, Call("Cfg.Get", "music", "lang", "temp"));
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "User", "user_config.bytes")));

        FrameLoop.Reset();
        StartProcess();
        // music was set without saving, yet the later Save on lang is expected to write it too;
        // temp came after the last Save, so it reads back as an empty string.
        Assert.Equal(new object[] { "1", "en", "" }, Call("Cfg.Get", "music", "lang", "temp"));
    }
}
