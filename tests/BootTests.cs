using System;
using System.IO;
using System.Reflection;
using Core;
using LuaInterface;
using UnityEngine;
using Xunit;

// The start as the player runs it: the boot scene on a copy of the game's Assets, the server stand-in on a temp folder.
public class BootTests : EngineFixture
{
    readonly string serverRoot;
    UpdateServer server;

    public BootTests()
    {
        string repo = AppContext.BaseDirectory;
        while (!Directory.Exists(Path.Combine(repo, "Assets", "Resources")))
            repo = Path.GetDirectoryName(repo);
        Copy(Path.Combine(repo, "Assets"), Application.dataPath);
        serverRoot = Path.Combine(root, "server");
        Copy(Path.Combine(repo, "server"), serverRoot);
        Restart();
    }

    public override void Dispose()
    {
        if (server != null)
            server.Stop();
        base.Dispose();
        FreshGame();
    }

    static void Copy(string from, string to)
    {
        foreach (string f in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
        {
            string dst = Path.Combine(to, Path.GetRelativePath(from, f));
            Directory.CreateDirectory(Path.GetDirectoryName(dst));
            File.Copy(f, dst);
        }
    }

    // The game's singletons and settings as a new process has them.
    static void FreshGame()
    {
        foreach (object o in new object[] { VersionMgr.instance, AssetsBehaviour.instance, AssetMgr.instance })
        {
            object fresh = Activator.CreateInstance(o.GetType(), true);
            foreach (FieldInfo f in o.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                f.SetValue(o, f.GetValue(fresh));
        }
        AssetMgr.useUpdate = false;
        AssetConst.localCacheURI = AssetConst.www_localCacheURI = null;
        typeof(LuaFileUtils).GetField("instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
    }

    // A new start of the game: the engine's objects gone, the game fresh, then the boot scene.
    void Restart()
    {
        FrameLoop.Reset();
        // Short frames: VersionMgr's 5 s request timeouts are counted in frame time.
        FrameLoop.deltaTime = 0.001f;
        FreshGame();
        Boot.LoadScene(Boot.defaultServer);
    }

    void StartServer()
    {
        server = new UpdateServer(serverRoot, 80, 0, Path.Combine(root, "server-log.txt"));
        server.Start();
    }

    void ServerFile(string path, string text)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(serverRoot, path)));
        File.WriteAllText(Path.Combine(serverRoot, path), text);
    }

    static object Lua(string expr)
    {
        return LuaClient.GetMainState().DoString("return " + expr)[0];
    }

    static bool MainRan()
    {
        return LuaClient.Instance != null && true.Equals(Lua("isDebug"));
    }

    static GameObject WaitDialog(string name)
    {
        Assert.True(FrameLoop.RunUntil(() => GameObject.Find(name) != null, 20));
        return GameObject.Find(name);
    }

    static string Text(GameObject go, string path)
    {
        return go.transform.Find(path).GetComponent<UILabel>().text;
    }

    static void Click(GameObject go, string path)
    {
        go.transform.Find(path).gameObject.SendMessage("OnClick");
    }

    string Cache(string path)
    {
        return Path.Combine(Application.persistentDataPath, "assets", path);
    }

    // A patch folder packed as the update tools do: LZ4, paths relative to the folder.
    long Patch(int from, string file, string lua)
    {
        string folder = Path.Combine(root, "patch" + from) + "/";
        Directory.CreateDirectory(Path.GetDirectoryName(folder + file));
        File.WriteAllText(folder + file, lua);
        return PackFolder.Pack(folder, Path.Combine(serverRoot, "And", "update.upk" + from), null, LZ4Helper.Compress);
    }

    [Fact]
    public void FirstStartDownloadsAndUnpacksTwoPatchStepsThenRunsTheirLua()
    {
        long size1 = Patch(1, "Lua/Common/Global.unity3d", "function Log(...) end step2 = true");
        long size2 = Patch(2, "Lua/Main.unity3d", "function Main(debug) isDebug = debug step3 = true end");
        ServerFile("And/versionData.txt", "{\"appVersion\": 1, \"appShowVersion\": \"1.0.0\", \"updateVersion\": 3, \"updateShowVersion\": \"1.0.3\", " +
            "\"updates\": [{\"version\": 2, \"size\": " + size1 + "}, {\"version\": 3, \"size\": " + size2 + "}]}");
        StartServer();

        Assert.True(FrameLoop.RunUntil(MainRan, 20));
        Assert.Equal(new object[] { true, true }, new[] { Lua("step2"), Lua("step3") });
        Assert.True(File.Exists(Cache("MAIN/UI_LoadPanel.unity3d")));
        Assert.Contains("step2 = true", File.ReadAllText(Cache("Lua/Common/Global.unity3d")));
        Assert.Equal(new[] { "3", "Lua/Common/Global", "Lua/Main" }, File.ReadAllLines(Cache("versionData")));
        Assert.False(File.Exists(Cache("update.upk1")) || File.Exists(Cache("update.upk2")));
        Assert.Equal("1.0.3", VersionMgr.instance.GetShowVersion());
    }

    [Fact]
    public void StartWithNothingToUpdateCopiesThePackageOnceOnly()
    {
        StartServer();
        Assert.True(FrameLoop.RunUntil(MainRan, 20));
        Assert.True(File.Exists(Cache("MAIN/UI_LoadConfirmPanel2.unity3d")));
        Assert.False(File.Exists(Cache("versionData")));

        File.Delete(Cache("MAIN/UI_LoadConfirmPanel2.unity3d"));
        Restart();
        Assert.True(FrameLoop.RunUntil(MainRan, 20));
        Assert.False(File.Exists(Cache("MAIN/UI_LoadConfirmPanel2.unity3d")));
        Assert.True(File.Exists(Cache("MAIN/UI_LoadPanel.unity3d")));
    }

    [Fact]
    public void ServerDownShowsTheErrorAndOkRetries()
    {
        GameObject confirm = WaitDialog("UI_LoadConfirmPanel2");
        Assert.Equal(GameConfig.instance.GetLanguageById(LanguageId.Reconnet), Text(confirm, "trsContent/txt_label"));
        Assert.Equal(GameConfig.instance.GetLanguageById(LanguageId.ExitGame), Text(confirm, "trsContent/btn_cancel/Label"));
        LoadingPanel panel = UnityEngine.Object.FindObjectOfType<LoadingPanel>();
        Assert.Equal(GameConfig.instance.GetLanguageById(LanguageId.Error), panel.stateDes.text);
        Assert.Equal("1.0.1", panel.version.text);
        Assert.Null(LuaClient.Instance);

        StartServer();
        Click(confirm, "trsContent/btn_ok");
        Assert.True(FrameLoop.RunUntil(MainRan, 20));
    }

    [Fact]
    public void NewerAppVersionAsksAndHandsTheSubChannelsUrlToUpdateApp()
    {
        ServerFile("And/versionData.txt", "{\"appVersion\": 2, \"appShowVersion\": \"2.0.0\", \"updateVersion\": 1, \"updateShowVersion\": \"2.0.0\", \"updates\": []}");
        ServerFile("And/appUrlConfig.txt", "1=http://127.0.0.1/other.apk\n0=http://127.0.0.1/game.apk\n");
        StartServer();

        GameObject confirm = WaitDialog("UI_LoadConfirmPanel2");
        Assert.Equal(GameConfig.instance.GetLanguageById(LanguageId.NeedUpdate), Text(confirm, "trsContent/txt_label"));
        Click(confirm, "trsContent/btn_ok");
        Assert.True(FrameLoop.RunUntilQuit(20));
        Assert.Equal(new[] { "http://127.0.0.1/game.apk" }, Application.openedUrls);
        Assert.Null(LuaClient.Instance);
    }
}
