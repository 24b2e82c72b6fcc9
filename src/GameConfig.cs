/*
 * Holds the game's global settings as a scene component and exposes the first instance through the
 * static instance property. Awake finds the platform entry that matches platformTag, passes its
 * URLs to VersionMgr, builds the id-to-text table for the platform's language and sets the asset
 * flags. For the first instance only, it also records the cache and bundled-asset paths. The URL,
 * SDK and feature properties read that platform entry, and CameraZoom reads and writes the camera
 * fields at run time.
 */
using System;
using System.Collections.Generic;
using Core;
using UnityEngine;
using Debugger = LuaInterface.Debugger;

public class GameConfig : MonoBehaviour
{
    public bool debugFlg = false;
    public bool useLocalAssets = false;
    public bool uasAppSplit = true;

    public Vector2 uiSize;

    public bool useLight = false;

    public bool useSdkToken = false;

    public bool autoLogin = false;

    public string autoOpen = null;

    public int frameRate = 30;

    public int csVersion = 1;
    /// <summary>
    /// Camera values that CameraZoom replaces with saved preferences and gesture results.
    /// </summary>
    public float cameraLensRotation = -45;
    public float cameraAngle = 39f;
    public float cameraOffsetY = 0.64f;
    public float cameraDistance = 12;

    public int maxPlayerCount = 30;

    public LanguageConfigs languageConfig;

    public PlatformDataEnum platformTag;

    /// <summary>
    /// Integer copy of platformTag, set in Awake.
    /// </summary>
    [HideInInspector]
    public int platformTagValue = 0;

    public Logger.LogLevel logLevel = Logger.LogLevel.DEBUG;

    public bool useLog = true;

    private Dictionary<LanguageId, string> _languageDic = new Dictionary<LanguageId, string>();
    private LanguageConfig _curConfig;
    private string _cachePath;
    private string _localAssetsPath;

    private PlatformData _platformData;

    private static GameConfig _instance;

    /// <summary>
    /// Casts the integer straight to the log level enum and applies it to the static Logger as
    /// well.
    /// </summary>
    public void SetLogLevel(int level)
    {
        logLevel = (Logger.LogLevel)level;

        Logger.level = logLevel;
    }

    public static string clientSecret = "YOUR_CLIENT_SECRET";

    /// <summary>
    /// These read through the static instance, not this object, and the login and server list URLs
    /// append fixed paths to host, so host must end with a separator.
    /// </summary>
    public string webUrl
    {
        get
        {
            return instance.platformData.webUrl;
        }
    }

    public string loginUrl
    {
        get
        {
            return instance.platformData.host + "user/login";
        }
    }

    public string serverlistUrl
    {
        get
        {
            return instance.platformData.host + "server/server_list";
        }
    }

    public int platformId
    {
        get
        {
            return (int)platformData.platformId;
        }
    }

    public string cachePath
    {
        get
        {
            return _cachePath;
        }
    }

    public string localAssetsPath
    {
        get
        {
            return _localAssetsPath;
        }
    }

    public string strPlatformId
    {
        get
        {
            return platformData.platformId.ToString();
        }
    }
    /// <summary>
    /// The lookup matches id against platformTag and caches the result; when nothing matches, the
    /// result is null and the search repeats on each read.
    /// </summary>
    [SerializeField]
    public PlatformData platformData
    {
        get
        {
            if (_platformData == null)
            {
                _platformData = System.Array.Find(PlatformDataAll.all, (PlatformData it) => { return it.id == platformTag; });
            }

            return _platformData;
        }
        set
        {
            _platformData = value;
        }
    }

    public string host
    {
        get
        {
            return platformData.host;
        }
    }

    public bool useSdk
    {
        get
        {
            return platformData.useSdk;
        }
    }

    public static GameConfig instance
    {
        get
        {
            return _instance;
        }
    }

    void Awake()
    {
        // These overwrite whatever the inspector set.
        csVersion = 7;
        autoLogin = false;
        autoOpen = null;
        platformTagValue = (int)platformTag;

        Logger.level = logLevel;

        VersionMgr.sourcesUpdateURL = platformData.webUrl;
        VersionMgr.versionFileURL = platformData.versionUrl;

        _curConfig = Array.Find(languageConfig.tpls, (LanguageConfig it) => { return it.language == platformData.language; });

        if (_curConfig == null)
        {
            Debug.Log("找不到配置文件" + platformData.language);
            // A language without its own table takes the first one.
            _curConfig = languageConfig.tpls[0];
        }

        // Each LanguageData id must be unique within the table, since Dictionary.Add throws on a
        // duplicate key.
        _languageDic = new Dictionary<LanguageId, string>();

        foreach (LanguageData data in _curConfig.datas)
        {
            _languageDic.Add(data.id, data.value);
        }

        Logger.LogWarning("versionUrl={0},webUrl={1}", platformData.versionUrl, platformData.webUrl);

        AssetConst.appSplit = uasAppSplit;
        // Without app splitting the lz4 flag is forced on; with splitting, the flag keeps its
        // current value.
        AssetConst.app_stream_lz4 = !AssetConst.appSplit || AssetConst.app_stream_lz4;
        Debugger.useLog = useLog;

        // Everything above runs before this check, so a second GameConfig still sets the static
        // settings before its component is destroyed.
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(this);
            _cachePath = Application.persistentDataPath + "/";
            switch (Application.platform)
            {

                case RuntimePlatform.Android:
                    // On Android the bundled assets sit inside the package and are reached with a
                    // jar URL; the editors and other platforms use StreamingAssets.
                    _localAssetsPath = "jar:file://" + Application.dataPath + "!/assets/";
                    break;

                case RuntimePlatform.IPhonePlayer:
                    _localAssetsPath = "file://" + Application.dataPath + "/Raw/";
                    break;

                case RuntimePlatform.OSXEditor:
                    _localAssetsPath = "file://" + Application.dataPath + "/StreamingAssets/";
                    break;

                case RuntimePlatform.WindowsEditor:
                    _localAssetsPath = "file:///" + Application.dataPath + "/StreamingAssets/";
                    break;

                default:
                    _localAssetsPath = "file:///" + Application.dataPath + "/StreamingAssets/";
                    break;
            }
        }
        else
        {
            Destroy(this);
        }
    }
    [LuaInterface.NoToLuaAttribute]
    public string GetLanguageById(LanguageId id)
    {
        // An id missing from the table throws from the dictionary indexer; a null or empty entry
        // returns string.Empty.
        if (!string.IsNullOrEmpty(_languageDic[id]))
        {
            return _languageDic[id];
        }
        else
        {
            return string.Empty;
        }
    }
    [LuaInterface.NoToLuaAttribute]
    public string[] GetFonts()
    {
        return _curConfig.fonts;
    }

    /// <summary>
    /// These static helpers need the singleton to exist, and each reads one flag from its platform
    /// entry.
    /// </summary>
    public static bool PreloadAppSplit()
    {
        return instance.platformData.preloadAppSplit;
    }

    public static bool UseVoice()
    {
        return instance.platformData.useVoice;
    }


    public static bool NeedFirtAppSplit()
    {
        return instance.platformData.needFirtAppSplit;
    }
}
