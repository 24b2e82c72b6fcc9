// The start: loads the boot scene and runs the engine's frame loop in real time until Application.Quit (or for --seconds).
using System;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using UnityEngine;

public static class Program
{
    private const string Usage = "usage: Player [--server " + Boot.defaultServer + "] [--seconds N]";

    // Application.Quit sends OnApplicationQuit to every behaviour; this one ends the run.
    private class QuitListener : MonoBehaviour
    {
        public static bool quit;

        void OnApplicationQuit()
        {
            quit = true;
        }
    }

    public static int Main(string[] args)
    {
        string server = Boot.defaultServer;
        float seconds = float.MaxValue;
        for (int i = 0; i < args.Length; i += 2)
        {
            string v = i + 1 < args.Length ? args[i + 1] : null;
            if (v != null && args[i] == "--server")
                server = v;
            else if (v == null || args[i] != "--seconds" || !float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
            {
                Console.Error.WriteLine(Usage);
                return 1;
            }
        }
        GameObject listener = new GameObject("Player");
        listener.AddComponent<QuitListener>();
        UnityEngine.Object.DontDestroyOnLoad(listener);
        Boot.LoadScene(server);
        Stopwatch clock = Stopwatch.StartNew();
        long frames = 0;
        FrameLoop.RunUntil(() =>
        {
            // One frame each FrameLoop.deltaTime of real time, so the game's timers run in real time.
            int wait = (int)(frames++ * FrameLoop.deltaTime * 1000 - clock.ElapsedMilliseconds);
            if (wait > 0)
                Thread.Sleep(wait);
            return QuitListener.quit;
        }, seconds);
        Application.Quit();
        return 0;
    }
}
