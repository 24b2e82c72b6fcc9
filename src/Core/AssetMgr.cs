/*
 * Caches loaded Unity assets by path with reference counts, and loads missing ones either
 * synchronously or through queued async requests that Step advances each frame. GetAsset and
 * GetAssetAsync pick a source by mode: update bundles, Resources objects, bundle bytes stored in
 * Resources, or .unity3d files in the local cache or streaming folder. Finished loads enter
 * _assets through UpdateAsset, and UnLoadAsset releases references until an entry is removed and
 * its bundle destroyed. Concurrent async requests for one path share a single LoadInfo whose
 * callbacks all fire from onDone. Async loads, staged bundle cleanup and deferred garbage
 * collection advance only when Step is called.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using LuaInterface;

namespace Core {
    public class AssetMgr : IClear {
        /// <summary>
        /// When true, loads go through the update store or bundle files instead of plain Resources
        /// objects.
        /// </summary>
        public static bool useUpdate = false;
        /// <summary>
        /// When set, plain Resources loads are also cached in _assets, and a forced GC_ing logs the
        /// cache contents.
        /// </summary>
        public static bool debugFlg = Logger.isDebugBuild;
        
        /// <summary>
        /// Time of the last real unload pass; GC_ing skips a non-forced pass that comes within 2
        /// seconds of it.
        /// </summary>
        public float _lastUnloadTime;
        /// <summary>
        /// Paths of the scene bundle and its group bundle set by LoadUpdateScene or
        /// LoadUpdateSceneEx, and read by DestroyLastScene and CleanSceneBundle.
        /// </summary>
        public string _lastBundleLevel;
        public string _lastBundleLevelGroup;
        /// <summary>
        /// Countdown set by GC and decremented in Step; the pass runs when it reaches zero, so
        /// collection happens on the next Step rather than at the GC call.
        /// </summary>
        public int gcFlg;
        /// <summary>
        /// When set, every requested path is recorded once in useAssets, which is kept sorted.
        /// </summary>
        public bool printUseAssets;
        public static readonly AssetMgr instance = new AssetMgr();
        /// <summary>
        /// Cache keyed by asset path; each entry's cite counts outstanding references.
        /// </summary>
        private Dictionary<string, AssetInfo> _assets = new Dictionary<string, AssetInfo>();
        public string _sceneDir = null;
        /// <summary>
        /// Objects kept across scene loads, keyed by a name that must be unique.
        /// </summary>
        public IDictionary<string, UnityEngine.Object> _resdientObjects = new Dictionary<string, UnityEngine.Object>();
        /// <summary>
        /// Entries waiting for staged bundle destruction in CheckClearMirror.
        /// </summary>
        private List<AssetInfo> _bundleHandleWaits = new List<AssetInfo>();

        //path==>LoadInfo
        private Dictionary<string, LoadInfo> _loadingInfo = new Dictionary<string, LoadInfo>();

        private List<string> useAssets = new List<string>();
        /// <summary>
        /// Paths that failed to load; both getters return at once for them until ClearNotExistFiles
        /// or Clear empties the list.
        /// </summary>
        private List<string> notExistFiles = new List<string>();
        public AssetMgr() {
            _sceneDir = AssetConst.GetAssetDir(AssetType.scene);
        }
        public int loadingCount { get { return _loadingInfo.Count; } }
        public void ClearNotExistFiles() {
            notExistFiles.Clear();
        }
        /// <summary>
        /// Returns the cached object or loads it synchronously. A cache hit counts one more
        /// reference, and a fresh load is cached with one reference, except plain Resources loads
        /// outside debug mode, which are returned uncached. Paths listed as missing return null.
        /// </summary>
        public T GetAsset<T>(string path, AssetType type, bool isPack = false) where T : UnityEngine.Object{
            if( notExistFiles.Contains(path) ){
                return null;
            }
            if ( printUseAssets && !useAssets.Contains(path) ){
                useAssets.Add(path);
                useAssets.Sort();
            }
            // The asset type used in every branch below is derived from the path.
            AssetType t = AssetConst.GetAssetType(path);
            AssetInfo ainfo = GetAssetIn(path);
            // For pack bundles a cache hit yields null rather than an object, after the lookup has
            // already counted a reference.
            if (isPack || AssetConst.IsPackBundle(t)) {
                if (ainfo != null)
                    return null;
            }
            // A cached entry whose object is not a T counts as a miss and is loaded again;
            // UpdateAsset then only adds a reference to the existing entry.
            T res = (ainfo != null) ? ainfo.obj as T : null;
            if (res == null) {
                // In update mode a miss in the update store falls to the bundle-bytes or file
                // branches; outside update mode ab is null and plain Resources is used.
                AssetBundle ab = useUpdate?VersionMgr.instance.GetUpdateAssets<T>(path, t):null;
                if (ab != null) {
                    res = ab.mainAsset as T;
                    UpdateAsset(path, ab, res, t);
                } else if(!useUpdate){//Resources
                    res = Resources.Load<T>(path);
                    // Outside debug builds these objects get no cache entry, so UnLoadAsset has
                    // nothing to release for them.
                    if(debugFlg && res!=null){
                        UpdateAsset(path, null, res, t);
                    }
                    if(res==null){
                        Debugger.LogError("getAsset Resources not load:type={0},path={1},resType={2}", t, path, typeof(T));
                        if( !notExistFiles.Contains(path) ){
                            notExistFiles.Add(path);
                        }
                    }
                }else if( AssetConst.InResoures(t) ){//Resources
                    // The TextAsset holds a whole bundle as bytes; it is unloaded once the bytes
                    // are copied out, and the bundle is opened from memory.
                    TextAsset text = Resources.Load<TextAsset>(path);
                    byte[] bytes = (text!=null)?text.bytes:null;
                    if(text!=null) Resources.UnloadAsset(text);
                    
                    AssetBundle newab = (bytes!=null)? AssetBundle.CreateFromMemoryImmediate(bytes):null;
                    if (newab != null) {
                        res = newab.mainAsset as T;
                        UpdateAsset(path, newab, res, t);
                    } else {
                        Debugger.LogError("getAsset not find:type={0},path={1},ta={2},bytes={3},ab={4},resType={5}", t, path, text, bytes, newab, typeof(T));
                        if( !notExistFiles.Contains(path) ){
                            notExistFiles.Add(path);
                        }
                    }
                    text = null;
                    bytes = null;
                }else{
                    // The cache file is localCacheURI + path + ".unity3d"; the streaming folder is
                    // tried only when that file is absent and VersionMgr.IsReadStreaming is set.
                    string fileName = string.Format("{0}{1}{2}", AssetConst.localCacheURI, path, ".unity3d");
                    AssetBundle newab = null;
                    if (System.IO.File.Exists(fileName)) {
                        newab = AssetBundle.CreateFromFile(fileName);
                    } else if (VersionMgr.IsReadStreaming) {
                        fileName = string.Format("{0}{1}{2}", AssetConst.localStreamURI, path, ".unity3d");
                        newab = AssetBundle.CreateFromFile(fileName);
                    }
                    if (newab != null) {
                        res = newab.mainAsset as T;
                        UpdateAsset(path, newab, res, t);
                    } else {
                        Debugger.LogError("getAsset not find:type={0},path={1},fn={2},res={3},ab={4},resType={5}", t, path, fileName, res, newab, typeof(T));
                        if( !notExistFiles.Contains(path) ){
                            notExistFiles.Add(path);
                        }
                    }
                }
            }

            return res;
        }
        //异步加载
        public void GetAssetAsync<T>(string path, AssetType type, Action<T> cb, Action<float> progress = null, bool isPack = false, int uid = -1) where T : UnityEngine.Object {
            if (notExistFiles.Contains(path))
            {
                return;
            }
            if (printUseAssets && !useAssets.Contains(path))
            {
                useAssets.Add(path);
                useAssets.Sort();
            }	
			AssetType t = AssetConst.GetAssetType(path);
            AssetInfo assetInfo = GetAssetIn(path);
            if (isPack || AssetConst.IsPackBundle(t)) {
                if (assetInfo != null) {
                    if (cb != null)
                        cb(null);
                    return;
                }
            }
			T res = (assetInfo != null) ? assetInfo.obj as T : null;
            if (res == null) {
                // err is overwritten below with a message naming the chosen source; this default
                // text remains only when the path joins a load already under way.
                string err = "repeat load _____:type={0},path={1},resType={2}";
                LoadInfo _loadInfo = null;
                // Runs once per waiting caller from onDone. Each success goes through UpdateAsset,
                // so every caller, removed ones included, adds one reference; removed callers are
                // counted in removeCount so onDone can release those references. Scene loads
                // succeed on the bundle alone and are cached with a null object.
                Action<AssetBundle, UnityEngine.Object> acb = (ab, obj) => {
                    bool isNotify = false;
                    if (t == AssetType.scene) {
                        if (ab != null) {
                            isNotify = true;
                            UpdateAsset(path, ab, res, t);
                        } else {
                            Debugger.LogError(err, t, path, typeof(T));
                            if(!notExistFiles.Contains(path)){
                                notExistFiles.Add(path);
                            }
                        }
                    } else if (ab != null || obj != null) {
                        res = obj as T;
                        UpdateAsset(path, ab, res, t);
                        isNotify = true;
                    } else {
                        Debugger.LogError(err, t, path, typeof(T));
                        if(!notExistFiles.Contains(path)){
                            notExistFiles.Add(path);
                        }
                    }
                    // _loadInfo is captured by the closure and assigned below, before onDone can
                    // run.
                    if (_loadInfo != null) {
                        if (_loadInfo.NeedCallback(uid)) {
                            if (cb != null)
                                cb(res);
                        } else if (isNotify){
                            _loadInfo.removeCount++;
                        }
                    }
                };
                // Example: two calls for the same path in one frame; the first creates the
                // LoadInfo and its request, the second only appends its callback, and both
                // callbacks run from one onDone.
                _loadingInfo.TryGetValue(path, out _loadInfo);
                if (_loadInfo == null) {
                    _loadInfo = new LoadInfo();
                    //优先LocalUpdateCache
                    string updateUrl = useUpdate?VersionMgr.instance.GetUpdateAssetsPath(path):null;
                    _loadInfo.path = path;
                    // The update folder URL wins when present; the file requested is updateUrl +
                    // path + ".unity3d".
                    if (updateUrl != null) {
                        err = "GetUpdateAssetsAsycn not found:type={0},path={1},resType={2}";
                        string fileName = string.Format("{0}{1}{2}", updateUrl, path, ".unity3d");
                        _loadInfo.isTextAsset = false;
                        _loadInfo.www = new WWW(fileName);
                     } else if(!useUpdate || AssetConst.InResoures(t)){//Resources
                        err = "Resources.LoadAsync not found:type={0},path={1},resType={2}";
                        // In update mode the file holds bundle bytes as text, which onDone opens.
                        _loadInfo.isTextAsset = useUpdate;
                        _loadInfo.rr = useUpdate ? Resources.LoadAsync<TextAsset>(path) : Resources.LoadAsync<T>(path);
                        // Activation stays allowed: a request held back never reports done, and
                        // onDone waits for done.
                        _loadInfo.rr.allowSceneActivation = true;
                    }else{//streamingAssets
                        err = "www_localCacheURI not found:type={0},path={1},resType={2}";
                        string www_url = AssetConst.www_localCacheURI;
                        // The cache folder is preferred; the streaming folder is used when reading
                        // streaming is enabled and the cache file is absent.
                        if (VersionMgr.IsReadStreaming && !System.IO.File.Exists(AssetConst.localCacheURI + path + ".unity3d"))
                            www_url = AssetConst.www_localStreamURI;
                        string fileName = string.Format("{0}{1}{2}", www_url, path, ".unity3d");
                        _loadInfo.isTextAsset = false;//AssetBundle
                        _loadInfo.www = new WWW(fileName);
                    }
                    _loadInfo.AddCallback(acb, uid);
                    _loadInfo.progress = progress;
                    // Adding the entry to _loadingInfo is what lets AsyncLoadHandler step this
                    // request; the progress callback is the first caller's only.
                    _loadingInfo.Add(path, _loadInfo);

                } else {
                    _loadInfo.AddCallback(acb, uid);
                }
            } else {
                //等同同步load
                if (cb != null)
                    cb(res);
            }
        }
        /// <summary>
        /// Marks one callback with this uid in every pending load so it is skipped; its reference
        /// is released later in onDone. A uid of -1 is ignored.
        /// </summary>
        public void RemoveAsync(int uid) {
            foreach (var loadInfo in _loadingInfo.Values) {
                loadInfo.RemoveCallback(uid);
            }
        }
        public void GetStreamAssetAsycn<T>(string subPath, AssetType type, Action<T> cb, Action<float> progress = null) where T : UnityEngine.Object {
        }
        /// <summary>
        /// Every successful lookup counts a reference, so callers that only peek still change cite.
        /// </summary>
        private AssetInfo GetAssetIn( string path) {
            AssetInfo info = null;
            _assets.TryGetValue(path, out info);
            if (info != null) {
                info.cite++;
            }
            return info;
        }
        //缓存info
        public void UpdateAsset(string path, AssetBundle ab, UnityEngine.Object obj, AssetType t) {
            AssetInfo info = null;
            _assets.TryGetValue(path, out info);
            if (info == null) {
                info = ObjectPool.GetInstance<AssetInfo>(null);
                info.ab = ab;
                info.obj = obj;
                info.type = t;
                _assets.Add(path, info);
            }
            info.cite++;
        }
        /// <summary>
        /// Reads the bundle without counting a reference; null when the path is not cached.
        /// </summary>
        public AssetBundle GetAssetsAB( string path) {
            AssetInfo info = null;
            _assets.TryGetValue(path, out info);
            if (info != null) {
                return info.ab;
            }
            return null;
        }
        /// <summary>
        /// Works on a copy of the keys, so callbacks run from onDone may start new loads without
        /// disturbing the loop; those are stepped on the next call. A finished entry is removed
        /// before onDone, so a callback asking for the same path starts a new load instead of
        /// joining the finished one.
        /// </summary>
        public void AsyncLoadHandler() {
            int c = _loadingInfo.Count;
            if (c < 1)
            {
                return;
            }
            List<string> keys = new List<string>(_loadingInfo.Keys);
            string key = null;
            for (int i = 0; i < c; i++)
            {
                key = keys[i];
                LoadInfo info = _loadingInfo[key];
                info.Step();
                if (info.isDone)
                {
                    _loadingInfo.Remove(key);
                    info.onDone();
                }
            }
        }

        /// <summary>
        /// Drops all pending loads without running any of their callbacks.
        /// </summary>
        public void ClearLoaders() {
            int c = _loadingInfo.Count;
            if (c < 1) {
                return;
            }
            foreach (var info in _loadingInfo.Values) {
                info.Clear();
            }
            _loadingInfo.Clear();
        }
        /// <summary>
        /// Keeps the loads running but marks every tracked callback as removed; callbacks
        /// registered with uid -1 still run.
        /// </summary>
        public void ClearLoadersCallback() {
            int c = _loadingInfo.Count;
            if (c < 1) {
                return;
            }
            foreach (var info in _loadingInfo.Values) {
                info.ClearAllCallback();
            }
        }

        /// <summary>
        /// Walks backwards so RemoveAt keeps the remaining indices valid, and drops entries already
        /// gone from _assets. Lua and terrain bundles are fully destroyed on the first pass. Scene,
        /// texture, sound and anim entries advance createStep once per call until it equals 2, so
        /// starting from 0 their bundles are unloaded, with objects kept, on the third call.
        /// </summary>
        public void CheckClearMirror() {
            if (_bundleHandleWaits.Count > 0) {
                for (int i = _bundleHandleWaits.Count - 1; i > -1; i--) {
                    AssetInfo info = _bundleHandleWaits[i];
                    //res没了
                    if (!_assets.ContainsValue(info)) {
                        _bundleHandleWaits.RemoveAt(i);
                    } else {
                        AssetBundle ab = info.ab;
                        int createStep = -1;
                        switch (info.type) {
                            case AssetType.lua:
                            case AssetType.terrain:
                                _bundleHandleWaits.RemoveAt(i);
                                info.DestroyBundle(true);
                                continue;
                            case AssetType.scene:
                            case AssetType.texture:
                            case AssetType.sound:
                            case AssetType.anim:
                                createStep = 2;
                                break;
                            default:
                                createStep = -1;
                                break;
                        }
                        if (info.createStep == createStep) {
                            _bundleHandleWaits.RemoveAt(i);
                            info.DestroyBundle(false);
                        } else {
                            info.createStep++;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// With full, num references are released; at zero or below the entry is removed and
        /// unloaded, unless the path is in stayMemery, which keeps it cached. Without full, only
        /// the bundle is unloaded, objects loaded from it stay, and cite is untouched. Example:
        /// cite 3 and num 2 leave 1, so the entry stays.
        /// </summary>
        public void UnLoadAsset( string path, bool full, int num=1) {
            if (string.IsNullOrEmpty(path))
                return;
            AssetInfo info = null;
            _assets.TryGetValue(path, out info);
            if (info != null) {
                if (full) {
                    info.cite -= num;
                    if (info.cite <= 0 && !AssetConst.stayMemery.Contains(path)) {
                        _assets.Remove(path);
                        UnloadAsset(info, true);
                    }
                } else {
                    info.DestroyBundle(false);
                }
            }
        }

        /// <summary>
        /// Pairs full bundle destruction with returning the AssetInfo to the pool; callers remove
        /// it from _assets themselves.
        /// </summary>
        private void UnloadAsset(AssetInfo info, bool full) {
            info.DestroyBundle(full);
            ObjectPool.ReturnInstance<AssetInfo>(info, null);
        }
        /// <summary>
        /// Ignores reference counts and stayMemery; the dictionary is cleared after the loop, since
        /// removing entries while enumerating it would throw.
        /// </summary>
        public void UnloadAll() {
            foreach (var info in _assets.Values) {
                UnloadAsset(info,true);
            }
            _assets.Clear();
        }
        /// <summary>
        /// Only schedules a pass; the next Step calls GC_ing without force, so the 2-second spacing
        /// still applies.
        /// </summary>
        public void GC(bool force=false) {
            gcFlg = 1;
        }
        public void GC_ing( bool force = false) {
            float now = Time.realtimeSinceStartup;
            // Example: last pass at 10.0 s and now 11.5 s gives 1.5, below 2, so the call returns
            // without unloading.
            if (!force && (now - _lastUnloadTime) < 2) {

                return;

            }
            Resources.UnloadUnusedAssets();
            System.GC.Collect();
            _lastUnloadTime = now;
            if (force && debugFlg)
                Debugger.Log(GetCacheInfo());
        }
        public string GetCacheInfo() {
            var sb = new System.Text.StringBuilder();
            foreach (var kv in _assets) {
                sb.Append(kv.Key).Append(':').Append(kv.Value).Append('\n');
            }
            return sb.ToString();
        }
        public bool HasSceneUpdate(string level) {
            return VersionMgr.instance.HasUpdate(_sceneDir+level);
        }
        public void LoadUpdateScene(string level, Action<float> onProgress, Action<UnityEngine.Object> onCompleted) {
            _lastBundleLevel = _sceneDir + level;
            // The group bundle path repeats the group name: sceneDir + g + "/" + g.
            string g = AssetConst.GetSceneCom(AssetConst.GetSceneGroup(level));
            _lastBundleLevelGroup = string.Format("{0}{1}/{2}", _sceneDir,g,g);
            // The group bundle loads first, and the level is requested only from its callback.
            // Progress maps the group to 0 to 0.5 and the level to 0.5 to 1, so a level progress
            // of 0.4 reports 0.7.
            GetAssetAsync<UnityEngine.Object>(_lastBundleLevelGroup, AssetType.scene, (obj) => {
                GetAssetAsync<UnityEngine.Object>(_lastBundleLevel, AssetType.scene, onCompleted, (pre) => {
                    if (onProgress != null)
                        onProgress(0.5f+pre * 0.5f);
                });
            }, (pre) => {
                if (onProgress != null)
                    onProgress(pre * 0.5f);
            });
         }
        /// <summary>
        /// Synchronous form of LoadUpdateScene: the group result is discarded, only the level
        /// object reaches onCompleted, and both paths gain a reference.
        /// </summary>
        public void LoadUpdateSceneEx(string level, Action<float> onProgress, Action<UnityEngine.Object> onCompleted) {
            _lastBundleLevel = _sceneDir + level;
            string g = AssetConst.GetSceneCom(AssetConst.GetSceneGroup(level));
            _lastBundleLevelGroup = string.Format("{0}{1}/{2}", _sceneDir, g, g);
            GetAsset<UnityEngine.Object>(_lastBundleLevelGroup, AssetType.scene);
            var l = GetAsset<UnityEngine.Object>(_lastBundleLevel, AssetType.scene);
            if (onCompleted != null)
                onCompleted(l);
        }
        /// <summary>
        /// Releases one reference on each bundle and forgets the names; a null or empty level name
        /// means no scene is recorded.
        /// </summary>
        public void DestroyLastScene() {
            if (!string.IsNullOrEmpty(_lastBundleLevel)) {

                UnLoadAsset(_lastBundleLevel, true);
                UnLoadAsset(_lastBundleLevelGroup, true);
                _lastBundleLevel = null;
                _lastBundleLevelGroup = null;
            }
        }
        public void DestroyScene(string bundleLevel,string bundleLevelGroup) {
                UnLoadAsset(bundleLevel, true);
                UnLoadAsset(bundleLevelGroup, true);
        }
        public string GetSceneLevel() {
            return _lastBundleLevel;
        }
        public string GetSceneLevelGroup() {
            return _lastBundleLevelGroup;
        }
        /// <summary>
        /// Unloads the two bundles but keeps their loaded objects and cache entries, and keeps the
        /// names for DestroyLastScene.
        /// </summary>
        public void CleanSceneBundle() {
            if (!string.IsNullOrEmpty(_lastBundleLevel)) {
                UnLoadAsset(_lastBundleLevel, false);
                UnLoadAsset(_lastBundleLevelGroup,false);
            }
        }
        /// <summary>
        /// Returns false for null arguments or an already registered name; otherwise the object
        /// survives scene loads until destroyed through this class.
        /// </summary>
        public bool RegisterDontDestroyObject( string name,UnityEngine.Object o) {
            if (name == null || o == null)
                return false;
            if (_resdientObjects.ContainsKey(name))
                return false;
            UnityEngine.Object.DontDestroyOnLoad(o);
            _resdientObjects.Add(name, o);
            return true;
        }
        public void DestroyDontDestroyObject( string name) {
            if (_resdientObjects.ContainsKey(name)) {
                UnityEngine.Object.Destroy(_resdientObjects[name]);
                _resdientObjects.Remove(name);
            }
        }
        public void DestroyAllDontDestroyObject() {
            if (_resdientObjects.Count > 0) {
                // Values are copied and the map cleared first, so the map is already empty while
                // the objects are destroyed.
                IList<UnityEngine.Object> allObjs = new List<UnityEngine.Object>(_resdientObjects.Values);
                _resdientObjects.Clear();
                foreach (var obj in allObjs) {
                    UnityEngine.Object.Destroy(obj);
                }
                allObjs.Clear();
            }
        }
        /// <summary>
        /// Pending loads are dropped before UnloadAll, and missing-file marks are reset so earlier
        /// failures are tried again; the GC pass runs on the next Step.
        /// </summary>
        public void Clear() {
            Avtar.Clear();
            ObjectPool.Clear();
            Core.Utilities.Resourcer.Clear();
            DestroyAllDontDestroyObject();
            _bundleHandleWaits.Clear();
            ClearLoaders();
            UnloadAll();
            notExistFiles.Clear();
            GC(true);
        }
        public void Init() {
        }
        /// <summary>
        /// Per-frame driver: advances async loads, then staged bundle cleanup, then any scheduled
        /// GC pass.
        /// </summary>
        public void Step() {
            AsyncLoadHandler();
            CheckClearMirror();
            if (gcFlg > 0) {
                if (--gcFlg == 0)
                    GC_ing();
            }
        }
        /// <summary>
        /// One pending load for a path, from either a ResourceRequest (rr) or a WWW; cbs and uids
        /// are parallel lists, each callback at the same index as its uid.
        /// </summary>
        private class LoadInfo : IClear{
            internal string path;
            internal ResourceRequest rr;
            internal bool isTextAsset;
            internal WWW www;
            internal List<Action<AssetBundle, UnityEngine.Object>> cbs = new List<Action<AssetBundle, UnityEngine.Object>>();
            internal List<int> uids = new List<int>();
            internal Action<float> progress;
            internal float lastProgress;
            internal bool isDone;
            /// <summary>
            /// Counts callers whose callback was removed but whose load succeeded; onDone releases
            /// this many references.
            /// </summary>
            public int removeCount = 0;
            public LoadInfo() {
            }
            public void Clear() {
                path = null;
                rr = null;
                www = null;
                cbs.Clear();
                progress = null;
                lastProgress = 0;
                isDone = false;
                uids.Clear();
            }
            public void AddCallback( Action<AssetBundle,UnityEngine.Object> cb,int uid) {
                cbs.Add(cb);
                uids.Add(uid);
            }
            /// <summary>
            /// A callback runs when its uid is -1 or still present in uids.
            /// </summary>
            public bool NeedCallback(int uid) {
                if (uid == -1)
                    return true;
                int n = uids.Count;
                for (int i = n - 1; i >= 0; i--) {
                    if (uids[i] == uid)
                        return true;
                }
                return false;
            }
            /// <summary>
            /// Marks only the last match as -1; with a uid registered twice, one entry remains and
            /// NeedCallback still passes for both callbacks.
            /// </summary>
            public void RemoveCallback(int uid) {
                if (uid == -1)
                    return ;
                int n = uids.Count;
                for (int i = n - 1; i >= 0; i--) {
                    if (uids[i] == uid) {
                        uids[i] = -1;
                        break;
                    }
                }
            }
            public void ClearAllCallback() {
                int n = uids.Count;
                for (int i = n - 1; i >= 0; i--) {
                    uids[i] = -1;
                }
            }
            /// <summary>
            /// Resolves a bundle and object from whichever request was used, then calls every
            /// callback with them. A bundle already cached for the path by another load is reused
            /// instead of opened again, and that lookup counts a reference. A WWW error leaves both
            /// null, so each callback marks the path missing.
            /// </summary>
            public void onDone() {
                AssetBundle ab = null;
                UnityEngine.Object mAssetObject = null;
                if (rr != null) {
                    mAssetObject = rr.asset;
                    rr = null;
                    if (isTextAsset) {
                        TextAsset text = mAssetObject as TextAsset;
                        byte[] bytes = text!=null?text.bytes:null;
                        AssetInfo cached = AssetMgr.instance.GetAssetIn(path);
                        if (cached != null) {
                            ab = cached.ab;
                            mAssetObject = cached.obj;
                        } else {
                            ab = (bytes!=null)? AssetBundle.CreateFromMemoryImmediate(bytes):null;
                            if (ab != null)
                                mAssetObject = ab.mainAsset;
                        }
                        text = null;
                        bytes = null;
                    }
                } else {
                    if (www.error == null) {
                        AssetInfo cached = AssetMgr.instance.GetAssetIn(path);
                        if (cached != null) {
                            ab = cached.ab;
                            mAssetObject = cached.obj;
                        } else {
                            ab = www.assetBundle;
                            if (ab != null)
                                mAssetObject = ab.mainAsset;
                            else
                                Debugger.LogError("LoadInfo.onDone:www.assetBundle err" + www.url);
                        }
                    }
                    www.Dispose();
                    www = null;
                }
                for (int i = 0,n = cbs.Count; i < n; ++i) {
                    // Each callback is guarded so one exception does not stop the remaining ones.
                    try {
                        //最终调用的地方~cb
                        cbs[i](ab, mAssetObject);
                    } catch (Exception ex) {
                        Debugger.LogError(ex);
                    }
                }
                cbs.Clear();
                uids.Clear();
                // The references counted for removed callers are dropped.
                if (removeCount > 0) {
                    AssetMgr.instance.UnLoadAsset(path, true, removeCount);
                }
            }
            /// <summary>
            /// A ResourceRequest takes precedence; a WWW also counts as done once it reports an
            /// error.
            /// </summary>
            public void Step() {
                float p = 0;
                if (rr != null) {
                    if (rr.isDone)
                        isDone = true;
                    else
                        p = rr.progress;
                    updateProgress(p);
                    return;
                }

                if (www != null) {
                    if (www.isDone || www.error != null) {
                        isDone = true;
                    } else {
                        p = www.progress;
                    }
                }
                updateProgress(p);
            }
            public void updateProgress(float p) {
                // Progress is reported only when the value changes.
                if (progress == null|| p == lastProgress)
                    return;
                progress(p);
                lastProgress = p;
            }
        }
        /// <summary>
        /// Pooled cache entry; cite is its reference count and createStep counts CheckClearMirror
        /// passes.
        /// </summary>
        private class AssetInfo : IClear{
            public int cite;
            public AssetBundle ab;
            public UnityEngine.Object obj;
            public AssetType type;
            public int createStep;
            public AssetInfo() {
            }   
            public void Clear() {
                cite = 0;
                obj = null;
                ab = null;
                type = AssetType.def;
                createStep = 0;
            }
            /// <summary>
            /// Unload(false) drops the bundle but keeps objects loaded from it and leaves ab set;
            /// with full, the bundle's objects go too, and a non-GameObject main object is also
            /// passed to Resources.UnloadAsset, which does not accept GameObjects.
            /// </summary>
            public void DestroyBundle(bool full) {
                if (ab != null) {
                    ab.Unload(full);
                    if (full)
                        ab = null;
                }
                if (full && !(obj is GameObject)) {
                    Resources.UnloadAsset(obj);
                }
            }
            public override string ToString() {
                return "[AssetInfo:ab=" + ab + ",obj=" + obj + ",type=" + type+",cite="+cite+ "]";
            }
        }
    }
}
