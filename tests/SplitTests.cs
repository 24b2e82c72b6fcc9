using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Core;
using UnityEngine;
using Xunit;

// A booted game on temp data: the boot scene's objects (GameConfig with its inspector values, SDKHelper, LogHelp,
// Scene, Engine, SplashPanel), the install data, a cache holding the loading panel, and the web server stand-in.
public class GameBootFixture : EngineFixture
{
    protected const string Url = "http://127.0.0.1/";
    protected readonly string web;
    protected UpdateServer server;

    const string LoadPanel = "{\"name\":\"UI_LoadPanel\",\"components\":[{\"type\":\"LoadingPanel\",\"fields\":{\"_slider\":{\"path\":\"bar\"},"
        + "\"_highLight\":{\"path\":\"bar/hl\"},\"_highSprite\":{\"path\":\"bar/hl\"},\"version\":{\"path\":\"ver\"},\"newVersion\":{\"path\":\"newVer\"},"
        + "\"stateDes\":{\"path\":\"state\"}}}],\"children\":[{\"name\":\"bar\",\"components\":[{\"type\":\"UISlider\"}],\"children\":[{\"name\":\"hl\","
        + "\"components\":[{\"type\":\"UISprite\"}]}]},{\"name\":\"ver\",\"components\":[{\"type\":\"UILabel\"}]},{\"name\":\"newVer\",\"components\":"
        + "[{\"type\":\"UILabel\"}]},{\"name\":\"state\",\"components\":[{\"type\":\"UILabel\"}]}]}";

    public GameBootFixture()
    {
        // VersionMgr gives up on the server after 5 simulated seconds: small frames keep that above real HTTP waits.
        FrameLoop.deltaTime = 0.001f;
        web = Path.Combine(root, "web");
        Directory.CreateDirectory(Path.Combine(web, "And"));
        AssetConst.localCacheURI = Path.Combine(Application.persistentDataPath, "assets") + "/";
        AssetConst.www_localCacheURI = "file://" + AssetConst.localCacheURI;
        WriteResource("versionData.txt", VersionText(1));
        WriteResource("streamingFiles.txt", "MAIN/UI_LoadPanel.unity3d,900\n");
        WriteResource("preloadFiles.txt", "");
        WriteResource("Lua/Common/Global.txt", "");
        WriteResource("Lua/Main.txt", "function Main(debug) end");
        WriteCache("MAIN/UI_LoadPanel.unity3d", LoadPanel);
        // The packaged files were copied on an earlier start.
        PlayerPrefs.SetString(VersionMgr.LOCAL_APP_DECODE_FLG, "1.0.0");
        File.WriteAllText(Path.Combine(web, "And", "versionData.txt"), VersionText(1));
        StartServer();
    }

    // Port 80 is the machine's: another test run may hold it for a while.
    protected void StartServer()
    {
        server = new UpdateServer(web, 80, 0, Path.Combine(root, "server-log.txt"));
        Assert.True(System.Threading.SpinWait.SpinUntil(() =>
        {
            try { server.Start(); return true; }
            catch (System.Net.HttpListenerException) { return false; }
        }, 60000));
    }

    // versionData of app 1.0.0 at patch level `update`, one patch step per level above 1.
    protected static string VersionText(int update)
    {
        string steps = string.Join(",", Enumerable.Range(2, update - 1).Select(v => "{\"version\":" + v + ",\"size\":100}"));
        return "{\"appVersion\":1,\"appShowVersion\":\"1.0.0\",\"updateVersion\":" + update + ",\"updateShowVersion\":\"1.0."
            + update + "\",\"updates\":[" + steps + "]}";
    }

    protected void WriteCache(string path, string text)
    {
        string file = AssetConst.localCacheURI + path;
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        File.WriteAllText(file, text);
    }

    // Packs files (path, bytes) with LZ4 as the server's And/<name>.
    protected void Pack(string name, params (string path, byte[] bytes)[] files)
    {
        string dir = Path.Combine(root, "pack-" + name) + "/";
        foreach (var (path, bytes) in files)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(dir + path));
            File.WriteAllBytes(dir + path, bytes);
        }
        PackFolder.Pack(dir, Path.Combine(web, "And", name), null, LZ4Helper.Compress);
    }

    // The game's singletons as a new process has them.
    static void NewProcess()
    {
        foreach (var (name, value) in new (string, object)[] { ("_isDeliverServer", -1), ("_localVer", -1), ("clearCacheFlg", false), ("streamingFiles", null) })
            typeof(VersionMgr).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(VersionMgr.instance, value);
        foreach (var (name, value) in new (string, object)[] { ("reUpdate", false), ("initFont", false), ("reClearFlg", 0) })
            typeof(AssetsBehaviour).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(AssetsBehaviour.instance, value);
        VersionMgr.instance.Clear();
        AssetMgr.instance.Clear();
        Threader.Clear();
    }

    // GameConfig with the values the boot scene's inspector gives it: the server stand-in and a text per LanguageId.
    public static void AddGameConfig(GameObject go)
    {
        GameConfig config = go.AddComponent<GameConfig>();
        config.platformData = new PlatformData { host = Url, webUrl = Url, versionUrl = Url };
        config.languageConfig = new LanguageConfigs { tpls = new[] { new LanguageConfig { language = Language.ZH_CN, fonts = new string[0],
            datas = Enum.GetValues<LanguageId>().Select(id => new LanguageData { id = id, value = id.ToString() }).ToArray() } } };
    }

    // Starts the game as the player does and runs it until the update is done and Lua is up.
    protected void Boot()
    {
        FrameLoop.Reset();
        FrameLoop.deltaTime = 0.001f;
        NewProcess();
        new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        GameObject uiRoot = new GameObject("UI Root");
        uiRoot.AddComponent<UIRoot>();
        GameObject uiCamera = new GameObject("Camera") { tag = "UICamera2D" };
        uiCamera.AddComponent<Camera>();
        uiCamera.transform.parent = uiRoot.transform;
        GameObject main = new GameObject("Main");
        main.SetActive(false);
        AddGameConfig(main);
        main.AddComponent<SDKHelper>();
        main.AddComponent<LogHelp>();
        main.AddComponent<Scene>();
        main.AddComponent<Engine>();
        main.AddComponent<SplashPanel>();
        main.SetActive(true);
        Assert.True(FrameLoop.RunUntil(() => Engine.instance.GetComponent<LuaClientMTJ>() != null, 20));
    }

    public override void Dispose()
    {
        server.Stop();
        base.Dispose();
    }
}

public class SplitTests : GameBootFixture
{
    [Fact]
    public void AppSplitLoadFetchesUnpacksWithoutOverwriteAndRecordsScenes()
    {
        byte[] town = new byte[600 << 10];
        new System.Random(1).NextBytes(town);
        Pack("appsplit1_1", ("Scenes/town01.unity3d", town), ("Scenes/arena.unity3d", new byte[] { 1 }), ("Scenes/town/part.unity3d", new byte[] { 1 }));
        Pack("appsplit1_2", ("Scenes/dungeon02.unity3d", new byte[] { 2 }));
        WriteCache("Scenes/arena.unity3d", "old");
        Boot();
        AssetsBehaviour ab = AssetsBehaviour.instance;
        Assert.False(ab.AppSplitLoaded());
        Assert.Equal(0, ab.GetSplitCompleteNum());
        Assert.False(ab.IsSceneLoaded("town01"));
        Assert.False(ab.InAppSource("Scenes/town01"));
        Assert.True(ab.InAppSource("UI/bag"));

        var splits = new List<int>();
        var states = new List<int>();
        var errors = new List<string>();
        int progress = 0;
        bool done = false;
        Action start = () => ab.AppSplitLoadEx(() => done = true, splits.Add, (cur, total) => progress++, states.Add, (type, msg) => errors.Add(type + ":" + msg), 20);

        // No server: a net error is reported.
        server.Stop();
        start();
        Assert.True(FrameLoop.RunUntil(() => errors.Count > 0, 20));
        Assert.StartsWith((int)VersionMgr.ErrorType.net + ":", errors[0]);
        Assert.Equal((int)VersionMgr.UpdateState.error, states.Last());

        // Paused, the download stands still; resumed, it goes on from where it stood.
        StartServer();
        start();
        ab.AppSplitLoadPuase(true);
        Assert.False(FrameLoop.RunUntil(() => splits.Count > 0, 0.5f));
        Assert.Equal((int)VersionMgr.UpdateState.loadAppSplit, states.Last());
        ab.AppSplitLoadPuase(false);
        Assert.True(FrameLoop.RunUntil(() => done, 20));

        Assert.Equal(new[] { 1, 2 }, splits);
        Assert.Single(errors);
        Assert.True(progress > 0);
        Assert.Contains((int)VersionMgr.UpdateState.deCodeAppSplit, states);
        Assert.Equal((int)VersionMgr.UpdateState.done, states.Last());
        Assert.Equal(town, File.ReadAllBytes(AssetConst.localCacheURI + "Scenes/town01.unity3d"));
        Assert.Equal("old", File.ReadAllText(AssetConst.localCacheURI + "Scenes/arena.unity3d"));
        Assert.False(File.Exists(AssetConst.localCacheURI + "appsplit1_1"));
        Assert.True(ab.AppSplitLoaded());
        Assert.Equal(2, ab.GetSplitCompleteNum());
        Assert.True(ab.IsSceneLoaded("town01"));
        Assert.True(ab.IsSceneLoaded("dungeon02"));
        Assert.False(ab.IsSceneLoaded("part"));
        Assert.True(ab.InAppSource("Scenes/town01"));

        // A second start fetches nothing: the packs are gone from the server.
        File.Delete(Path.Combine(web, "And", "appsplit1_1"));
        File.Delete(Path.Combine(web, "And", "appsplit1_2"));
        Boot();
        states.Clear();
        done = false;
        Assert.True(ab.IsSceneLoaded("dungeon02"));
        ab.AppSplitLoad(() => done = true, (cur, total) => progress++, states.Add, (type, msg) => errors.Add(type + ":" + msg), 20);
        Assert.True(FrameLoop.RunUntil(() => done || errors.Count > 1, 20));
        Assert.Single(errors);
        Assert.DoesNotContain((int)VersionMgr.UpdateState.loadAppSplit, states);
    }
}

public class RecheckTests : GameBootFixture
{
    [Fact]
    public void RecheckUpdateCallsBackWhenNothingIsNewAndRestartsTheUpdateForANewPatch()
    {
        Boot();
        Func<bool> panelShown = () => UnityEngine.Object.FindObjectOfType<LoadingPanel>() != null;
        bool called = false;
        AssetsBehaviour.instance.RecheckUpdate(() => called = true);
        Assert.True(panelShown());
        Assert.True(FrameLoop.RunUntil(() => called, 20));
        FrameLoop.Step();
        Assert.False(panelShown());

        // A new patch: the game is cleared, the Loading scene loaded and the update runs again.
        Pack("update.upk1", ("UI/new.unity3d", new byte[] { 7 }));
        File.WriteAllText(Path.Combine(web, "And", "versionData.txt"), VersionText(2));
        LuaClientMTJ lua = Engine.instance.GetComponent<LuaClientMTJ>();
        bool calledAgain = false;
        AssetsBehaviour.instance.RecheckUpdate(() => calledAgain = true);
        Assert.True(FrameLoop.RunUntil(() => Scene.instance.uiCamera2D.cullingMask == 0, 20));
        Assert.True(FrameLoop.RunUntil(() => Application.loadedLevelName == "Loading", 20));
        Assert.True(lua == null);
        Assert.True(FrameLoop.RunUntil(() => Engine.instance.GetComponent<LuaClientMTJ>() != null, 20));
        Assert.NotEqual(0, Scene.instance.uiCamera2D.cullingMask);
        Assert.False(calledAgain);
        Assert.Equal(new byte[] { 7 }, File.ReadAllBytes(AssetConst.localCacheURI + "UI/new.unity3d"));
        Assert.True(VersionMgr.instance.HasUpdate("UI/new"));
        Assert.Equal(2, VersionMgr.instance.localUpdateVer);
        Assert.Equal("1.0.2", VersionMgr.instance.GetShowVersion());
    }
}
