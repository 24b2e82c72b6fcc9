using System;
using System.IO;
using System.Reflection;
using Core;
using Core.Manager;
using LuaInterface;
using UnityEngine;

// Base of engine-driven tests: a fresh engine, asset manager, event bus and Lua loader, and its own temporary Assets, persistent
// and temp folders.
public class EngineFixture : IDisposable
{
    // The game's only Lua loader is LuaLoadFileMTJ; an earlier test may have left another one as the shared one.
    protected class Loader : LuaFileUtils
    {
        public static void Reset()
        {
            instance = null;
        }
    }

    protected readonly string root = Path.Combine(Path.GetTempPath(), "gametest-" + Guid.NewGuid().ToString("N"));
    protected UpdateServer server;

    public EngineFixture()
    {
        FrameLoop.Reset();
        Application.dataPath = Path.Combine(root, "Assets");
        Application.persistentDataPath = Path.Combine(root, "persistent");
        Application.temporaryCachePath = Path.Combine(root, "temp");
        AssetMgr.useUpdate = false;
        AssetMgr.instance.Clear();
        Fresh(EventManager.instance);
        Loader.Reset();
    }

    // A singleton's fields as a new process has them.
    protected static void Fresh(object singleton)
    {
        object fresh = Activator.CreateInstance(singleton.GetType(), true);
        foreach (FieldInfo f in singleton.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            f.SetValue(singleton, f.GetValue(fresh));
    }

    // GameConfig as the boot scene holds it: inspector values set before its Awake.
    protected static GameConfig StartConfig(PlatformDataEnum tag, Action<GameConfig> inspector = null)
    {
        LanguageConfigs languages = ScriptableObject.CreateInstance<LanguageConfigs>();
        languages.tpls = new[] {
            new LanguageConfig { language = Language.ZH_CN, fonts = new[] { "cn" }, datas = new[] {
                new LanguageData { id = LanguageId.ExitGameHint, value = "退出游戏?" } } },
            new LanguageConfig { language = Language.KR, fonts = new[] { "kr", "kr2" }, datas = new[] {
                new LanguageData { id = LanguageId.ExitGameHint, value = "종료?" } } } };
        GameObject go = new GameObject("GameConfig");
        go.SetActive(false);
        GameConfig config = go.AddComponent<GameConfig>();
        config.languageConfig = languages;
        config.platformTag = tag;
        inspector?.Invoke(config);
        go.SetActive(true);
        return config;
    }

    // The scene's cameras: the main one, and the UI camera (UI layer) under the UI root, named as UIUtil looks it up;
    // Scene over them starts in the next frame.
    protected static Scene StartScene()
    {
        new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        GameObject root = new GameObject("UIRootPrefab");
        root.AddComponent<UIRoot>();
        GameObject ui = new GameObject("Camera") { tag = Scene.Tags.UICamera2D };
        ui.transform.parent = root.transform;
        ui.AddComponent<Camera>().cullingMask = 1 << 5;
        ui.AddComponent<UICamera>();
        return new GameObject("Scene").AddComponent<Scene>();
    }

    // The game web server stand-in on port 80 over dir; its log is server-log.txt beside dir.
    protected void StartServer(string dir)
    {
        server = new UpdateServer(dir, 80, 0, null);
        server.Start();
    }

    // Writes Assets/Resources/<path> (path with its extension).
    protected void WriteResource(string path, string text)
    {
        string file = Path.Combine(Application.dataPath, "Resources", path);
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        File.WriteAllText(file, text);
    }

    public virtual void Dispose()
    {
        if (server != null)
            server.Stop();
        AssetMgr.useUpdate = false;
        AssetMgr.instance.Clear();
        FrameLoop.Reset();
        try { Directory.Delete(root, true); } catch (IOException) { }
    }
}
