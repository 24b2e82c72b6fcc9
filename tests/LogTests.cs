/*
 * The first test runs the fixture's UpdateServer, points PlatformData's host at it, and steps
 * frames until its log holds LogHelp's five reports. The second writes two JSON prefabs as
 * Resources, starts an Engine over a scene and taps a confirm dialog's title. The log panel shows
 * errors only, and the first error is read back from log.txt.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using Core;
using UnityEngine;
using Xunit;

// Reports to the game web server, and the error log that the dialogs' titles open.
public class LogTests : EngineFixture
{
    /// <summary>
    /// The confirm dialog: under trsContent a title with a UILabel and a UIButton so it takes
    /// OnClick, a message label and an OK button.
    /// </summary>
    const string ConfirmPanelPrefab = @"{""name"": ""UI_LoadConfirmPanel"", ""components"": [{""type"": ""UIPanel""}],
        ""children"": [{""name"": ""trsContent"", ""children"": [
            {""name"": ""txt_title"", ""components"": [{""type"": ""UILabel""}, {""type"": ""UIButton""}]},
            {""name"": ""txt_label"", ""components"": [{""type"": ""UILabel""}]},
            {""name"": ""btn_ok"", ""components"": [{""type"": ""UIButton""}]}]}]}";

    /// <summary>
    /// The empty path binds LogPanel's textList to the UITextList on the panel's own object.
    /// </summary>
    const string LogPanelPrefab = @"{""name"": ""UI_LogPanel"", ""components"": [{""type"": ""UITextList""},
        {""type"": ""LogPanel"", ""fields"": {""textList"": {""path"": """"}}}]}";

    [Fact]
    public void LogHelpReportsEachStepToTheServerSignedForTheDevice()
    {
        string log = Path.Combine(root, "server-log.txt");
        StartServer(Directory.CreateDirectory(Path.Combine(root, "www")).FullName);
        StartConfig(PlatformDataEnum.ixdevikTest, c => c.platformData = new PlatformData { host = "http://127.0.0.1/", channelId = 1234 });
        LogHelp help = new GameObject("LogHelp").AddComponent<LogHelp>();
        help.SetAppVer("1.0.2");
        help.ActiveGameHttpRequest();
        help.UpdateVersionHttpRequest(1000, 1, 5);
        help.DecodeGameStartHttp();
        help.DecodeGameFinishHttp(2);
        help.DecodeGameFinishHttpRequest();
        // The server writes one line per request; five lines, each ending in a newline, split into
        // six parts.
        Assert.True(FrameLoop.RunUntil(() => File.Exists(log) && File.ReadAllText(log).Split('\n').Length == 6, 10));
        string[] lines = File.ReadAllLines(log);
        // Requests may arrive in any order, so the lines are sorted ordinally; lines[4] is then
        // /log/update.
        Array.Sort(lines, StringComparer.Ordinal);
        Assert.Equal(new[] { "/log/activation", "/log/decode2", "/log/decodeFinish", "/log/decodeStart", "/log/update" },
            Array.ConvertAll(lines, l => l.Split(' ')[0]));
        // BaseLog's device info on the desktop player; the sign is the MD5 of its udid and the client secret.
        string sign = Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes("000000000000001" + GameConfig.clientSecret))).ToLowerInvariant();
        foreach (string line in lines)
            Assert.Contains("sign=" + sign + "&device_model=samsung%23GT-I9308%23ARMv7%20Processor%20rev%200%20%28v7l%29%234%23200000%23&os_name=android&os_ver=4.3"
                + "&mac_addr=00%3A00%3A5e%3A00%3A53%3A01&udid=000000000000001&app_ver=1.0.2&network=wifi&platform_tag=def&group_id=2&channel_id=1234", line);
        // UpdateVersionHttpRequest(1000, 1, 5) gives reach_update_time=1000, update_status=1 and
        // use_time=5 at the end.
        Assert.Contains("&reach_update_time=1000&update_status=1&update_time=", lines[4]);
        Assert.EndsWith("&use_time=5", lines[4]);
    }

    [Fact]
    public void FiveTapsOnADialogTitleOpenTheErrorLogWhichIsSavedToLogTxt()
    {
        WriteResource("MAIN/UI_LoadConfirmPanel.prefab", ConfirmPanelPrefab);
        WriteResource("MAIN/UI_LogPanel.prefab", LogPanelPrefab);
        StartScene();
        Engine engine = new GameObject("Engine").AddComponent<Engine>();
        FrameLoop.Step();
        Debug.LogWarning("not an error");
        Debug.LogError("first");
        AssetsBehaviour.Alert("Notice", "no network", null, true);
        Transform title = Scene.instance.uiLayer2D.Find("UI_LoadConfirmPanel/trsContent/txt_title");
        // Four taps leave no panel open; the fifth opens it.
        for (int i = 0; i < 4; i++)
            title.SendMessage("OnClick");
        Assert.Null(engine._logPanel);
        title.SendMessage("OnClick");

        LogPanel panel = engine._logPanel.GetComponent<LogPanel>();
        Debug.LogError("second");
        List<string> shown = (List<string>)typeof(UITextList).GetField("paragraphs", BindingFlags.Instance | BindingFlags.NonPublic)
            .GetValue(panel.GetComponent<UITextList>());
        // The warning is not kept; only the two errors, one logged before the panel opened and one
        // after, become paragraphs.
        Assert.Equal(2, shown.Count);
        Assert.StartsWith("Error:first\n", shown[0]);
        Assert.DoesNotContain("not an error", shown[0]);
        Assert.StartsWith("Error:second\n", shown[1]);
        // The error logged before the panel opened is the one found in log.txt.
        IOStream saved = IOStream.OpenStream("/log.txt", FileMode.Open);
        Assert.Equal(shown[0], saved.ReadString());
        saved.Close();
    }
}
