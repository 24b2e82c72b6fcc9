/*
 * Runs DecodeApp's Android, plain and OBB copies through Start and repeated Update calls. The
 * callbacks collect progress, completion and error messages into the fields, and logs collects
 * Unity's log messages. The constructor points the cache at root/cache. Reflection sets private
 * fields and calls the OBB unpack method, to reach states that a run off a device cannot reach.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

// First-run copy on Android. No device and no Play store here: the Java side answers blanks and the OBB
// downloader refuses, so the paths end there; the OBB archive's unpack runs on its own.
public class DecodeAndroidTests : EngineFixture
{
    readonly List<string> logs = new List<string>();
    readonly List<int[]> progress = new List<int[]>();
    readonly List<string> errors = new List<string>();
    bool complete;

    public DecodeAndroidTests()
    {
        Directory.CreateDirectory(root);
        AssetConst.localCacheURI = Path.Combine(root, "cache") + "/";
        // Subscribed for each test instance, so the OBB test can find the downloader's refusal
        // among the messages.
        Application.logMessageReceived += (text, stack, type) => logs.Add(text);
    }

    void Start(DecodeApp decode)
    {
        decode.Start(new List<string> { "a.unity3d", "b.unity3d" }, (cur, total) => progress.Add(new[] { cur, total }), () => complete = true,
            (type, msg) => errors.Add(msg));
    }

    [Fact]
    public void AndroidCopyEndsWithTheBlankJavaStatus()
    {
        // Off Android, CreateDecodeApp returns the Unity variant.
        Assert.IsType<DecodeAppUnity>(DecodeApp.CreateDecodeApp());
        var decode = new DecodeAppAndroid();
        Start(decode);
        decode.Update();
        decode.Update();
        // Two updates end the copy with one error whose message is null, with no progress and no
        // completion.
        Assert.Equal(new string[] { null }, errors);
        Assert.Empty(progress);
        Assert.False(complete);
    }

    [Fact]
    public void CopyEndsAtAFileThatFailsAndStartsAgain()
    {
        Directory.CreateDirectory(Application.streamingAssetsPath);
        File.WriteAllText(Path.Combine(Application.streamingAssetsPath, "a.unity3d"), "a");
        var decode = new DecodeAppUnity();
        // _wwwdic holds the pending requests by file name; once every request is done, the next
        // Update sees all the results.
        var requests = (Dictionary<string, WWW>)typeof(DecodeAppUnity).GetField("_wwwdic", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(decode);
        for (int run = 0; run < 2; run++)
        {
            // "b" and "c" are not packaged; all three requests end before the update that sees them.
            decode.Start(new List<string> { "a.unity3d", "b.unity3d", "c.unity3d" }, null, () => complete = true, (type, msg) => errors.Add(msg));
            Assert.True(SpinWait.SpinUntil(() => requests.Values.All(w => w.isDone), 5000));
            decode.Update();
            decode.Update();
            // Each run adds exactly one error, so the copy stops at the first failed file instead
            // of reporting b and c both, and a second Start works again.
            Assert.Equal(run + 1, errors.Count);
        }
        // a.unity3d loaded but is not in the cache, so nothing is written when a later file fails.
        Assert.False(File.Exists(AssetConst.localCacheURI + "a.unity3d"));
        Assert.False(complete);
    }

    [Fact]
    public void ObbCopyIsRefusedWithoutThePlayStoreAndItsArchiveUnpacksIntoTheCache()
    {
        var obb = new DecodeAppObbAndroid();
        Start(obb);
        // Five updates give the downloader time to refuse, and no callback runs.
        for (int i = 0; i < 5; i++)
            obb.Update();
        Assert.Contains("Use GooglePlayDownloader only on Android device!", logs);
        Assert.Empty(progress);
        Assert.False(complete);
        Assert.Empty(errors);

        // The branch past the Play store check: the main OBB, a ZIP, unpacked into the cache.
        string zip = Path.Combine(root, "main.obb");
        using (ZipArchive archive = ZipFile.Open(zip, ZipArchiveMode.Create))
        {
            foreach (string name in new[] { "a.unity3d", "Scenes/b.unity3d" })
                using (StreamWriter w = new StreamWriter(archive.CreateEntry(name).Open()))
                    w.Write(name);
        }
        // _mainPath is pointed at the test's ZIP, and _DecodeObb is invoked directly, past the
        // Play store check.
        typeof(DecodeAppObbAndroid).GetField("_mainPath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(obb, zip);
        typeof(DecodeAppObbAndroid).GetMethod("_DecodeObb", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(obb, null);
        // Completion comes on the second Update after the unpack, with one progress report of done
        // equal to total; nested entries keep their folders in the cache.
        obb.Update();
        Assert.False(complete);
        obb.Update();
        Assert.True(complete);
        Assert.Single(progress);
        Assert.Equal(progress[0][1], progress[0][0]);
        Assert.Equal("Scenes/b.unity3d", File.ReadAllText(AssetConst.localCacheURI + "Scenes/b.unity3d"));
    }
}
