using System;
using System.IO;
using Core;
using LuaInterface;
using UnityEngine;

// The start as the player runs it: the boot scene on a copy of the game's Assets, the server stand-in on a temp folder.
public class BootFixture : EngineFixture
{
    protected readonly string serverRoot;

    public BootFixture()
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
            Fresh(o);
        AssetMgr.useUpdate = false;
        AssetConst.localCacheURI = AssetConst.www_localCacheURI = null;
        Loader.Reset();
    }

    // A new start of the game: the engine's objects gone, the game fresh, then the boot scene on the platform.
    protected void Restart(RuntimePlatform platform = RuntimePlatform.LinuxPlayer)
    {
        FrameLoop.Reset();
        Application.platform = platform;
        // Short frames: VersionMgr's 5 s request timeouts are counted in frame time.
        FrameLoop.deltaTime = 0.001f;
        FreshGame();
        Boot.LoadScene(Boot.defaultServer);
    }

    protected void ServerFile(string path, string text)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(serverRoot, path)));
        File.WriteAllText(Path.Combine(serverRoot, path), text);
    }

    protected static object Lua(string expr)
    {
        return LuaClient.GetMainState().DoString("return " + expr)[0];
    }

    protected static bool MainRan()
    {
        return LuaClient.Instance != null && true.Equals(Lua("isDebug"));
    }

    protected string Cache(string path)
    {
        return Path.Combine(Application.persistentDataPath, "assets", path);
    }
}
