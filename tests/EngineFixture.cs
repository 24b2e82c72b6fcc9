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
