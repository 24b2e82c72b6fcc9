/*
 * Drives AssetMgr.instance against a cache folder under the persistent data path. The constructor
 * points both local cache URIs at that folder, UseUpdate writes the version files and turns on
 * update mode, and StepUntil advances the manager frame by frame until a condition holds. The
 * tests cover where loads read from, reference counts and unloads, memoised missing paths, shared
 * async loads with uid removal, scene bundles with progress over a throttled HTTP server, objects
 * kept across scene loads, and GC throttling. Dispose restores debugFlg, empties stayMemery and
 * renews VersionMgr so that each test starts clean.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Core;
using Core.Utilities;
using UnityEngine;
using Xunit;

public class AssetMgrTests : EngineFixture
{
    /// <summary>
    /// The "%" child name is replaced per test so an assertion can tell which copy of the prefab
    /// was loaded.
    /// </summary>
    const string Panel = "{\"name\":\"Panel\",\"children\":[{\"name\":\"%\"}]}";
    readonly string cache;
    readonly AssetMgr am = AssetMgr.instance;

    public AssetMgrTests()
    {
        // The trailing slash is needed because WriteCache and the cache URIs join cache and path
        // with plain concatenation.
        cache = Path.Combine(Application.persistentDataPath, "assets") + "/";
        AssetConst.localCacheURI = cache;
        // The scene test later swaps this file URI for the HTTP server's URL and then restores it.
        AssetConst.www_localCacheURI = "file://" + cache;
    }

    public override void Dispose()
    {
        // One test switches debugFlg off, so it is set back here.
        AssetMgr.debugFlg = Logger.isDebugBuild;
        // GetComFileList adds entries to stayMemery in several tests; left there, they would keep
        // later tests' assets loaded.
        AssetConst.stayMemery.Clear();
        // Later tests start without the local update number read by Init.
        Fresh(VersionMgr.instance);
        base.Dispose();
    }

    // Update mode as the boot leaves it: the local version file lists the patched paths and VersionMgr.Init reads it.
    void UseUpdate(params string[] patched)
    {
        // The Resources version file gives the app and update versions; the cache's versionData
        // holds the local number 5 followed by one patched path per line.
        WriteResource("versionData.txt", "{\"appVersion\":1,\"appShowVersion\":\"1.0\",\"updateVersion\":1,\"updateShowVersion\":\"1.0.1\"}");
        WriteCache("versionData", "5\n" + string.Join("\n", patched));
        VersionMgr.instance.Init();
        // Update mode is switched on only after Init has read the local version file.
        AssetMgr.useUpdate = true;
    }

    void WriteCache(string path, string text)
    {
        // Nested paths such as Scenes/town_com/town_com.unity3d need their folders created first.
        Directory.CreateDirectory(Path.GetDirectoryName(cache + path));
        File.WriteAllText(cache + path, text);
    }

    // Steps AssetMgr, as AssetsBehaviour does every frame, until done holds.
    void StepUntil(Func<bool> done)
    {
        Stopwatch clock = Stopwatch.StartNew();
        while (!done())
        {
            // A load that never finishes fails after five seconds instead of hanging the run.
            Assert.True(clock.ElapsedMilliseconds < 5000, "timed out");
            am.Step();
            // The short sleep gives other threads, such as HalfServer's, time to run between
            // steps.
            Thread.Sleep(1);
        }
    }

    static string Text(byte[] bytes)
    {
        return Encoding.UTF8.GetString(bytes);
    }

    [Fact]
    public void UpdateModeTakesPatchedFilesFromTheCacheAndLuaElseFromBundleBytesInResources()
    {
        // The packed Lua sources sit in Resources as .bytes files.
        WriteResource("Lua/Main.bytes", "return 'packed'");
        WriteResource("Lua/Common/Global.bytes", "g = 1");
        WriteCache("Lua/Main.unity3d", "return 'patched'");
        WriteCache("GUI/Panel.unity3d", Panel.Replace("%", "Cached"));
        // Only Lua/Main is listed as patched, so only that Lua path may come from the cache.
        UseUpdate("Lua/Main");

        LuaLoadFileMTJ loader = new LuaLoadFileMTJ();
        // The loader maps Main.lua to Lua/Main and, because that path is patched, returns the
        // cached text.
        Assert.Equal("return 'patched'", Text(loader.ReadFile("Main.lua")));
        // Common/Global is not patched, so its bytes come from Resources.
        Assert.Equal("g = 1", Text(loader.ReadFile("Common/Global.lua")));
        // An unknown file yields null rather than an exception.
        Assert.Null(loader.ReadFile("Missing.lua"));
        // GUI/Panel is not in the patched list, yet its cached bundle is the one loaded: the child
        // is named Cached.
        Assert.NotNull(Resourcer.Get("GUI", "Panel").transform.Find("Cached"));

        VersionMgr.instance.Clear();
        am.Clear();
        // With both managers cleared, the patched list is gone and the same loader returns the
        // packed text.
        Assert.Equal("return 'packed'", Text(loader.ReadFile("Main.lua")));
    }

    [Fact]
    public void AsyncLoadsFromResourcesCompleteAndOpenLuaBundleBytesInUpdateMode()
    {
        // Update mode is still off here, so the async load resolves from Resources once enough
        // steps have run.
        WriteResource("GUI/Panel.prefab", Panel);
        GameObject panel = null;
        am.GetAssetAsync<GameObject>("GUI/Panel", AssetType.def, go => panel = go);
        StepUntil(() => panel != null);

        WriteResource("Lua/Main.bytes", "return 'packed'");
        // No patched paths are given, so Lua/Main is read from the Resources bytes.
        UseUpdate();
        TextAsset main = null;
        am.GetAssetAsync<TextAsset>("Lua/Main", AssetType.lua, t => main = t);
        StepUntil(() => main != null);
        Assert.Equal("return 'packed'", main.text);
        // The Lua load in update mode still leaves a bundle record under the path.
        Assert.NotNull(am.GetAssetsAB("Lua/Main"));
    }

    [Fact]
    public void LoadsAreCountedAndReleasedAtZeroUnlessTheyStayInMemory()
    {
        WriteCache("GUI/Panel.unity3d", Panel.Replace("%", "A"));
        WriteCache("GUI/Keep.unity3d", Panel.Replace("%", "B"));
        UseUpdate("GUI/Panel");
        GameObject first = am.GetAsset<GameObject>("GUI/Panel", AssetType.def);
        // A second load returns the same object and adds a reference, so the first unload below
        // leaves it alive.
        Assert.Same(first, am.GetAsset<GameObject>("GUI/Panel", AssetType.def));
        am.UnLoadAsset("GUI/Panel", true);
        Assert.True(first != null);
        // A call with false leaves the bundle record in place; the following call with true drops
        // it.
        am.UnLoadAsset("GUI/Panel", false);
        Assert.NotNull(am.GetAssetsAB("GUI/Panel"));
        am.UnLoadAsset("GUI/Panel", true);
        Assert.Null(am.GetAssetsAB("GUI/Panel"));
        GameObject second = am.GetAsset<GameObject>("GUI/Panel", AssetType.def);
        // After the record is dropped, loading again makes a new object.
        Assert.NotSame(first, second);
        am.UnLoadAsset("GUI/Panel", true);
        // With one reference left, unloading destroys the object, which Unity then compares as
        // null.
        Assert.True(second == null);

        // Listing GUI/Keep as a preload puts it in stayMemery, so even an unload count of 5 keeps
        // it and the same object comes back.
        AssetConst.GetComFileList("GUI/Keep\n");
        GameObject kept = am.GetAsset<GameObject>("GUI/Keep", AssetType.def);
        am.UnLoadAsset("GUI/Keep", true, 5);
        Assert.True(kept != null);
        Assert.Same(kept, am.GetAsset<GameObject>("GUI/Keep", AssetType.def));

        AssetMgr.useUpdate = false;
        AssetMgr.debugFlg = false;
        WriteResource("Texture/note.txt", "n");
        Assert.NotNull(am.GetAsset<TextAsset>("Texture/note", AssetType.texture));
        // Outside update mode and with debugFlg off, a Resources load of this type does not appear
        // in the cache info.
        Assert.DoesNotContain("Texture/note", am.GetCacheInfo());
    }

    [Fact]
    public void CacheBundlesHoldTexturesMaterialsShadersAndClips()
    {
        // Each cache bundle here describes one asset of the given type, named after the last
        // segment of its path.
        void Asset(string path, string type) => WriteCache(path + ".unity3d", "{\"type\":\"" + type + "\",\"name\":\"" + Path.GetFileName(path) + "\"}");
        Asset("Texture/cover", "Texture");
        Asset("Materials/sky", "Material");
        Asset("Shader/DepthOnly", "Shader");
        Asset("Anim/hero/Animation/run", "AnimationClip");
        UseUpdate();

        // Each helper builds its own path: the bare name cover resolves to Texture/cover, and
        // hero, run and Anim resolve to Anim/hero/Animation/run.
        Assert.Equal("cover", UIUtil.GetTexture("cover").name);
        Assert.Equal("sky", Resourcer.GetMaterial("Materials/sky").name);
        Assert.Equal("DepthOnly", Resourcer.GetShader("Shader/DepthOnly").name);
        Assert.Equal("run", Resourcer.GetAnim("hero", "run", "Anim").name);
    }

    [Fact]
    public void AMissingPathStaysMissingUntilClearNotExistFiles()
    {
        UseUpdate();
        // The failed lookup is remembered, so writing the file afterwards changes nothing.
        Assert.Null(am.GetAsset<GameObject>("GUI/Late", AssetType.def));
        WriteCache("GUI/Late.unity3d", Panel);
        Assert.Null(am.GetAsset<GameObject>("GUI/Late", AssetType.def));
        bool called = false;
        am.GetAssetAsync<GameObject>("GUI/Late", AssetType.def, go => called = true);
        // For a remembered missing path, an async request starts no loader and never calls back.
        Assert.Equal(0, am.loadingCount);
        Assert.False(called);

        // Forgetting the remembered paths lets the now-present bundle load.
        am.ClearNotExistFiles();
        Assert.Equal("Panel", am.GetAsset<GameObject>("GUI/Late", AssetType.def).name);
    }

    [Fact]
    public void AsyncLoadsAreSharedAndSkipCallersRemovedByUid()
    {
        WriteCache("GUI/Panel.unity3d", Panel);
        WriteCache("GUI/Other.unity3d", Panel);
        UseUpdate("GUI/Panel");
        List<string> got = new List<string>();
        GameObject a = null, c = null;
        // The three requests for GUI/Panel share one loader and GUI/Other has its own, which makes
        // two loaders; callers a, b and d give uids 1, 2 and 3.
        am.GetAssetAsync<GameObject>("GUI/Panel", AssetType.def, go => { a = go; got.Add("a"); }, null, false, 1);
        am.GetAssetAsync<GameObject>("GUI/Panel", AssetType.def, go => got.Add("b"), null, false, 2);
        am.GetAssetAsync<GameObject>("GUI/Panel", AssetType.def, go => { c = go; got.Add("c"); });
        am.GetAssetAsync<GameObject>("GUI/Other", AssetType.def, go => got.Add("d"), null, false, 3);
        Assert.Equal(2, am.loadingCount);
        am.RemoveAsync(2);
        // The expected result shows that only c, which gave no uid, survives these two calls; e is
        // a new caller on the Other loader.
        am.ClearLoadersCallback();
        am.GetAssetAsync<GameObject>("GUI/Other", AssetType.def, go => got.Add("e"), null, false, 4);
        StepUntil(() => am.loadingCount == 0);

        got.Sort();
        Assert.Equal(new[] { "c", "e" }, got);
        // Caller a was dropped, so its callback never set a.
        Assert.Null(a);
        Assert.Equal("Panel", c.name);
        am.GetAssetAsync<GameObject>("GUI/Panel", AssetType.def, go => a = go);
        // With the asset already loaded, a new request calls back at once with the same object.
        Assert.Same(c, a);
        // The removed callers hold no reference: c's and the last caller's unloads free the bundle.
        am.UnLoadAsset("GUI/Panel", true, 2);
        Assert.Null(am.GetAssetsAB("GUI/Panel"));
    }

    [Fact]
    public void SceneBundlesLoadTheGroupThenTheLevelWithProgressAndAreDroppedWithTheScene()
    {
        WriteCache("Scenes/town_com/town_com.unity3d", new string('g', 100));
        WriteCache("Scenes/town01.unity3d", new string('l', 100));
        UseUpdate("Scenes/town01");
        // Only scenes whose level path is in the patched list count as updated.
        Assert.True(am.HasSceneUpdate("town01"));
        Assert.False(am.HasSceneUpdate("town02"));
        using (HalfServer server = new HalfServer(cache))
        {
            // Scene bundles now come over HTTP, and each answer pauses halfway.
            AssetConst.www_localCacheURI = server.url;
            float progress = 0;
            bool done = false;
            am.LoadUpdateScene("town01", p => progress = p, o => done = true);
            // The level and group paths are set as soon as the load starts; the group path comes
            // from the scene's group name.
            Assert.Equal("Scenes/town01", am.GetSceneLevel());
            Assert.Equal("Scenes/town_com/town_com", am.GetSceneLevelGroup());
            // Progress is split evenly between the two 100-byte bundles: half the group gives
            // 0.25, and the whole group plus half the level gives 0.75.
            StepUntil(() => progress == 0.25f);
            server.Release();
            StepUntil(() => progress == 0.75f);
            // At the second pause the group bundle is loaded and the level is still downloading.
            Assert.NotNull(am.GetAssetsAB("Scenes/town_com/town_com"));
            Assert.Null(am.GetAssetsAB("Scenes/town01"));
            server.Release();
            StepUntil(() => done);
        }
        // CleanSceneBundle keeps the level's record; DestroyLastScene then drops both bundles and
        // the level name.
        am.CleanSceneBundle();
        Assert.NotNull(am.GetAssetsAB("Scenes/town01"));
        am.DestroyLastScene();
        Assert.Null(am.GetAssetsAB("Scenes/town01"));
        Assert.Null(am.GetAssetsAB("Scenes/town_com/town_com"));
        Assert.Null(am.GetSceneLevel());

        // A group that preloadFiles.txt keeps loaded: the next change finds it and goes on to the level.
        AssetConst.GetComFileList("Scenes/town_com/town_com");
        am.GetAsset<UnityEngine.Object>("Scenes/town_com/town_com", AssetType.def);
        // The group is already loaded from the file URI, so the load goes on to the level and
        // completes.
        AssetConst.www_localCacheURI = "file://" + cache;
        bool again = false;
        am.LoadUpdateScene("town01", null, o => again = true);
        StepUntil(() => again);
    }

    [Fact]
    public void RegisteredObjectsOutliveSceneLoadsUntilDestroyed()
    {
        GameObject a = new GameObject("a"), b = new GameObject("b"), other = new GameObject("other");
        Assert.True(am.RegisterDontDestroyObject("a", a));
        // A name that is already registered is refused, even for a different object.
        Assert.False(am.RegisterDontDestroyObject("a", b));
        Assert.True(am.RegisterDontDestroyObject("b", b));
        // Loading a level destroys the unregistered object but not the two registered ones;
        // destruction shows after the frame step.
        Application.LoadLevel("Loading");
        FrameLoop.Step();
        Assert.True(other == null);
        Assert.True(a != null && b != null);

        am.DestroyDontDestroyObject("a");
        FrameLoop.Step();
        Assert.True(a == null && b != null);
        // Clear destroys the objects that are still registered.
        am.Clear();
        FrameLoop.Step();
        Assert.True(b == null);
    }

    [Fact]
    public void GCCollectsOnTheNextStepAtMostEveryTwoSeconds()
    {
        // The stamp is zeroed and frames are advanced before the first request.
        am._lastUnloadTime = 0;
        FrameLoop.Run(90);
        // GC only makes a request; the following Step performs it and stamps _lastUnloadTime with
        // realtimeSinceStartup.
        am.GC(true);
        am.Step();
        float collected = Time.realtimeSinceStartup;
        Assert.Equal(collected, am._lastUnloadTime);

        FrameLoop.Step();
        am.GC();
        am.Step();
        // One frame later a second request is not carried out, so the stamp stays the same.
        Assert.Equal(collected, am._lastUnloadTime);
    }

    // Serves the files of a folder over HTTP; each answer stops after half its body until Release.
    sealed class HalfServer : IDisposable
    {
        /// <summary>
        /// Port 0 lets the system pick a free port, which the URL then reads back.
        /// </summary>
        readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        readonly SemaphoreSlim gate = new SemaphoreSlim(0);
        public readonly string url;

        public HalfServer(string dir)
        {
            listener.Start();
            url = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/";
            // The background loop serves one request per connection, with Connection: close.
            Task.Run(async () =>
            {
                while (true)
                {
                    using (TcpClient client = await listener.AcceptTcpClientAsync())
                    using (NetworkStream s = client.GetStream())
                    {
                        StreamReader reader = new StreamReader(s);
                        // The request line is method, path and version; the second token is the
                        // path.
                        string path = reader.ReadLine().Split(' ')[1];
                        // The header lines are read up to the blank line that ends them.
                        while (reader.ReadLine().Length > 0) { }
                        byte[] body = File.ReadAllBytes(dir + path.TrimStart('/'));
                        // Content-Length gives the full size, so the client keeps waiting after
                        // the first half.
                        byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
                        s.Write(head, 0, head.Length);
                        // The integer division splits a 100-byte body into 50 and 50.
                        s.Write(body, 0, body.Length / 2);
                        // Each answer waits for its own Release, one per paused download.
                        await gate.WaitAsync();
                        s.Write(body, body.Length / 2, body.Length - body.Length / 2);
                    }
                }
            });
        }

        public void Release()
        {
            gate.Release();
        }

        public void Dispose()
        {
            // Stopping the listener ends new connections for the rest of the test.
            listener.Stop();
        }
    }
}
