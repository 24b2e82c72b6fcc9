/*
 * Drives the startup resource update as a state machine that the host advances by calling Step
 * each frame. StartUpdate stores the host's callbacks and first asks the server whether to deliver
 * updates. Depending on the reply, it may unpack the app's bundled resources, fetch the remote
 * version data, download and unpack patch packages one version at a time, and then preload a list
 * of common assets before calling Done. A separate entry, AppSplitLoad, downloads and unpacks the
 * numbered split packages in order and records which scenes each one holds. Loaders and unpack
 * work hand back progress, errors and completion through shared fields that the state handlers
 * poll. Init must run before either flow.
 */
using System.Collections.Generic;
using System;
using AlvaNia.Json;
using UnityEngine;
using Debugger = Logger;
using Core;
using DG.Tweening;

namespace Core
{
    public class VersionMgr : IClear, IInit, IStep
    {
        /// <summary>
        /// Split packages are numbered from 1 up to this count inclusive, both in PlayerPrefs keys
        /// and in download names.
        /// </summary>
        public const int SPLIT_NUM = 2;

        #region Singleton
        public static readonly VersionMgr instance = new VersionMgr();
        #endregion

        #region Params

        /// <summary>
        /// As used below, net covers request failures and timeouts, including split downloads. io
        /// covers unpack failures, and other covers version data that fails to parse.
        /// </summary>
        public enum ErrorType
        {
            /// <summary>
            /// 网络问题
            /// </summary>
            net = 1,

            /// <summary>
            /// IO问题
            /// </summary>
            io,

            /// <summary>
            /// 其他问题
            /// </summary>
            other,
        }

        public enum UpdateState
        {
            none = 1,
            /// <summary>
            /// 检查本地从服务器下载的最新的版本信息
            /// </summary>
            check,
            /// <summary>
            /// 下载服务器上需要更新的资源
            /// </summary>
            load,
            /// <summary>
            /// 解压下载的资源
            /// </summary>
            code,
            /// <summary>
            /// 完成
            /// </summary>
            done,
            /// <summary>
            /// 处理出错
            /// </summary>
            error,
            /// <summary>
            /// 预先加载资源
            /// </summary>
            preload,
            /// <summary>
            /// 等待用户确认
            /// </summary>
            wait,
            /// <summary>
            /// 解约App资源
            /// </summary>
            deCodeApp,
            /// <summary>
            /// 下载分包
            /// </summary>
            loadAppSplit,
            /// <summary>
            /// 解压分包
            /// </summary>
            deCodeAppSplit,
            /// <summary>
            /// 检查服务器状态
            /// </summary>
            checkServerDeliver,
        }
        /// <summary>
        /// Fired only when the state actually changes, because the state setter compares before
        /// notifying.
        /// </summary>
        public System.Action<UpdateState> onState;
        /// <summary>
        /// Receives (current, total) pairs from downloads, unpacking and preloading. During
        /// preloading the total is the number of assets.
        /// </summary>
        public System.Action<int, int> onProcess;
        /// <summary>
        /// Receives the number of each split once it is unpacked, or once it is found already
        /// loaded.
        /// </summary>
        public System.Action<int> onSplitComplete;
        public System.Action onComplete;
        public System.Action<ErrorType, string> onError;
        /// <summary>
        /// Called with whether there is anything to download. While it is set, the flow stops in
        /// wait instead of continuing by itself.
        /// </summary>
        public System.Action<bool> onCheckedUpdate;
        /// <summary>
        /// Called with true when the server's app version is newer than the installed one. The flow
        /// then stops in wait.
        /// </summary>
        public System.Action<bool> onAppUpdate;
        #endregion

        #region url

        /// <summary>
        /// Copied to the split loader's readSleep each time a split download starts.
        /// </summary>
        public int curReadSleep = 0;

        /// <summary>
        /// Keys are the bundled file names with the ".unity3d" suffix, as read from the
        /// "streamingFiles" resource by InitAppFiles.
        /// </summary>
        private Dictionary<string, string> streamingFileSizes;

        private List<string> streamingFiles;

        /// <summary>
        /// Once a cache deletion has reported success, later ClearCache calls return at once, so
        /// the cache is wiped at most once per run.
        /// </summary>
        private bool clearCacheFlg = false;
        #endregion



        private WWW _www;
        private WebLoader _loader;
        private WebLoader _appspiltloader;
		private DecodeApp _decodeApp = DecodeApp.CreateDecodeApp();
        private List<string> _updateVersion = new List<string>();
        private List<string> _newVersion = new List<string>();

        /// <summary>
        /// Written by SetProgressPercent from loader and unpack callbacks and read by the Step
        /// handlers. _processChange marks that a new value is waiting to be reported.
        /// </summary>
        private int _processSize;
        private bool _processChange = false;

        private UpdateState _state = UpdateState.none;

        private int _localVer = -1;

        private bool _codeDone = false;

        private List<string> _comFiles = null;
        private int _preloadCount = 0;
        private int _preloadInde = 0;

        /// <summary>
        /// Starts at 1 with _processSize at 0, so the two cannot compare equal before the first
        /// real progress report arrives.
        /// </summary>
        private int _fileSize = 1;

        /// <summary>
        /// installVD comes from the bundled "versionData" resource, and serverVD from the remote
        /// copy. Their version numbers decide both the app update and the patch chain.
        /// </summary>
        private VersionData installVD = null;
        private VersionData serverVD = null;

        private string _currentShowVersion = string.Empty;
        private string _newShowVersion = string.Empty;

        /// <summary>
        /// Size of all patches between the local version and the server's latest, as given by
        /// serverVD. CheckUpdate treats anything above zero as an update to offer.
        /// </summary>
        private long _updateSize = 0;

        /// <summary>
        /// The patch version currently being downloaded or unpacked. CodeHandler stores it as the
        /// new local version once the unpack finishes.
        /// </summary>
        private int nextVersion = -1;

        private float decodeapptime;

        /// <summary>
        /// Both are static and public, so they can be set before an update starts. remoteVersionURL
        /// and appUpdateURL build from versionFileURL, and the package URLs build from
        /// sourcesUpdateURL.
        /// </summary>
        static public string sourcesUpdateURL = "http://127.0.0.1/";
        static public string versionFileURL = "http://127.0.0.1/";


        public int localUpdateVer
        {
            get { return _localVer; }
            // Setting the version also rewrites the local version file with the current
            // _updateVersion list. Any newly patched paths must therefore be added before the
            // assignment, or they would not be saved.
            private set
            {
                _localVer = value;
                string s = string.Format(stringFormat2, AssetConst.SetCurrentNumber(_localVer), AssetConst.SetUpdate(_updateVersion));
                FileTool.WriteAllText(localVersionPath, s);
            }
        }


        private void InitLocalVer()
        {
            // The file holds the number and patched paths written by the localUpdateVer setter.
            // AssetConst parses both back out of it.
            string s = FileTool.ReadAllText(localVersionPath);
            if (s != null)
            {
                _localVer = int.Parse(AssetConst.GetCurrentNumber(s));
                _updateVersion = AssetConst.GetUpdate(s);
            }
            installVD = new VersionData();          
            installVD.SetData(Resources.Load<TextAsset>("versionData").text);
            Debugger.LogWarning("InitLocalVer:installVers={0},_localVer={1}", installVD.GetData(), _localVer);
            // Still -1 means no saved number was read. The installed package's update version
            // becomes the starting point, and its show version is stored only if none is saved
            // yet.
            if (_localVer == -1)
            {
                _localVer = installVD.updateVersion;
                if (!PlayerPrefs.HasKey(LOCAL_SHOW_VERSION_KEY))
                {
                    PlayerPrefs.SetString(LOCAL_SHOW_VERSION_KEY, installVD.updateShowVersion);
                }
            }
        }

        public string localVersionPath
        {
            get { return string.Format(stringFormat2, AssetConst.localCacheURI, "versionData"); }
        }

        string remoteVersionURL
        {
            get
            {
                return FormatUrl(stringFormat6, versionFileURL, "/And/", "versionData", ".txt", "?v=", UnityEngine.Random.Range(0, 100000000f) + (string.Empty));
            }
        }

        string remoteUPKURL
        {
            get
            {
                // The package name carries the local version number, for example "update.upk5"
                // when localUpdateVer is 5. It therefore always points at the package that follows
                // the version now installed.
                return FormatUrl(stringFormat6, sourcesUpdateURL, "/And/", "update.upk", localUpdateVer + (string.Empty), "?v=", UnityEngine.Random.Range(0, 100000000f) + (string.Empty));
            }
        }

        string localUPKURL
        {
            // Same name and number as remoteUPKURL, so each version's package lands at its own
            // path in the local cache.
            get { return string.Format(stringFormat3, AssetConst.localCacheURI, "update.upk", localUpdateVer); }
        }

        public string appUpdateURL
        {
            get { return FormatUrl(stringFormat5, versionFileURL, "/And/", "appUrlConfig.txt", "?v=", UnityEngine.Random.Range(0, 100000000f) + (string.Empty)); }
        }

        private string stringFormat2 = "{0}{1}";
        private string stringFormat3 = "{0}{1}{2}";
        private string stringFormat5 = "{0}{1}{2}{3}{4}";
        private string stringFormat6 = "{0}{1}{2}{3}{4}{5}";

        private string FormatUrl(string format, params string[] args)
        {
            string url = string.Format(format, args);
            string[] ss = url.Split(new char[] { ':' }, 2);
            url = string.Format(stringFormat3, ss[0], ":/", ss[1].Replace("//", "/"));
            return url;
        }

        public UpdateState state
        {
            get { return _state; }
            set{
                bool b = !(_state == value);
                _state = value;
                if (b && onState != null)
                {
                    onState(_state);
                }
            } 
        }

        #region 应用分包

        #region flag
        /// <summary>
        /// 显示版本标记
        /// </summary>
        public const string LOCAL_SHOW_VERSION_KEY = "LOCAL_SHOW_VERSION";

        /// <summary>
        /// 安卓解码标记
        /// </summary>
        public const string LOCAL_APP_DECODE_FLG = "LOCAL_APP_DECODE_FLG";

        /// <summary>
        /// 分包加载完成标记
        /// </summary>
        public const string LOCAL_APP_SPLIT_FLG = "LOCAL_APP_SPLIT_FLG";

        /// <summary>
        /// Scene与分包匹配标记
        /// </summary>
        public const string LOCAL_APP_SPLIT_SCENE_FLG = "LOCAL_APP_SPLIT_SCENE_FLG";

        #endregion
        #region path

        int _isDeliverServer = -1;

        #endregion

        #region app resource decode

        /// <summary>
        /// Tells whether a resource is available without downloading a split. Without app
        /// splitting, every path counts as available. Otherwise the path counts if AssetConst
        /// treats it as app source, if "path.unity3d" is in the bundled streaming list, or if that
        /// file exists in the local cache.
        /// </summary>
        public bool InAppSource(string path)
        {
            if (!AssetConst.appSplit)
            {
                return true;
            }
            // The streaming list is loaded lazily on first use and kept for the rest of the run.
            if (streamingFiles == null)
            {
                InitAppFiles();
            }
            if (AssetConst.IsAppSources(path))
            {
                return true;
            }
            string file = string.Format(stringFormat2, path, ".unity3d");
            if (streamingFileSizes.ContainsKey(file))
            {
                return true;
            }
            file = string.Format(stringFormat2, AssetConst.localCacheURI, file);
            return FileTool.IsExistFile(file);
        }

        void InitAppFiles()
        {
            string text = Resources.Load<TextAsset>("streamingFiles").text;
            streamingFileSizes = AssetConst.VerToDic(text);
            streamingFiles = new List<string>(streamingFileSizes.Keys);
        }

        /// <summary>
        /// Returns true when the bundled resources need unpacking, which is when the saved decode
        /// flag differs from the installed app show version. In IsReadStreaming mode, a mismatch
        /// only clears the cache and records the new flag, and the result is always false.
        /// </summary>
        bool CheckAppDecode()
        {
            string old = PlayerPrefs.GetString(LOCAL_APP_DECODE_FLG, null);
            string newflg = installVD.appShowVersion;
            bool ret = !(old == newflg);
            if (IsReadStreaming)
            {
                if (ret)
                {
                    ClearCache();
                    PlayerPrefs.SetString(LOCAL_APP_DECODE_FLG, newflg);
                }
                return false;
            }
            else return ret;
        }
        public static bool IsReadStreaming = false;
        /// <summary>
        /// Starts unpacking the bundled files into a freshly cleared cache. From here, Step drives
        /// _decodeApp.Update each frame until DecodeApp calls OnDecodeComplete or OnError.
        /// </summary>
        void StartDecodeApp()
        {
            decodeapptime = Time.realtimeSinceStartup;
            state = UpdateState.deCodeApp;
            ClearCache();
            if (streamingFiles == null)
            {
                InitAppFiles();
            }
            _decodeApp.Start(streamingFiles, onProcess, OnDecodeComplete, OnError);
        }

        /// <summary>
        /// Saves the decode flag, so CheckAppDecode returns false on the next run with the same app
        /// version. It then continues as _CheckServerDeliver would: if the server answered 1 it
        /// goes straight to preloading, and otherwise it fetches the remote version.
        /// </summary>
        void OnDecodeComplete()
        {
            state = UpdateState.wait;
            PlayerPrefs.SetString(LOCAL_APP_DECODE_FLG, installVD.appShowVersion);
            Debugger.LogWarning("DeCodeApp:decodeapptime={0}", Time.realtimeSinceStartup - decodeapptime);
            GC.Collect();
            if (_isDeliverServer == 1)
            {
                LoadPreload();
            }
            else
            {
                GetUpdateVersion();
            }
            LogHelp.instance.DecodeGameFinishHttpRequest();
        }
        public int GetDeliverState()
        {
            return _isDeliverServer;
        }
        #region new version decode
        /// <summary>
        /// Maps scene names to the split that holds them. It is loaded from and saved to
        /// LOCAL_APP_SPLIT_SCENE_FLG as "name#split" pairs joined by commas.
        /// </summary>
        private Dictionary<string, int> sceneSplit = new Dictionary<string, int>();

        string remoteAppSplitURL
        {
            get
            {
                // curSplit must be set before this is read. StartLoadSplit sets it just before
                // building the download.
                return FormatUrl(stringFormat5, sourcesUpdateURL, "/And/", AssetConst.GetAppSpliteUpkPath(installVD.appVersion) + string.Format("_{0}", curSplit), "?v=", UnityEngine.Random.Range(0, 100000000f) + (string.Empty));
            }
        }

        string localAppSplitURL
        {
            get
            {
                return string.Format(stringFormat2, AssetConst.localCacheURI, AssetConst.GetAppSpliteUpkPath(installVD.appVersion) + string.Format("_{0}", curSplit));
            }
        }
        /// <summary>
        /// When updating or app splitting is off, splits count as loaded. Otherwise all splits
        /// count as loaded only if the overall split flag matches the installed app show version.
        /// The scene map is rebuilt from PlayerPrefs, and entries without exactly one '#' (such as
        /// the single empty entry from an empty string) are skipped.
        /// </summary>
        public void InitAppSplitLoaded()
        {
            if (!AssetMgr.useUpdate || !AssetConst.appSplit)
            {
                appSplitLoaded = true;
                return;
            }
            string old = PlayerPrefs.GetString(LOCAL_APP_SPLIT_FLG, null);
            string newflg = installVD.appShowVersion;
            appSplitLoaded = (old == newflg);
            string[] ss = PlayerPrefs.GetString(LOCAL_APP_SPLIT_SCENE_FLG, string.Empty).Split(',');
            sceneSplit.Clear();
            foreach (var s in ss)
            {
                string[] pair = s.Split('#');
                if (pair.Length == 2)
                {
                    sceneSplit.Add(pair[0], int.Parse(pair[1]));
                }
            }
        }

        /// <summary>
        /// A scene name that is already mapped makes Dictionary.Add throw. The error is logged and
        /// the first split number is kept.
        /// </summary>
        public void AddSceneSpilt(string name, int split)
        {
            try
            {
                sceneSplit.Add(name, split);
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
                Debug.LogError(string.Format("name:{0} split:{1}", name, split));
            }
        }

       
        /// <summary>
        /// Writes the map in the format InitAppSplitLoaded reads back. For example, {A:1, B:2}
        /// becomes "A#1,B#2".
        /// </summary>
        public void SaveSceneSpilt()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            int i = 0;
            foreach (var p in sceneSplit)
            {
                if (++i > 1)
                    sb.Append(",");
                sb.Append(p.Key);
                sb.Append("#");
                sb.Append(p.Value);
            }
            PlayerPrefs.SetString(LOCAL_APP_SPLIT_SCENE_FLG, sb.ToString());
        }

        public bool IsSceneLoaded(string name)
        {
            int split;
            if (sceneSplit.TryGetValue(name, out split))
            {
                return IsSpiltLoaded(split);
            }
            return false;
        }

        /// <summary>
        /// A split counts as loaded when its own key, for example "LOCAL_APP_SPLIT_FLG_2", holds
        /// the installed app show version. Installing a new app version therefore makes every split
        /// count as not loaded.
        /// </summary>
        public bool IsSpiltLoaded(int split)
        {
            string s = PlayerPrefs.GetString(LOCAL_APP_SPLIT_FLG + string.Format("_{0}", split), string.Empty);
            string newflg = installVD.appShowVersion;
            return s == newflg;
        }

        public bool AppSplitLoaded()
        {
            return appSplitLoaded;
        }

        /// <summary>
        /// Replaces the stored callbacks with the split-loading ones and starts from split 1.
        /// Splits that are already loaded are skipped inside StartLoadSplit.
        /// </summary>
        public void AppSplitLoad(System.Action onComplete
            , System.Action<int> onSplit
            , System.Action<int, int> onProcess
            , System.Action<UpdateState> onState
            , System.Action<ErrorType, string> onError, int readSleep)
        {
            this.onComplete = onComplete;
            this.onSplitComplete = onSplit;
            this.onProcess = onProcess;
            this.onState = onState;
            this.onError = onError;
            curReadSleep = readSleep;

            SDKHelper.instance.SubmitExtraData(string.Empty, 6);

            StartLoadSplit(1);
        }

        /// <summary>
        /// Counts loaded splits only as an unbroken run from 1. If split 1 is loaded and split 2 is
        /// not, the result is 1. If split 1 is not loaded, the result is 0, even if split 2 is
        /// loaded.
        /// </summary>
        public int GetSplitCompleteNum()
        {
            int completed = 0;
            for (int i = 1; i <= SPLIT_NUM; i++)
            {
                if (IsSpiltLoaded(i))
                    completed = i;
                else
                    break;
            }
           
            return completed;
        }

        #region app split decompress

        /// <summary>
        /// Skips forward over splits that are already loaded, reporting each one, and calls Done
        /// when none are left. Otherwise it downloads split i.
        /// </summary>
        void StartLoadSplit(int i )
        {
            while (i <= SPLIT_NUM)
            {
                if (IsSpiltLoaded(i))
                {
                    if (onSplitComplete != null)
                    {
                        onSplitComplete(i);
                    }
                    ++i;
                }
                else
                {
                    break;
                }
            }
            if (i > SPLIT_NUM)
            {
                Done();
                return;
            }
            // Must be set before the URL properties below are read, because both build the split
            // name from curSplit.
            curSplit = i;
            state = UpdateState.loadAppSplit;
            if (_appspiltloader != null)
            {
                _appspiltloader.Clear();
            }
            _appspiltloader = new WebLoader();
            // The loader's error and progress callbacks only store values in fields.
            // AppSplitLoading reads those fields from Step.
            _appspiltloader.OnUpdateError = AppSplitError;
            _appspiltloader.OnUpdateProcess = SetProgressPercent;
            _appspiltloader.readSleep = curReadSleep;
            _appspiltloader.LoadAssets(remoteAppSplitURL, localAppSplitURL, AppSplitOnLoaded, 256, 30);
            _processChange = true;
            if (_appspiltloader != null)
            {
                Threader.RunFunc(_appspiltloader.ThreadRun, true);
            }
        }

        public void AppSplitLoadPuase(bool val)
        {
            if (_appspiltloader != null)
            {
                _appspiltloader.Pause(val);
            }
        }

        /// <summary>
        /// Only stores the message, so the error is raised on the next Step in AppSplitLoading.
        /// </summary>
        void AppSplitError(string error)
        {
            _error = error;
        }
        /// <summary>
        /// On success, nulling _appspiltloader is the signal AppSplitLoading waits for to start
        /// unpacking. A false result changes nothing here.
        /// </summary>
        void AppSplitOnLoaded(bool flg)
        {
            if (flg)
            {
                if (_appspiltloader != null)
                {
                    _appspiltloader.Clear();
                }
                _appspiltloader = null;
                _appDecodeDone = false;
                _error = null;
            }
        }

        /// <summary>
        /// Polled each Step while a split downloads. It reports progress when a new value has
        /// arrived, raises any stored error as a net error, and moves to unpacking once the loader
        /// has been released.
        /// </summary>
        void AppSplitLoading()
        {
            if (_fileSize > 0 && _processChange)
            {
                _processChange = false;
                OnProgress(_processSize, _fileSize);
            }
            if (_error != null)
            {
                // This path reports through onError directly rather than through OnError. The
                // callbacks and patched path list are therefore kept.
                state = UpdateState.error;
                if (onError != null)
                {
                    onError(ErrorType.net, _error);
                }
                if (_appspiltloader != null)
                {
                    _appspiltloader.Clear();
                }
                _error = null;
            }
            else if (_appspiltloader == null)
            {
                Debugger.LogWarning("AppSplitOnLoaded:_fileSize={0}", _fileSize);
                // Resets progress so AppSplitComplete does not see stale values from the download.
                _fileSize = 1;
                _processSize = 0;
                state = UpdateState.deCodeAppSplit;
                _processChange = true;
                Threader.RunFunc(AppSplitDecode);
            }
        }
        bool _appDecodeDone= false;
        /// <summary>
        /// Handed to Threader.RunFunc, so it reports only through _error, _appDecodeDone and the
        /// progress fields that Step polls.
        /// </summary>
        void AppSplitDecode()
        {
            Debugger.LogWarning("RelaseeUpk:localUPKURL={0}", AssetConst.localCacheURI);
            try
            {
                List<string> lists = new List<string>();
                PackFolder.Unpack(localAppSplitURL, AssetConst.localCacheURI, SetProgressPercent, LZ4Helper.DeCompress, lists, false, true);
                // These names are also queued in _newVersion, which AddNewVersion folds into
                // _updateVersion the next time a patch is applied.
                _newVersion.AddRange(lists);
                foreach (string name in lists)
                {
                    // Only top-level scenes are mapped. For example, "Scenes\Forest.unity3d"
                    // becomes "Scenes/Forest" and then "Forest", which is added.
                    // "Scenes/Sub/A.unity3d" gives "Sub/A", which has a '/' and is skipped. A name
                    // with no '.' makes Substring throw, which is caught below.
                    if (name.StartsWith("Scenes"))
                    {
                        int index = name.IndexOf('.');
                        string justname = name.Substring(0, index).Replace('\\', '/');
                        string scenename = justname.Substring(7);
                        if (scenename.IndexOf('/') == -1)
                        {
                            AddSceneSpilt(scenename, curSplit);
                        }
                    }
                }
                _appDecodeDone = true;
            }catch(Exception e)
            {
                // The stack trace stands in as the error text and is raised as an io error by
                // AppSplitComplete.
                _error = e.StackTrace;
            }
        }
        /// <summary>
        /// Polled each Step while a split unpacks. Once the unpack is done, it saves the scene map,
        /// deletes the package, and marks this split's flag. It then either starts the next split
        /// or sets the overall split flag and finishes.
        /// </summary>
        void AppSplitComplete()
        {
            if (_appDecodeDone)
            {
                Debugger.LogWarning("AppSplitComplete:appShowVersion={0} split:{1}", installVD.appShowVersion, curSplit);
                SaveSceneSpilt();
                FileTool.DeleteFile(localAppSplitURL);
                PlayerPrefs.SetString(LOCAL_APP_SPLIT_FLG + string.Format("_{0}", curSplit), installVD.appShowVersion);
                AssetMgr.instance.ClearNotExistFiles();
                
                if (onSplitComplete != null)
                {
                    onSplitComplete(curSplit);
                }
                if (curSplit < SPLIT_NUM)
                {
                    // StartLoadSplit resets the state to loadAppSplit, and AppSplitOnLoaded clears
                    // _appDecodeDone, so this branch runs only once per split.
                    StartLoadSplit(curSplit+1); 
                }
                else
                {
                    SDKHelper.instance.SubmitExtraData(string.Empty, 7);

                    PlayerPrefs.SetString(LOCAL_APP_SPLIT_FLG, installVD.appShowVersion);
                    appSplitLoaded = true;
                    Done();
                }
            }
            else
            {
                if (_fileSize > 0 && _processChange)
                {
                    OnProgress(_processSize, _fileSize);
                    _processChange = false;
                }
                if (_error != null)
                {
                    // Unlike download errors, unpack errors go through OnError. That clears all
                    // callbacks and state.
                    OnError(ErrorType.io, _error);
                    _error = null;
                }
            }
        }
        #endregion
        #endregion
        #endregion
        #endregion

        #region 服务器更新

        /// <summary>
        /// The split now being downloaded or unpacked. It is read by the split URL properties and
        /// by the scene mapping.
        /// </summary>
        public int curSplit = 1;
        float timeOutTime;
        private int _lastRate;

        private bool appSplitLoaded = false;

        /// <summary>
        /// Stores the host's callbacks and sets AssetMgr.useUpdate. With updating on, the flow
        /// starts by asking the server whether to deliver. Without it, the flow goes straight to
        /// preloading, which then finishes at once in Preload.
        /// </summary>
        public void StartUpdate(System.Action OnUpdateComplete, 
            System.Action<int, int> OnUpdateProcess, 
            System.Action<UpdateState> onUpdateState, 
            System.Action<ErrorType, string> OnUpdateError, bool useUpdate,
            System.Action<bool> onCheckedUpdate, System.Action<bool> onAppUpdate)
        {
            this.onComplete = OnUpdateComplete;
            this.onState = onUpdateState;
            this.onProcess = OnUpdateProcess;
            this.onError = OnUpdateError;
            this.onCheckedUpdate = onCheckedUpdate;
            this.onAppUpdate = onAppUpdate;
            AssetMgr.useUpdate = useUpdate;
            if (useUpdate)
            {
                _CheckServerDeliver();
            }
            else
            {
                LoadPreload();
            }

        }

        /// <summary>
        /// -1 means the server has not been asked yet, so it posts the request and Step polls the
        /// reply. After a reply of 0, the flow unpacks the bundled files if needed, then checks the
        /// remote version. After a reply of 1, it never checks the remote version. Any other value
        /// leaves the state at wait with nothing started.
        /// </summary>
        void _CheckServerDeliver()
        {
            if (_isDeliverServer == -1)
            {
                state = UpdateState.checkServerDeliver;
                WWWForm form = new WWWForm();
                form.AddField("sub_channelId", SDKHelper.instance.GetSubChannelId());
                form.AddField("t", installVD.updateShowVersion);
                _www = new WWW(GameConfig.instance.host + "server/isDeliver", form);
                timeOutTime = Time.realtimeSinceStartup;
            }
            else if (_isDeliverServer == 0)
            {
                if (AssetMgr.useUpdate)
                {
                    if (CheckAppDecode())
                        StartDecodeApp();
                    else
                        GetUpdateVersion();
                }
                else
                {
                    LoadPreload();
                }
            }
            else if (_isDeliverServer == 1)
            {
                if (AssetMgr.useUpdate && !IsReadStreaming)
                {
                    if (CheckAppDecode())
                        StartDecodeApp();
                    else
                        LoadPreload();
                }
                else
                {
                    LoadPreload();
                }
            }
        }

        /// <summary>
        /// Polled each Step in checkServerDeliver. It gives up five seconds after the request was
        /// made, measured from timeOutTime.
        /// </summary>
        public void _CheckServerDeliverState()
        {
           
            if (Time.realtimeSinceStartup - timeOutTime > 5)
            {
                // A reply that failed to parse has already let go of _www.
                if (_www != null) _www.Dispose();
                _www = null;
                OnError(ErrorType.net, remoteVersionURL + ":load timeout");
                return;
            }
     		if (_www == null || !_www.isDone)
            {
                return;
            }

            string err = _www.error;

            if (err != null)
            {
                _www.Dispose();
                _www = null;
                OnError(ErrorType.net, remoteVersionURL + ":" + err);
            }
            else
            {
                string res = _www.text;
                _www.Dispose();
                _www = null;
                Debug.Log("查询服务器状态" + res);
                JsonData result = JsonMapper.ToObject(res);
                // The reply is JSON whose "s" field holds the deliver state. The call below then
                // runs again, now taking the 0 or 1 branch.
                _isDeliverServer = Int32.Parse(result["s"].ToString());
                state = UpdateState.wait;
                _CheckServerDeliver();
            }

        }
        void GetUpdateVersion()
        {
            state = UpdateState.check;
            Debugger.LogWarning("checkUpdate:remoteVersionURL={0}", remoteVersionURL);
            timeOutTime = Time.realtimeSinceStartup;
            _www = new WWW(remoteVersionURL);
        }

        /// <summary>
        /// Polled each Step in check. It uses the same five-second timeout as the deliver check.
        /// </summary>
        void VersionHandler()
        {
            if (Time.realtimeSinceStartup - timeOutTime > 5)
            {
                _www.Dispose();
                _www = null;
                OnError(ErrorType.net, remoteVersionURL+":load timeout");
                return;
            }
            if (_www == null || !_www.isDone)
            {
                return;
            }

            string err = _www.error;

            if (err != null)
            {
                _www.Dispose();
                _www = null;
                OnError(ErrorType.net, remoteVersionURL + ":" + err);
            }
            else
            {
                string res = _www.text;
                _www.Dispose();
                _www = null;
                Debugger.LogWarning("VersionHandler:serverVers={0}",res);
                serverVD = new VersionData();
                try
                {
                    serverVD.SetData(res);
                }
                catch (Exception)
                {
                    OnError(ErrorType.other, remoteVersionURL +",res="+res);
                    return;
                }
                _newShowVersion = serverVD.updateShowVersion;

                CalUpdate();
                bool wgflg = false;
                bool appflg = installVD.appVersion < serverVD.appVersion;
                // When onAppUpdate is set, the flow waits for the host, and CheckUpdate is public
                // so the host can continue from there. Without that callback, the patch check
                // proceeds at once.
                if (wgflg || appflg)
                {
                    if (onAppUpdate != null)
                    {
                        state = UpdateState.wait;
                        onAppUpdate(appflg);
                        return;
                    }
                }
                CheckUpdate();
            }


		}
        /// <summary>
        /// With onCheckedUpdate set, the flow stops in wait and reports whether patches exist.
        /// UpdateNextVersion and LoadPreload are public for continuing from there. Without the
        /// callback, the flow goes straight on.
        /// </summary>
        public void CheckUpdate()
        {
            if (_updateSize > 0)
            {
                Debugger.LogWarning("VersionHandler:updateSize={0}", _updateSize);
                if (onCheckedUpdate != null)
                {
                    state = UpdateState.wait;
                    onCheckedUpdate(true);
                }
                else
                {
                    UpdateNextVersion();
                }
            }
            else
            {
                if (onCheckedUpdate != null)
                {
                    state = UpdateState.wait;
                    onCheckedUpdate(false);
                }
                else
                {
                    LoadPreload();
                }
            }
        }

        /// <summary>
        /// Deletes the whole local cache and the decode and split flags. The show version is read
        /// first and written back afterwards, so it survives the wipe.
        /// </summary>
        private void ClearCache()
        {
            string msv = PlayerPrefs.GetString(LOCAL_SHOW_VERSION_KEY, string.Empty);
            if (clearCacheFlg) 
                return;
            clearCacheFlg = FileTool.DeleteDirectory(AssetConst.localCacheURI, true);
            PlayerPrefs.DeleteKey(LOCAL_SHOW_VERSION_KEY);
            PlayerPrefs.DeleteKey(LOCAL_APP_DECODE_FLG);
            PlayerPrefs.DeleteKey(LOCAL_APP_SPLIT_FLG);
            //分包的清除动态加载记录
            for (int i = 1;i<= SPLIT_NUM; ++i)
            {
                PlayerPrefs.DeleteKey(LOCAL_APP_SPLIT_FLG + string.Format("_{0}", i));
            }
            PlayerPrefs.DeleteKey(LOCAL_APP_SPLIT_SCENE_FLG);
            Debugger.LogWarning("ClearCache(),path={0},res={1}", AssetConst.localCacheURI, clearCacheFlg);
            if (!string.IsNullOrEmpty(msv))
            {
                PlayerPrefs.SetString(LOCAL_SHOW_VERSION_KEY, msv);
            }
        }
        /// <summary>
        /// 计算版本更新大小,缓存版本差距
        /// </summary>
        void CalUpdate()
        {
            _updateSize = serverVD.GetUpdateVersionSize(_localVer);
        }
        /// <summary>
        /// 更新下一个版本
        /// </summary>
        public void UpdateNextVersion()
        {
            // Forms a loop with CodeHandler, which calls back here after each unpack. Patches are
            // applied one version at a time until serverVD reports no next version, which is any
            // value of 0 or less.
            nextVersion = serverVD.GetNextVersion(_localVer);
            Debugger.LogWarning("UpdateSources:nextVersion={0}", nextVersion);
            if (nextVersion > 0)
            {
                LoadUpdate();
            }
            else
            {
                // The server's show version is stored only after the last patch. An interrupted
                // chain therefore keeps the old show version.
                SaveShowVersion();  
                LoadPreload();
            }
        }

        /// <summary>
        /// Every failure passed to this method ends the run: it reports the error, then Clear drops
        /// all callbacks and state.
        /// </summary>
        void OnError(ErrorType type, string error)
        {
            state = UpdateState.error;
            if (onError != null)
            {
                onError(type,error);
            }
            Clear();
            // Clear also drops the patched paths, which a retry still needs: they are read back.
            InitLocalVer();
        }

        void OnError(string error)
        {
            OnError(ErrorType.net, error);
        }

        void OnProgress(int cur, int total)
        {
            if (onProcess != null)
            {
                onProcess(cur, total);
            }
        }

        public long GetUpdateTotal()
        {
            return _updateSize;
        }

        /// <summary>
        /// Before any show version is saved, this falls back to the server's show version from this
        /// run, which is empty until the version data arrives.
        /// </summary>
        public string GetShowVersion()
        {
            return PlayerPrefs.GetString(LOCAL_SHOW_VERSION_KEY, _newShowVersion);
        }

        public void SaveShowVersion()
        {
            PlayerPrefs.SetString(LOCAL_SHOW_VERSION_KEY, _newShowVersion);
        }

        public string GetShowNewVersion()
        {
            return _newShowVersion;
        }

        /// <summary>
        /// Unlike the split loader, this loader is not started on Threader. Step calls its Step
        /// each frame while in load.
        /// </summary>
        void LoadUpdate()
        {
            state = UpdateState.load;
            if (_loader != null)
            {
                _loader.Clear();
            }
            _loader = new WebLoader();
            _loader.OnUpdateError = OnError;
            _loader.OnUpdateProcess = OnProgress;
            _loader.LoadAssets(remoteUPKURL, localUPKURL, OnLoaded, 1024, 30);
        }

        /// <summary>
        /// The resets here matter: _fileSize 1 and _processSize 0 keep CodeHandler from treating
        /// the unpack as finished before Unpack reports any progress.
        /// </summary>
        void OnLoaded(bool flg)
        {
            if (flg)
            {
                if (_loader != null)
                {
                    _loader.Clear();
                }
                _loader = null;
                _error = null;
                _codeDone = false;
                _fileSize = 1;
                _processSize = 0;
                state = UpdateState.code;
                Threader.RunFunc(RelaseeUpk);
            }
        }
        private string _error = null;
        /// <summary>
        /// Handed to Threader.RunFunc. The unpacked names go into _newVersion, and failures land in
        /// _error.
        /// </summary>
        void RelaseeUpk()
        {
            Debugger.LogWarning("RelaseeUpk:localUPKURL={0}", AssetConst.localCacheURI);
            try
            {
                PackFolder.Unpack(localUPKURL, AssetConst.localCacheURI, SetProgressPercent, LZ4Helper.DeCompress, _newVersion, true, false);
            }catch(Exception e)
            {
                _error = e.StackTrace;
            }
        }

        void SetProgressPercent(int processSize, int fileSize)
        {
            _fileSize = fileSize;
            _processSize = processSize; 
            _processChange = true;
        }
        /// <summary>
        /// Polled each Step in code. The unpack counts as finished on the first Step where the
        /// reported processed size equals the total, for example (4096, 4096). The next Step then
        /// applies the result.
        /// </summary>
        void CodeHandler()
        {
            
            if (_codeDone)
            {
                // AddNewVersion runs before localUpdateVer is assigned, so the version file
                // written by the setter already lists the new paths.
                AddNewVersion();
                FileTool.DeleteFile(localUPKURL);
                localUpdateVer = nextVersion;
                AssetMgr.instance.ClearNotExistFiles();
                Debugger.LogWarning("_codeDone:localUpdateVer={0}", localUpdateVer);
                UpdateNextVersion();
            }
            else
            {
                if (_fileSize > 0)
                {
                    OnProgress(_processSize, _fileSize);
                }
                if (_fileSize == _processSize)
                {
                    _codeDone = true;
                }
                if (_error != null)
                {
                    OnError(ErrorType.io, _error);
                    _error = null;
                }
            }
        }

        /// <summary>
        /// Folds the unpacked names into the patched path list, keeping only the part before the
        /// first '.'. For example, "ui/main.unity3d" becomes "ui/main", which is what HasUpdate
        /// matches. Names already listed are not added twice.
        /// </summary>
        void AddNewVersion()
        {
			for (int i = _newVersion.Count-1; i>=0; --i)
			{
				string s = _newVersion[i];
				int index = s.IndexOf('.');
                s = s.Substring(0,index);
				if (!_updateVersion.Contains(s))
				{
					_updateVersion.Add(s);
				}
			}
            _newVersion.Clear();
        }

        #endregion


        #region 资源预加载

        /// <summary>
        /// 预先加载公共资源
        /// </summary>
        public void LoadPreload()
        {
            // The preload list is taken from a cached "preloadFiles" bundle when one exists and
            // yields text. Otherwise it comes from the copy built into Resources.
            string res = null;
            var comUrl = "preloadFiles";
            var localUrl = string.Format(stringFormat3, AssetConst.localCacheURI, comUrl, ".unity3d");
            if (FileTool.IsExistFile(localUrl))
            {
                AssetBundle ab = CreateFromCache(comUrl);
                if (ab != null)
                {
                    res = (ab.mainAsset as TextAsset).text;
                    ab.Unload(true);
                }
            }
            if (string.IsNullOrEmpty(res))
            {
                res = Resources.Load<TextAsset>(comUrl).text;
            }

            _comFiles = AssetConst.GetComFileList(res);
            // Sorting gives the same preload order on every run whatever order the list file used.
            _comFiles.Sort();
            _preloadCount = _comFiles.Count;
            // An empty list finishes immediately. Otherwise Step calls Preload once per frame,
            // loading one asset each time.
            if (_preloadCount > 0)
            {
                _preloadInde = 0;
                state = UpdateState.preload;
            }
            else
            {
                Done();
            }
        }

        #region start UpdateVersion
        /// <summary>
        /// Progress is reported before each load. For three assets, this gives (0,3), (1,3), (2,3),
        /// and then Done after the third load.
        /// </summary>
        void Preload()
        {
            if (!AssetMgr.useUpdate)
            {
                Done();
                return;
            }
            OnProgress(_preloadInde, _preloadCount);
            string assetPath = _comFiles[_preloadInde];
            
            var obj = AssetMgr.instance.GetAsset<UnityEngine.Object>(assetPath, AssetType.def, false);
            // Loading and then unloading warms whatever AssetMgr keeps. Assets that AssetConst
            // marks as unloadable are released right away.
            if (AssetConst.CanUnLoadAsset(assetPath))
            {
                AssetMgr.instance.UnLoadAsset(assetPath, false, 1);
            }
            _preloadInde++;
            if (_preloadInde == _preloadCount)
            {
                _comFiles = null;
                Done();
            }
        }
        #endregion

        /// <summary>
        /// onComplete fires once, and then the callbacks are dropped, so any later event reaches no
        /// listener. onSplitComplete is not dropped here.
        /// </summary>
        void Done()
        {
            state = UpdateState.done;

            if (onComplete != null) onComplete();
            onComplete = null;
            onProcess = null;
            onState = null;
            onError = null;
            onCheckedUpdate = null;
            onAppUpdate = null;
        }
        #endregion

        /// <summary>
        /// Matches the extension-less path form that AddNewVersion stores.
        /// </summary>
        public bool HasUpdate(string subPath)
        {
            return _updateVersion.Contains(subPath);
        }

        public AssetBundle GetUpdateAssets<T>(string subPath, AssetType type) where T : UnityEngine.Object
        {
            if (!HasUpdate(subPath))
            {
                return null;
            }
            AssetBundle ab = CreateFromCache(subPath);
            return ab;
        }

        /// <summary>
        /// Looks only in the local cache, under subPath plus ".unity3d". A missing file is logged
        /// and gives null.
        /// </summary>
        public AssetBundle CreateFromCache(string subPath)
        {
            string path = string.Format(stringFormat3, AssetConst.localCacheURI, subPath, ".unity3d");
            if (!FileTool.IsExistFile(path))
            {
                Debugger.LogError("createFromCache not found:{0}", path);
                return null;
            }
            return AssetBundle.CreateFromFile(path);
        }

        /// <summary>
        /// Returns only the cache directory URI, not a full file path, and null when the path has
        /// no patch.
        /// </summary>
        public string GetUpdateAssetsPath(string subPath)
        {
            if (!HasUpdate(subPath))
            {
                return null;
            }
            return AssetConst.www_localCacheURI;
        }

        /// <summary>
        /// Returns false, without calling cb, when the path has no patch.
        /// </summary>
        public bool GetUpdateAssetsAsycn<T>(string subPath, AssetType type, System.Action<AssetBundle, T> cb, System.Action<float> progress = null) where T : UnityEngine.Object 
        {
            if (!HasUpdate(subPath))
            {
                return false;
            }
            GetAssetAsycn<T>(subPath, AssetConst.www_localCacheURI, type, cb, progress);

            return true;
        }

        public void GetStreamAssetAsycn<T>(string subPath, AssetType type, System.Action<AssetBundle, T> cb, System.Action<float> progress = null) where T : UnityEngine.Object
        {
            GetAssetAsycn<T>(subPath, AssetConst.www_localStreamURI, type, cb, progress);
        }


        void GetAssetAsycn<T>(string subPath, string dir, AssetType type, System.Action<AssetBundle, T> cb, System.Action<float> progress = null) where T : UnityEngine.Object
        {
            string url = string.Format(stringFormat3, dir, subPath, ".unity3d");
        }

        /// <summary>
        /// onState is cleared before the state reset, so the switch to none is not reported to
        /// anyone.
        /// </summary>
        public void Clear()
        {
            onState = null;
            onProcess = null;
            onComplete = null;
            onSplitComplete = null;
            onError = null;
            onCheckedUpdate = null;
            _updateVersion.Clear();
            _newVersion.Clear();
            _www = null;
            if (_appspiltloader != null)
            {
                _appspiltloader.Clear();
            }
            _appspiltloader = null;
            if (_loader != null)
            {
                _loader.Clear();
            }
            _loader = null;
            state = UpdateState.none;
        }

        /// <summary>
        /// InitLocalVer must run first, because it loads installVD, which InitAppSplitLoaded reads.
        /// </summary>
        public void Init()
        {
            state = UpdateState.none;
            InitLocalVer();
            InitAppSplitLoaded();
        }

        /// <summary>
        /// The none, wait, done and error states do no work here. The flow stays paused until a
        /// public method or a callback moves it on.
        /// </summary>
        public void Step()
        {
            switch (_state)
            {
                case UpdateState.checkServerDeliver:
                    _CheckServerDeliverState();
                    break;
                case UpdateState.check:
                    VersionHandler();
                    break;
                case UpdateState.load:
                    if (_loader != null)
                    {
                        _loader.Step();
                    }
                    break;
                case UpdateState.code:
                    CodeHandler();
                    break;
                case UpdateState.preload:
                    Preload();
                    break;
                case UpdateState.deCodeApp:
                    _decodeApp.Update();
                    break;
                case UpdateState.loadAppSplit:
                    AppSplitLoading();
                    break;
                case UpdateState.deCodeAppSplit:
                    AppSplitComplete();
                    break;
                default:
                    break;
            }
        }
    }
}
