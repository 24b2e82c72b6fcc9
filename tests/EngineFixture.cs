using System;
using System.IO;
using Core;
using LuaInterface;
using UnityEngine;

// Base of engine-driven tests: a fresh engine, asset manager and Lua loader, and its own temporary Assets, persistent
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

    public EngineFixture()
    {
        FrameLoop.Reset();
        Application.dataPath = Path.Combine(root, "Assets");
        Application.persistentDataPath = Path.Combine(root, "persistent");
        Application.temporaryCachePath = Path.Combine(root, "temp");
        AssetMgr.useUpdate = false;
        AssetMgr.instance.Clear();
        Loader.Reset();
    }

    // GameConfig as the boot scene holds it: inspector values set before its Awake.
    protected static GameConfig StartConfig(PlatformDataEnum tag, Action<GameConfig> inspector = null)
    {
        LanguageConfigs languages = ScriptableObject.CreateInstance<LanguageConfigs>();
        languages.tpls = new[] {
            new LanguageConfig { language = Language.ZH_CN, fonts = new[] { "cn" }, datas = new[] {
                new LanguageData { id = LanguageId.ExitGameHint, value = "退出游戏?" }, new LanguageData { id = LanguageId.Notice, value = "" } } },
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

    // Writes Assets/Resources/<path> (path with its extension).
    protected void WriteResource(string path, string text)
    {
        string file = Path.Combine(Application.dataPath, "Resources", path);
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        File.WriteAllText(file, text);
    }

    public virtual void Dispose()
    {
        AssetMgr.useUpdate = false;
        AssetMgr.instance.Clear();
        FrameLoop.Reset();
        try { Directory.Delete(root, true); } catch (IOException) { }
    }
}
