using System;
using System.IO;
using UnityEngine;

// Base of engine-driven tests: a fresh engine and its own temporary Assets, persistent and temp folders.
public class EngineFixture : IDisposable
{
    protected readonly string root = Path.Combine(Path.GetTempPath(), "gametest-" + Guid.NewGuid().ToString("N"));

    public EngineFixture()
    {
        FrameLoop.Reset();
        Application.dataPath = Path.Combine(root, "Assets");
        Application.persistentDataPath = Path.Combine(root, "persistent");
        Application.temporaryCachePath = Path.Combine(root, "temp");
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
        FrameLoop.Reset();
        try { Directory.Delete(root, true); } catch (IOException) { }
    }
}
