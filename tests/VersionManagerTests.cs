/*
 * Runs the older version flow on the engine's frames. VersionManager fetches version and config
 * text from the platform's versionUrl, SplashPanel turns the outcome into alerts and progress, and
 * BundleManager loads the listed bundles. Each test starts the game with that URL and adds a
 * disabled SplashPanel, whose private methods are then invoked by reflection. Local files and TCP
 * listeners answer the requests, so the test decides when a download finishes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using AlvaNia.Json;
using GameLogic;
using UnityEngine;
using Xunit;

// The older version flow: VersionManager, the SplashPanel handlers and BundleManager, on Engine's coroutines.
public class VersionManagerTests : LuaGameFixture
{
    readonly SplashPanel splash;

    public VersionManagerTests()
    {
        StartGame("", c => c.platformData = new PlatformData { versionUrl = "http://127.0.0.1/" });
        splash = engine.gameObject.AddComponent<SplashPanel>();
        // Its Start would boot the newer update flow.
        splash.enabled = false;
    }

    // The server's version, as a successful LoadVersion sets it.
    static void ServerVersion(string version)
    {
        // Sets the private _version field directly, so LoadConfig can compare against a server
        // version without a download.
        typeof(VersionManager).GetField("_version", BindingFlags.NonPublic | BindingFlags.Instance)
            .SetValue(VersionManager.instance, JsonMapper.ToObject<VersionConfig>("{\"version\":\"" + version + "\"}"));
    }

    static string Config(string version, params (string id, string url, int level, int size)[] bundles)
    {
        // One bundle object per tuple; crc is 0 and isEncrypted is false for every entry.
        return "{\"version\":\"" + version + "\",\"bundles\":[" + string.Join(",", bundles.Select(b => "{\"id\":\"" + b.id + "\",\"url\":\""
            + b.url + "\",\"level\":" + b.level + ",\"crc\":0,\"size\":" + b.size + ",\"isEncrypted\":false}")) + "]}";
    }

    object Splash(string method)
    {
        // Invokes a private, parameterless instance method of the splash and gives its return
        // value, which is null for void methods.
        return typeof(SplashPanel).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(splash, null);
    }

    [Fact]
    public void LoadConfigTakesTheCacheElseTheConfigAssetElseTheDownload()
    {
        // The platform's version server: version.txt and config.txt.
        string www = Directory.CreateDirectory(Path.Combine(root, "www")).FullName;
        File.WriteAllText(Path.Combine(www, "version.txt"), "{\"version\":\"1.2.0\"}");
        File.WriteAllText(Path.Combine(www, "config.txt"), Config("1.4.0", ("served", "s.unity3d", 0, 10)));
        StartServer(www);
        VersionManager vm = VersionManager.instance;
        int ok = 0, err = 0;
        vm.LoadVersion(() => ok++, () => err++);
        Assert.True(FrameLoop.RunUntil(() => ok + err > 0, 10));
        // The served 1.2.0 is read as versionValue 120.
        Assert.Equal(120, vm.version.versionValue);

        vm.LoadConfig(() => ok++, () => err++);
        // With no cache file and no MAIN/config.txt resource, LoadConfig reports the error before
        // any frame runs.
        Assert.Equal(1, err);

        WriteResource("MAIN/config.txt", Config("1.2.0", ("ui", "ui.unity3d", 0, 10)));
        vm.LoadConfig(() => ok++, () => err++);
        // The resource is read at once: ok reaches 2 without frames running.
        Assert.Equal(2, ok);
        Assert.Equal("ui.unity3d", vm.GetVersionBundle("ui").url);
        Assert.Null(vm.GetVersionBundle("none"));

        File.WriteAllText(GameConfig.instance.cachePath + "version_config.dat", Config("1.3.0", ("cached", "c.unity3d", 0, 10)));
        vm.LoadConfig(() => ok++, () => err++);
        Assert.Equal(3, ok);
        Assert.NotNull(vm.GetVersionBundle("cached"));
        // The cache file takes precedence over the resource, so its list replaces the one loaded
        // before.
        Assert.Null(vm.GetVersionBundle("ui"));

        // Both older than the server, the cache's 1.3.10 too: the list is downloaded, and cached.
        File.WriteAllText(GameConfig.instance.cachePath + "version_config.dat", Config("1.3.10", ("cached", "c.unity3d", 0, 10)));
        ServerVersion("1.4.0");
        vm.LoadConfig(() => ok++, () => err++);
        // The download completes over frames, and its text is then written back into
        // version_config.dat.
        Assert.True(FrameLoop.RunUntil(() => ok == 4, 10));
        Assert.NotNull(vm.GetVersionBundle("served"));
        Assert.Contains("s.unity3d", File.ReadAllText(GameConfig.instance.cachePath + "version_config.dat"));
    }

    [Fact]
    public void SplashPanelErrorAlertsShowItsTextsAndOkRetries()
    {
        WriteResource("MAIN/splash_localize.txt", "{\"language\":\"ZH_CN\",\"loadingConfigError\":\"配置加载失败\",\"loadingBundleError\":\"资源加载失败\",\"tips\":[]}");
        WriteResource("GUI_ALERT_OK.prefab", "{\"name\": \"GUI_ALERT_OK\", \"components\": [{\"type\": \"UIPanel\"}], \"children\": [" +
            "{\"name\": \"txtContent\", \"components\": [{\"type\": \"UILabel\"}]}, {\"name\": \"btnOK\", \"components\": [{\"type\": \"UIButton\"}]}]}");
        FieldInfo alert = typeof(SplashPanel).GetField("_alertPanel", BindingFlags.NonPublic | BindingFlags.Instance);
        // Reads the text of a UILabel child of whichever alert is current; the alert object
        // changes each time an alert is reopened.
        Func<string, string> text = child => SplashPanelHelper.GetChildByName<UILabel>((GameObject)alert.GetValue(splash), child).text;
        Splash("Awake");
        Splash("_OnBundleError");
        // Each error opens the GUI_ALERT_OK prefab with the matching localized text in txtContent,
        // and a second error shows its own message.
        Assert.Equal("资源加载失败", text("txtContent"));
        Splash("_OnConfigError");
        Assert.Equal("配置加载失败", text("txtContent"));

        // No version server: the retry fails and opens the alert again.
        GameObject first = (GameObject)alert.GetValue(splash);
        SplashPanelHelper.GetChildByName<UIButton>(first, "btnOK").gameObject.SendMessage("OnClick");
        // Unity's overloaded == makes first equal null once the old alert is destroyed, so this
        // waits until a new alert has replaced it.
        Assert.True(FrameLoop.RunUntil(() => alert.GetValue(splash) != null && first == null, 10));
        Assert.Equal("配置加载失败", text("txtContent"));
    }

    [Fact]
    public void SplashPanelFadeOutOfTwoSecondsEnds()
    {
        splash.fadeInOutTime = 2;
        var fade = (System.Collections.IEnumerator)Splash("_FadeOut");
        int frames = 0;
        // The cap of 1000 keeps a coroutine that never ends from looping forever.
        for (; fade.MoveNext() && frames < 1000; frames++)
            FrameLoop.Step();
        // A fade of 2 seconds should take about 2 / deltaTime frames, with two frames of slack.
        Assert.InRange(frames, 2 / FrameLoop.deltaTime, 2 / FrameLoop.deltaTime + 2);
    }

    [Fact]
    public void SplashPanelLoadsTheFirstLevelBundlesAndWeighsTheirProgress()
    {
        string file = Path.Combine(root, "a.unity3d");
        File.WriteAllText(file, "bundle a");
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        // The listener accepts b's connection but replies only when the test sends, so b stays
        // loading while a finishes.
        string slow = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/b.unity3d";
        ServerVersion("1.0.0");
        WriteResource("MAIN/config.txt", Config("1.0.0", ("a", "file://" + file, 0, 300), ("b", slow, -1, 100), ("later", "file://" + file, 1, 50)));
        var logs = new List<string>();
        Application.logMessageReceived += (text, stack, type) => logs.Add(text);
        // _OnConfigComplete runs as the success callback, which starts the first-level bundle
        // loads.
        VersionManager.instance.LoadConfig(() => Splash("_OnConfigComplete"), null);

        using (Socket client = listener.AcceptSocketAsync().Result)
        {
            Dictionary<string, BundleLoader> loaders = BundleManager.instance.GetAllBundleLoader();
            Assert.True(FrameLoop.RunUntil(() => loaders["a"].isLoadComplete, 10));
            Assert.False(loaders.ContainsKey("later"));
            // Progress is weighted by size. a's 300 out of the 400 loading (a 300 + b 100) gives
            // 0.75, and the level-1 bundle is neither loaded nor counted.
            Assert.Equal(0.75f, (float)Splash("_GetProcess"));
            Assert.False((bool)Splash("_IsAllLoaded"));
            client.Send(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 8\r\nConnection: close\r\n\r\nbundle b"));
            // Once b's reply arrives, the manager logs the completion message and progress reaches
            // 1.
            Assert.True(FrameLoop.RunUntil(() => logs.Contains("Bundle Load Complete!"), 10));
        }
        listener.Stop();
        Assert.Equal(1f, (float)Splash("_GetProcess"));
        Assert.True((bool)Splash("_IsAllLoaded"));

        // A bundle that can't be had: the error is reported once.
        int err = 0;
        // A file URL to a missing file fails; no success callback is passed.
        BundleManager.instance.Loads(new List<VersionBundle> { new VersionBundle { id = "gone", url = "file://" + file + ".none" } }, null, () => err++);
        Assert.True(FrameLoop.RunUntil(() => err > 0, 10));
        FrameLoop.Run(3);
        // Three further frames show that the error callback does not fire again.
        Assert.Equal(1, err);
        Assert.False((bool)Splash("_IsAllLoaded"));
    }
}
