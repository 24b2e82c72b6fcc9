/*
 * Checks Logger's level gate on the Unity console, its per-type log files under the private
 * _logPath, and time checkpoints measured in FrameLoop's fixed frames. The file test clears the
 * private _initLoged flag through reflection so the Logger component made there starts its file
 * log again and deletes files over 500 KB. Logger.level is static, so the first test restores it
 * in finally.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

public class LoggerTests : EngineFixture
{
    const BindingFlags Static = BindingFlags.Static | BindingFlags.NonPublic;

    [Fact]
    public void LevelsGateWhatReachesTheConsole()
    {
        List<string> seen = new List<string>();
        Application.logMessageReceived += (msg, stack, type) => seen.Add(type + ":" + msg);
        Logger.LogLevel saved = Logger.level;
        try
        {
            // At ERROR, Log and LogWarning are dropped; LogError and LogFatal both reach the
            // console as Error, with their format arguments filled in.
            Logger.level = Logger.LogLevel.ERROR;
            Logger.Log("debug");
            Logger.LogWarning("warn {0}", 1);
            Logger.LogError("error {0}", 2);
            Logger.LogFatal("fatal");
            // OFF drops even a fatal message; at DEBUG plain logs and warnings pass again.
            Logger.level = Logger.LogLevel.OFF;
            Logger.LogFatal("off");
            Logger.level = Logger.LogLevel.DEBUG;
            Logger.Log("x={0}", 3);
            Logger.LogWarning("warn");
        }
        finally
        {
            Logger.level = saved;
        }
        Assert.Equal(new[] { "Error:error 2", "Error:fatal", "Log:x=3", "Warning:warn" }, seen);
    }

    [Fact]
    public void FileLogKeepsWarningsAndErrorsAndDropsFilesOver500KB()
    {
        string logPath = (string)typeof(Logger).GetField("_logPath", Static).GetValue(null);
        typeof(Logger).GetField("_initLoged", Static).SetValue(null, false);
        Directory.CreateDirectory(logPath);
        // A file one byte over 500 KB is deleted at start-up, while one of exactly 500 KB stays.
        File.WriteAllBytes(Path.Combine(logPath, "Error"), new byte[500 * 1024 + 1]);
        File.WriteAllBytes(Path.Combine(logPath, "Warning"), new byte[500 * 1024]);
        try
        {
            // The engine's error buffer and the file log both receive the messages.
            Engine engine = new GameObject("Engine").AddComponent<Engine>();
            new GameObject("logger").AddComponent<Logger>();
            Assert.False(File.Exists(Path.Combine(logPath, "Error")));
            Assert.Equal(500 * 1024, new FileInfo(Path.Combine(logPath, "Warning")).Length);

            Debug.Log("plain");
            Debug.LogError("boom");
            FrameLoop.Step();
            string text = File.ReadAllText(Path.Combine(logPath, "Error"));
            // The Error file starts with a timestamp line, then the message and its stack trace,
            // which names this test class; a plain Debug.Log creates no Log file.
            Assert.Matches(@"^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d\nboom\n", text);
            Assert.Contains("LoggerTests", text);
            Assert.False(File.Exists(Path.Combine(logPath, "Log")));
            Assert.StartsWith("Error:boom\n", engine.GetLogError());
        }
        finally
        {
            Directory.Delete(logPath, true);
        }
    }

    [Fact]
    public void TimeGapsMeasureFramesBetweenCheckpoints()
    {
        // Each frame lasts 0.125 s, so one frame gives 125 ms and three give 375 ms.
        FrameLoop.deltaTime = 0.125f;
        Logger.GetTimes();
        FrameLoop.Run(1);
        Assert.Equal(125, Logger.SetTimeGap());
        FrameLoop.Run(3);
        Assert.Equal(375, Logger.SetTimeGap("load"));
        FrameLoop.Run(2);
        // Only the labelled gap is listed; useSumTime is endTime 750 minus startTime 125, that is
        // 625.
        Assert.Equal("load:375,,startTime=125,endTime=750,useSumTime:625", Logger.GetTimes());
    }
}
