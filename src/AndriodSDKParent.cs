/*
 * Implements the SDKParent platform hooks for Android by calling methods on the current Unity
 * activity through JNI, and finds a writable directory for game files. The activity object is
 * fetched on first use and cached, and every instance call goes through it, so the Java side must
 * expose each method name used here. On mobile data, signal strength comes from a value the native
 * side pushes in through OnSignalStrengthsChanged, and it stays cached until the next push. The
 * static path members build candidate directories and keep only those that exist and pass a test
 * write. They cache the resulting list once, so later file lookups search it in priority order.
 */
using UnityEngine;
using System.Collections.Generic;

public class AndriodSDKParent : SDKParent {
    /// <summary>
    /// Filled by the first read of javaObject and reused for every later JNI call.
    /// </summary>
    private AndroidJavaObject _javaObject;
    /// <summary>
    /// Holds the last strength pushed by the native side, and stays -1 until the first value that
    /// parses.
    /// </summary>
    private int _netStrength = -1;

    /// <summary>
    /// Built once by persistentDataPaths and kept for the rest of the process, so storage that
    /// becomes available later is never added.
    /// </summary>
    private static string[] _persistentDataPaths;
    /// <summary>
    /// Cached only once a non-empty package name has been read, so an empty result is fetched again
    /// on the next read.
    /// </summary>
    private static string _bundleName;

    public AndroidJavaObject javaObject {
        get {
            // Resolves UnityPlayer.currentActivity. The AndroidJavaClass wrapper is disposed by
            // the using block, but the activity object itself is kept.
            if (_javaObject == null) {
                using (var jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
                    _javaObject = jc.GetStatic<AndroidJavaObject>("currentActivity");
                }
            }
            return _javaObject;
        }
    }


    public override void Init(string callBackObjectName) {
        // Hands the Java side the callback GameObject name together with the fixed method name
        // "OnMessage".
        javaObject.Call("initCallBackGameObject", callBackObjectName, "OnMessage");
    }


    public int netStrength {
        get {
            return _netStrength;
        }
    }

    /// <summary>
    /// Text that doesn't parse leaves the previous strength in place. Fractions are truncated by
    /// the int cast, so "3.7" stores 3.
    /// </summary>
    public sealed override void OnSignalStrengthsChanged(string s) {
        
        float result = -1;
        if (float.TryParse(s, out result)) {
            _netStrength = (int)result;
        }
    }


    /// <summary>
    /// Reads the kernel battery capacity file when it exists and otherwise asks the activity. Any
    /// exception, including non-numeric file text, gives -1, and the starting value of 100 is
    /// always overwritten.
    /// </summary>
    public sealed override float GetBatteryLevel() {
        try {
            string capacityFile = "/sys/class/power_supply/battery/capacity";
            float result = 100;
            if (System.IO.File.Exists(capacityFile)) {
                result = float.Parse(System.IO.File.ReadAllText(capacityFile));
            } else {
				
                result = javaObject.Call<float>("GetBatteryLevel");
            }
            return result;
        } catch (System.Exception) {
        }
        return -1;
    }


    /// <summary>
    /// Picks a source by reachability: 0 when offline, the cached pushed value on carrier data, and
    /// the activity's GetSignalStrength on a local network. On carrier data this stays -1 until
    /// OnSignalStrengthsChanged has delivered a value.
    /// </summary>
    public sealed override float GetSignalStrength() {
        
        float result = -1;

        if (Application.internetReachability == NetworkReachability.NotReachable) {
            result = 0;
        } else if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork) {
            result = netStrength;
        }         else if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork) {
            result = javaObject.Call<float>("GetSignalStrength");
        }

        return result;
    }

    public sealed override string GetCpuInfo() {
        try {
            // A failed JNI call gives "error" rather than an exception.
            return javaObject.Call<string>("GetCpuInfo");
        } catch (System.Exception) {
        }
        return "error";
    }


    public override string CallStringMethod (string className, string methodName, string json)
    {
        // Passes the class name, method name and JSON payload to the activity's callStringMethod
        // and returns its string as is.
        return javaObject.Call<string> ("callStringMethod", className, methodName, json);
    }

    public override void CopyTextToClipboard(string str) {
		javaObject.Call ("CopyTextToClipboard", str);
	}	

    /// <summary>
    /// 判断目录是否可写
    /// </summary>
    /// <param name="path">路径</param>
    /// <returns></returns>
    public static bool IsDirectoryWritable(string path) {
        // Tests writability by creating and then deleting a randomly named file. A missing
        // directory gives false without a test, and any exception during create or delete also
        // counts as not writable.
        try {
            //如果不存在.返回false
            if (!System.IO.Directory.Exists(path)) {
                return false;
            }

            //获取一个随机文件名
            string file = System.IO.Path.Combine(path, System.IO.Path.GetRandomFileName());

            using (System.IO.FileStream fs = System.IO.File.Create(file, 1)) {
                //允许在 File 对象上执行 IDisposable.Dispose，
                //并且 File 对象自身将被释放But此时已关闭。
            };

            //请删除先前打开的临时文件
            System.IO.File.Delete(file);

            return true;
        } catch {
            return false;
        }
    }

    /// <summary>
    /// 获取数据目录
    /// </summary>
    /// <param name="components">地址合并路径</param>
    /// <returns></returns>
    static string GetPersistentDataPath(params string[] components) {
        try {
            // Joins the components with the separator and adds a leading one, so ("data", "data",
            // pkg, "files") becomes "/data/data/pkg/files".
            string path = System.IO.Path.DirectorySeparatorChar
                + string.Join(string.Empty + System.IO.Path.DirectorySeparatorChar, components);

            // Only the last level is ever created: a candidate whose parent is missing is rejected
            // instead of having the whole chain built.
            if (!System.IO.Directory.GetParent(path).Exists) {
                return null;
            }

            if (!System.IO.Directory.Exists(path)) {
                Debug.Log("creating directory: " + path);
                System.IO.Directory.CreateDirectory(path);
            }

            if (!IsDirectoryWritable(path)) {
                Debug.LogWarning("persistent data path not writable: " + path);
                return null;
            }

            return path;
        } catch (System.Exception ex) {
            Debug.LogException(ex);
            return null;
        }
    }
    /// <summary>
    /// 获取我们游戏包信息，路径信息
    /// </summary>
    public static string bundleName {
        get {
            // Each of the three JNI objects is disposed; only the package name string is kept.
            if (string.IsNullOrEmpty(_bundleName)) {
                using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
                    using (AndroidJavaObject applicationContext = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
                        using (AndroidJavaObject context = applicationContext.Call<AndroidJavaObject>("getApplicationContext")) {
                            _bundleName = context.Call<string>("getPackageName");
                        }
                    }
                }
            }
            return _bundleName;
        }
    }
    /// <summary>
    /// 获取游戏内部储存
    /// </summary>
    public static string persistentDataPathInternal {
        get {
            // In the editor, or when not playing, Unity's own path is returned without touching
            // JNI.
            if (Application.isEditor || !Application.isPlaying) {
                return Application.persistentDataPath;
            }

            // Because path starts empty, the first candidate is always tried; each later one runs
            // only when the previous one gave null.
            string path = string.Empty;
            if (string.IsNullOrEmpty(path)) {
                path = GetPersistentDataPath("storage", "emulated", "0", "Android", "data", bundleName, "files");
            }

            if (string.IsNullOrEmpty(path)) {
                path = GetPersistentDataPath("data", "data", bundleName, "files");
            }

            return path;
        }
    }
    /// <summary>
    /// 获取外部储存目录
    /// </summary>
    public static string persistentDataPathExternal {
        get {
            // Gives null in the editor, so persistentDataPaths adds no external entry there.
            if (Application.isEditor || !Application.isPlaying) {
                return null;
            }
            string path = string.Empty;

            if (string.IsNullOrEmpty(path)) {
                // Candidates are tried in this order: sdcard0, then sdcard1, then the mnt sdcard
                // path; the first usable one wins.
                path = GetPersistentDataPath("storage", "sdcard0", "Android", "data", bundleName, "files");
            }

            if (string.IsNullOrEmpty(path)) {
                path = GetPersistentDataPath("storage", "sdcard1", "Android", "data", bundleName, "files");
            }

            if (string.IsNullOrEmpty(path)) {
                path = GetPersistentDataPath("mnt", "sdcard", "Android", "data", bundleName, "files");
            }
            return path;
        }
    }
    /// <summary>
    /// 获取所有数据目录
    /// </summary>
    public static string[] persistentDataPaths {
        get {
            // The insertion order sets the priority: internal first, then external, then Unity's
            // persistentDataPath, which is added only if it isn't already in the list.
            if (_persistentDataPaths == null) {
                List<string> paths = new List<string>();

                if (!string.IsNullOrEmpty(persistentDataPathInternal)) {
                    paths.Add(persistentDataPathInternal);
                }

                if (!string.IsNullOrEmpty(persistentDataPathExternal)) {
                    paths.Add(persistentDataPathExternal);
                }

                if (!string.IsNullOrEmpty(Application.persistentDataPath) && !paths.Contains(Application.persistentDataPath)) {
                    paths.Add(Application.persistentDataPath);
                }

                _persistentDataPaths = paths.ToArray();
            }
            return _persistentDataPaths;
        }
    }
    /// <summary>
    /// 获取存储路径万能判断
    /// </summary>
    public static string persistentDataPath {
        get {
            // Gives null when no candidate survived the checks.
            return persistentDataPaths.Length > 0 ? persistentDataPaths[0] : null;
        }
    }


    /// <summary>
    /// 获取储存文件下的路径
    /// </summary>
    /// <param name="relativePath"></param>
    /// <returns></returns>
    public static string GetPersistentFile(string relativePath) {
        // Searches the directories in priority order and returns the combined path for the first
        // one that holds the file. Empty input, or no match, gives null.
        if (string.IsNullOrEmpty(relativePath)) {
            return null;
        }
        var paths = persistentDataPaths;
        for (int i = 0; i < paths.Length; i++) {
            if (FileExists(paths[i], relativePath)) {
                return System.IO.Path.Combine(paths[i], relativePath);
            }
        }
        return null;
    }

    /// <summary>
    /// 判断目录是否存在和文件
    /// </summary>
    /// <param name="path"></param>
    /// <param name="relativePath"></param>
    /// <returns></returns>
    public static bool FileExists(string path, string relativePath) {
        // The directory check comes first, so the file check never runs for a missing root.
        return System.IO.Directory.Exists(path) && System.IO.File.Exists(System.IO.Path.Combine(path, relativePath));
    }
}
