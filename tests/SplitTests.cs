/*
 * Checks the app-split download and the update re-check in a booted game whose files are served
 * from serverRoot. Pack writes files into a folder under root and packs them with LZ4 into the
 * served And folder, and StartGame serves that folder and waits for the game's main to run. The
 * split test drives AssetsBehaviour through a failed start, a paused and resumed download, and a
 * restart with nothing left to fetch. The re-check test covers an unchanged version, a new patch
 * that restarts the update, and a retry after the server goes down.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Core;
using UnityEngine;
using Xunit;

// App-split packs and the update re-check in the started game (job 21), with the server stand-in.
public class SplitTests : BootFixture
{
    // Packs files (path, bytes) with LZ4 as the server's And/<name>.
    void Pack(string name, params (string path, byte[] bytes)[] files)
    {
        // The trailing slash lets each file path be appended directly, and CreateDirectory makes
        // nested folders such as Scenes/town.
        string dir = Path.Combine(root, "pack-" + name) + "/";
        foreach (var (path, bytes) in files)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(dir + path));
            File.WriteAllBytes(dir + path, bytes);
        }
        PackFolder.Pack(dir, Path.Combine(serverRoot, "And", name), null, LZ4Helper.Compress);
    }

    void StartGame()
    {
        StartServer(serverRoot);
        Assert.True(FrameLoop.RunUntil(MainRan, 20));
    }

    [Fact]
    public void AppSplitLoadFetchesUnpacksWithoutOverwriteAndRecordsScenes()
    {
        // 2 << 20 gives 2 MiB of random bytes from a fixed seed, compared byte for byte after
        // unpacking.
        byte[] town = new byte[2 << 20];
        new System.Random(1).NextBytes(town);
        // Pack 1 holds a scene, a file already present in the cache, and a file one folder below
        // Scenes.
        Pack("appsplit1_1", ("Scenes/town01.unity3d", town), ("Scenes/arena.unity3d", new byte[] { 1 }), ("Scenes/town/part.unity3d", new byte[] { 1 }));
        Pack("appsplit1_2", ("Scenes/dungeon02.unity3d", new byte[] { 2 }));
        StartGame();
        Directory.CreateDirectory(Cache("Scenes"));
        // A cached arena with different contents, which unpacking must leave untouched.
        File.WriteAllText(Cache("Scenes/arena.unity3d"), "old");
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
        // The split callback receives each finished pack's number, the state callback each
        // VersionMgr.UpdateState, and errors are kept as 'type:message'.
        Action start = () => ab.AppSplitLoadEx(() => done = true, splits.Add, (cur, total) => progress++, states.Add, (type, msg) => errors.Add(type + ":" + msg), 20);

        // No server: a net error is reported.
        server.Stop();
        start();
        Assert.True(FrameLoop.RunUntil(() => errors.Count > 0, 20));
        // With no server the load ends on a net-type error and the error state.
        Assert.StartsWith((int)VersionMgr.ErrorType.net + ":", errors[0]);
        Assert.Equal((int)VersionMgr.UpdateState.error, states.Last());

        // Paused, the download stands still; resumed, it goes on from where it stood.
        StartServer(serverRoot);
        start();
        // Paused right after the start, no pack finishes within half a second and the state stays
        // at loading.
        ab.AppSplitLoadPuase(true);
        Assert.False(FrameLoop.RunUntil(() => splits.Count > 0, 0.5f));
        Assert.Equal((int)VersionMgr.UpdateState.loadAppSplit, states.Last());
        ab.AppSplitLoadPuase(false);
        Assert.True(FrameLoop.RunUntil(() => done, 20));

        // The packs finish in order 1 then 2, and the failed first start remains the only error.
        Assert.Equal(new[] { 1, 2 }, splits);
        Assert.Single(errors);
        Assert.True(progress > 0);
        Assert.Contains((int)VersionMgr.UpdateState.deCodeAppSplit, states);
        Assert.Equal((int)VersionMgr.UpdateState.done, states.Last());
        Assert.Equal(town, File.ReadAllBytes(Cache("Scenes/town01.unity3d")));
        // The cached arena keeps its 'old' text, the downloaded pack is not left in the cache, and
        // only scenes directly in Scenes are recorded, not the one in Scenes/town.
        Assert.Equal("old", File.ReadAllText(Cache("Scenes/arena.unity3d")));
        Assert.False(File.Exists(Cache("appsplit1_1")));
        Assert.True(ab.AppSplitLoaded());
        Assert.Equal(2, ab.GetSplitCompleteNum());
        Assert.True(ab.IsSceneLoaded("town01"));
        Assert.True(ab.IsSceneLoaded("dungeon02"));
        Assert.False(ab.IsSceneLoaded("part"));
        Assert.True(ab.InAppSource("Scenes/town01"));

        // A second start fetches nothing: the packs are gone from the server.
        File.Delete(Path.Combine(serverRoot, "And", "appsplit1_1"));
        File.Delete(Path.Combine(serverRoot, "And", "appsplit1_2"));
        // With both packs deleted from the server, any attempt to fetch them would add an error;
        // the recorded scenes survive the restart.
        Restart();
        Assert.True(FrameLoop.RunUntil(MainRan, 20));
        states.Clear();
        done = false;
        Assert.True(ab.IsSceneLoaded("dungeon02"));
        ab.AppSplitLoad(() => done = true, (cur, total) => progress++, states.Add, (type, msg) => errors.Add(type + ":" + msg), 20);
        // Waits for completion or a second error; the single error and the absent loading state
        // show nothing was fetched.
        Assert.True(FrameLoop.RunUntil(() => done || errors.Count > 1, 20));
        Assert.Single(errors);
        Assert.DoesNotContain((int)VersionMgr.UpdateState.loadAppSplit, states);
    }

    [Fact]
    public void RecheckUpdateCallsBackWhenNothingIsNewAndRestartsTheUpdateForANewPatch()
    {
        StartGame();
        Func<bool> panelShown = () => UnityEngine.Object.FindObjectOfType<LoadingPanel>() != null;
        bool called = false;
        // The loading panel is up as soon as the re-check starts, and with no new version the
        // callback runs.
        AssetsBehaviour.instance.RecheckUpdate(() => called = true);
        Assert.True(panelShown());
        Assert.True(FrameLoop.RunUntil(() => called, 20));
        // The panel is checked gone only after one more frame.
        FrameLoop.Step();
        Assert.False(panelShown());

        // A new patch: the game is cleared, the Loading scene loaded and the update runs again; the patch comes from a
        // server address with a port.
        TcpListener free = new TcpListener(IPAddress.Loopback, 0);
        // Starting and stopping a listener on port 0 finds a free port for the update server.
        free.Start();
        int port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        UpdateServer sources = new UpdateServer(serverRoot, port, 0, null);
        sources.Start();
        VersionMgr.sourcesUpdateURL = "http://127.0.0.1:" + port + "/";
        Pack("update.upk1", ("UI/new.unity3d", new byte[] { 7 }));
        // The version file raises updateVersion to 2 with one update entry, so the re-check finds
        // a new patch.
        ServerFile("And/versionData.txt", "{\"appVersion\": 1, \"appShowVersion\": \"1.0.0\", \"updateVersion\": 2, \"updateShowVersion\": \"1.0.2\", "
            + "\"updates\": [{\"version\": 2, \"size\": 100}]}");
        LuaClientMTJ lua = Engine.instance.GetComponent<LuaClientMTJ>();
        bool calledAgain = false;
        AssetsBehaviour.instance.RecheckUpdate(() => calledAgain = true);
        // The UI camera's mask dropping to 0 and the Loading scene show the game being cleared and
        // the update started again.
        Assert.True(FrameLoop.RunUntil(() => Scene.instance.uiCamera2D.cullingMask == 0, 20));
        Assert.True(FrameLoop.RunUntil(() => Application.loadedLevelName == "Loading", 20));
        // == null uses Unity's overload, true once the old LuaClientMTJ is destroyed even though
        // the C# reference is not null.
        Assert.True(lua == null);
        Assert.True(FrameLoop.RunUntil(() => Engine.instance.GetComponent<LuaClientMTJ>() != null, 20));
        Assert.NotEqual(0, Scene.instance.uiCamera2D.cullingMask);
        // A restarted update does not call the callback; the patch's file is cached, and the local
        // and shown versions come from the version file.
        Assert.False(calledAgain);
        Assert.Equal(new byte[] { 7 }, File.ReadAllBytes(Cache("UI/new.unity3d")));
        Assert.True(VersionMgr.instance.HasUpdate("UI/new"));
        Assert.Equal(2, VersionMgr.instance.localUpdateVer);
        Assert.Equal("1.0.2", VersionMgr.instance.GetShowVersion());
        sources.Stop();

        // A re-check that meets the server down and is retried keeps the patched files.
        server.Stop();
        bool retried = false;
        AssetsBehaviour.instance.RecheckUpdate(() => retried = true);
        // With the server down the re-check shows a confirm panel; the server is back before its
        // OK button gets OnClick through SendMessage.
        Assert.True(FrameLoop.RunUntil(() => GameObject.Find("UI_LoadConfirmPanel2") != null, 20));
        StartServer(serverRoot);
        GameObject.Find("UI_LoadConfirmPanel2").transform.Find("trsContent/btn_ok").gameObject.SendMessage("OnClick");
        Assert.True(FrameLoop.RunUntil(() => retried, 20));
        // The retry completes and the patched file is still recorded.
        Assert.True(VersionMgr.instance.HasUpdate("UI/new"));
    }
}
