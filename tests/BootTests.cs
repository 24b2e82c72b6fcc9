/*
 * Drives the game's start-up end to end on the fixture. Each test writes server files, then starts
 * the server or leaves it down. It steps frames with FrameLoop.RunUntil until Lua's Main has run
 * or a dialog appears. Then it checks the cache folder, Lua globals and dialog texts. The helpers
 * find dialogs by object name and reach their children by transform path, so renaming a prefab
 * child breaks these tests. Patch builds one LZ4 pack per update step in the server's And folder
 * and returns the size that the version list must carry for it.
 */
using System;
using System.IO;
using Core;
using LuaInterface;
using UnityEngine;
using Xunit;

// The start as the player runs it: the boot scene on a copy of the game's Assets, the server stand-in on a temp folder.
public class BootTests : BootFixture
{
    /// <summary>
    /// Fails the test unless an object of that name appears before RunUntil reaches its limit of
    /// 20; Find runs again because the predicate's result is not kept.
    /// </summary>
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
        // SendMessage calls OnClick on every component of that child, as a press on the button
        // would.
        go.transform.Find(path).gameObject.SendMessage("OnClick");
    }

    // A patch folder packed as the update tools do: LZ4, paths relative to the folder.
    long Patch(int from, string file, string lua)
    {
        // The trailing slash makes folder + file a path inside the folder, and each from value
        // gets its own folder, so the steps' packs never share files.
        string folder = Path.Combine(root, "patch" + from) + "/";
        Directory.CreateDirectory(Path.GetDirectoryName(folder + file));
        File.WriteAllText(folder + file, lua);
        // Nothing is excluded; the pack is served as And/update.upk1, update.upk2 and so on.
        return PackFolder.Pack(folder, Path.Combine(serverRoot, "And", "update.upk" + from), null, LZ4Helper.Compress);
    }

    [Fact]
    public void FirstStartDownloadsAndUnpacksTwoPatchStepsThenRunsTheirLua()
    {
        // update.upk1 leads to version 2 and update.upk2 to version 3, so the list's entries for
        // versions 2 and 3 take size1 and size2; Global sets step2, Main sets step3.
        long size1 = Patch(1, "Lua/Common/Global.unity3d", "function Log(...) end step2 = true");
        long size2 = Patch(2, "Lua/Main.unity3d", "function Main(debug) isDebug = debug step3 = true end");
        ServerFile("And/versionData.txt", "{\"appVersion\": 1, \"appShowVersion\": \"1.0.0\", \"updateVersion\": 3, \"updateShowVersion\": \"1.0.3\", " +
            "\"updates\": [{\"version\": 2, \"size\": " + size1 + "}, {\"version\": 3, \"size\": " + size2 + "}]}");
        StartServer(serverRoot);

        Assert.True(FrameLoop.RunUntil(MainRan, 20));
        // Both globals being true shows that both packs were unpacked in order and their Lua ran.
        Assert.Equal(new object[] { true, true }, new[] { Lua("step2"), Lua("step3") });
        Assert.True(File.Exists(Cache("MAIN/UI_LoadPanel.unity3d")));
        Assert.Contains("step2 = true", File.ReadAllText(Cache("Lua/Common/Global.unity3d")));
        // The cache's versionData holds the reached update version first, then each patched file
        // without its extension, one per line.
        Assert.Equal(new[] { "3", "Lua/Common/Global", "Lua/Main" }, File.ReadAllLines(Cache("versionData")));
        // The downloaded packs are removed once unpacked.
        Assert.False(File.Exists(Cache("update.upk1")) || File.Exists(Cache("update.upk2")));
        Assert.Equal("1.0.3", VersionMgr.instance.GetShowVersion());
    }

    [Fact]
    public void StartWithNothingToUpdateCopiesThePackageOnceOnly()
    {
        // With nothing to update, the package files are still copied into the cache, but no
        // versionData is written there.
        StartServer(serverRoot);
        Assert.True(FrameLoop.RunUntil(MainRan, 20));
        Assert.True(File.Exists(Cache("MAIN/UI_LoadConfirmPanel2.unity3d")));
        Assert.False(File.Exists(Cache("versionData")));

        // The copied file is deleted before the restart; it is still missing afterwards, so the
        // copy runs only on the first start.
        File.Delete(Cache("MAIN/UI_LoadConfirmPanel2.unity3d"));
        Restart();
        Assert.True(FrameLoop.RunUntil(MainRan, 20));
        Assert.False(File.Exists(Cache("MAIN/UI_LoadConfirmPanel2.unity3d")));
        Assert.True(File.Exists(Cache("MAIN/UI_LoadPanel.unity3d")));
    }

    [Fact]
    public void ServerDownShowsTheErrorAndOkRetries()
    {
        // No server is started, so the first request fails and the reconnect dialog comes up
        // before Lua starts.
        GameObject confirm = WaitDialog("UI_LoadConfirmPanel2");
        Assert.Equal(GameConfig.instance.GetLanguageById(LanguageId.Reconnet), Text(confirm, "trsContent/txt_label"));
        Assert.Equal(GameConfig.instance.GetLanguageById(LanguageId.ExitGame), Text(confirm, "trsContent/btn_cancel/Label"));
        LoadingPanel panel = UnityEngine.Object.FindObjectOfType<LoadingPanel>();
        Assert.Equal(GameConfig.instance.GetLanguageById(LanguageId.Error), panel.stateDes.text);
        Assert.Equal("1.0.1", panel.version.text);
        Assert.Null(LuaClient.Instance);

        // The server starts before OK is clicked, so the retry succeeds and the start reaches
        // Main.
        StartServer(serverRoot);
        Click(confirm, "trsContent/btn_ok");
        Assert.True(FrameLoop.RunUntil(MainRan, 20));
    }

    [Fact]
    public void AVersionListThatDoesNotParseIsShownInTheErrorDialog()
    {
        ServerFile("And/versionData.txt", "{\"appVersion\": ");
        StartServer(serverRoot);
        // The raw body follows ",res=" in the error text, so an unparsed response is shown to the
        // player as received.
        Assert.EndsWith(",res={\"appVersion\": ", Text(WaitDialog("UI_LoadConfirmPanel2"), "trsContent/txt_label"));
    }

    [Fact]
    public void NewerAppVersionAsksAndHandsTheSubChannelsUrlToUpdateApp()
    {
        ServerFile("And/versionData.txt", "{\"appVersion\": 2, \"appShowVersion\": \"2.0.0\", \"updateVersion\": 1, \"updateShowVersion\": \"2.0.0\", \"updates\": []}");
        StartServer(serverRoot);

        GameObject confirm = WaitDialog("UI_LoadConfirmPanel2");
        Assert.Equal(GameConfig.instance.GetLanguageById(LanguageId.NeedUpdate), Text(confirm, "trsContent/txt_label"));
        Click(confirm, "trsContent/btn_ok");
        // No URL list yet: the alert's OK asks again.
        GameObject alert = WaitDialog("UI_LoadConfirmPanel");
        Assert.Equal(GameConfig.instance.GetLanguageById(LanguageId.Reconnet), Text(alert, "trsContent/txt_label"));
        // Only the URL on the 0 line is opened: the line keyed 05 shares the prefix 0 but must not
        // match.
        ServerFile("And/appUrlConfig.txt", "05=http://127.0.0.1/other.apk\n0=http://127.0.0.1/game.apk\n");
        Click(alert, "trsContent/btn_ok");
        // Opening the app URL ends in a quit, and Lua is never started.
        Assert.True(FrameLoop.RunUntilQuit(20));
        Assert.Equal(new[] { "http://127.0.0.1/game.apk" }, Application.openedUrls);
        Assert.Null(LuaClient.Instance);
    }
}
