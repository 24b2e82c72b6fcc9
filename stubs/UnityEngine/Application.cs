// Engine stand-in: Application paths and platform (settable, from environment variables by default), quit, log callbacks and level loads.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13
    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaCarrierDataNetwork = 1,
        ReachableViaLocalAreaNetwork = 2
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        static string _dataPath, _persistentDataPath, _temporaryCachePath;
        static RuntimePlatform? _platform;
        static LogCallback _registered;
        static readonly List<string> _openedUrls = new List<string>();

        public static event LogCallback logMessageReceived;

        static string Folder(ref string field, string env, string fallback)
        {
            if (field == null)
                field = Environment.GetEnvironmentVariable(env) is string v && v.Length > 0 ? v : Path.Combine(Directory.GetCurrentDirectory(), fallback);
            Directory.CreateDirectory(field);
            return field;
        }

        // The Assets folder; default $GAME_DATA_PATH, else ./Assets.
        public static string dataPath
        {
            get { return Folder(ref _dataPath, "GAME_DATA_PATH", "Assets"); }
            set { _dataPath = value; }
        }

        // Default $GAME_PERSISTENT_DATA_PATH, else ./persistent.
        public static string persistentDataPath
        {
            get { return Folder(ref _persistentDataPath, "GAME_PERSISTENT_DATA_PATH", "persistent"); }
            set { _persistentDataPath = value; }
        }

        // Default $GAME_TEMPORARY_CACHE_PATH, else ./temp.
        public static string temporaryCachePath
        {
            get { return Folder(ref _temporaryCachePath, "GAME_TEMPORARY_CACHE_PATH", "temp"); }
            set { _temporaryCachePath = value; }
        }

        /// <summary>
        /// This is always dataPath plus /StreamingAssets, even when platform is Android, where
        /// Unity gives a path inside the APK instead.
        /// </summary>
        public static string streamingAssetsPath { get { return dataPath + "/StreamingAssets"; } }

        // Default $GAME_PLATFORM (a RuntimePlatform name, e.g. Android), else the desktop player.
        public static RuntimePlatform platform
        {
            get { return _platform ?? (Enum.TryParse(Environment.GetEnvironmentVariable("GAME_PLATFORM"), out RuntimePlatform p) ? p : RuntimePlatform.LinuxPlayer); }
            set { _platform = value; }
        }

        public static bool isEditor { get { return platform == RuntimePlatform.OSXEditor || platform == RuntimePlatform.WindowsEditor; } }

        /// <summary>
        /// Fixed true here, while Unity gives false in the Editor outside Play mode.
        /// </summary>
        public static bool isPlaying { get { return true; } }

        /// <summary>
        /// Fixed false here, even when platform is Android or IPhonePlayer, for which Unity returns
        /// true.
        /// </summary>
        public static bool isMobilePlatform { get { return false; } }

        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        // The URLs given to OpenURL, in order (nothing is opened).
        public static List<string> openedUrls { get { return _openedUrls; } }

        public static void OpenURL(string url)
        {
            _openedUrls.Add(url);
        }

        // Sends OnApplicationQuit and ends FrameLoop.RunUntilQuit.
        public static void Quit()
        {
            // Unity ignores Quit in the Editor, but here it runs whatever platform says, editor
            // values included; only the first call sends OnApplicationQuit.
            if (FrameLoop.quitRequested)
                return;
            FrameLoop.quitRequested = true;
            FrameLoop.SendToAll("OnApplicationQuit", null);
        }

        public static void RegisterLogCallback(LogCallback handler)
        {
            _registered = handler;
        }

        internal static void Dispatch(string condition, string stackTrace, LogType type)
        {
            LogCallback a = _registered, b = logMessageReceived;
            if (a == null && b == null)
                return;
            stackTrace = stackTrace ?? new StackTrace(2, false).ToString();
            a?.Invoke(condition, stackTrace, type);
            b?.Invoke(condition, stackTrace, type);
        }

        // Scenes are not written: a load destroys the objects not marked DontDestroyOnLoad (unless additive)
        // at the end of the frame, and completes there. A load held by allowSceneActivation = false climbs
        // to progress 0.9 over three frames and waits.
        public static string loadedLevelName { get; private set; } = "";

        public static bool isLoadingLevel { get; private set; }

        public static void LoadLevel(string name)
        {
            Load(name, false);
        }

        public static AsyncOperation LoadLevelAdditiveAsync(string name)
        {
            return Load(name, true);
        }

        static AsyncOperation Load(string name, bool additive)
        {
            AsyncOperation op = new AsyncOperation();
            isLoadingLevel = true;
            Action finish = null;
            finish = () =>
            {
                if (!op.allowSceneActivation)
                {
                    op.progressValue = Math.Min(0.9f, op.progressValue + 0.3f);
                    FrameLoop.endOfFrame.Add(finish);
                    return;
                }
                if (!additive)
                {
                    foreach (GameObject go in FrameLoop.gameObjects.ToArray())
                        if (go.transform.parent == null && !go.dontDestroyOnLoad && !go.isAsset)
                            FrameLoop.DestroyNow(go);
                    loadedLevelName = name;
                }
                isLoadingLevel = false;
                op.done = true;
            };
            FrameLoop.endOfFrame.Add(finish);
            return op;
        }

        internal static void ResetState()
        {
            _registered = null;
            _platform = null;
            logMessageReceived = null;
            _openedUrls.Clear();
            isLoadingLevel = false;
            loadedLevelName = "";
            internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        }
    }
}
