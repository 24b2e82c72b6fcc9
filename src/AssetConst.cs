using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Asset locations, the rules of each asset category, and the formats of the local version files.
/// </summary>
public static class AssetConst
{
    private static string _localCacheURI;
    private static string _www_localCacheURI;

    /// <summary>
    /// Cache folder of downloaded and unpacked assets, ending with "/": persistentDataPath/assets/
    /// unless set.
    /// </summary>
    public static string localCacheURI
    {
        get { return _localCacheURI ?? Application.persistentDataPath + "/assets/"; }
        set { _localCacheURI = value; }
    }

    /// <summary>
    /// localCacheURI as a URL for WWW.
    /// </summary>
    public static string www_localCacheURI
    {
        get { return _www_localCacheURI ?? "file://" + localCacheURI; }
        set { _www_localCacheURI = value; }
    }

    /// <summary>
    /// StreamingAssets folder, ending with "/".
    /// </summary>
    public static string localStreamURI
    {
        get { return Application.streamingAssetsPath + "/"; }
    }

    public static string www_localStreamURI
    {
        get { return "file://" + localStreamURI; }
    }

    /// <summary>
    /// 分包:场景资源不在安装包内,由分包下载
    /// </summary>
    public static bool appSplit { get; set; }

    /// <summary>
    /// 安装包内的资源经过LZ4压缩
    /// </summary>
    public static bool app_stream_lz4 { get; set; }

    /// <summary>
    /// 地面的物理层(第9层)
    /// </summary>
    public static int PHY_LAYER = 1 << 9;

    /// <summary>
    /// Preloaded common assets: never fully unloaded.
    /// </summary>
    public static ICollection<string> stayMemery = new HashSet<string>();

    static readonly Dictionary<AssetType, string> _dirs = new Dictionary<AssetType, string>
    {
        { AssetType.def, string.Empty },
        { AssetType.scene, "Scenes/" },
        { AssetType.lua, "Lua/" },
        { AssetType.terrain, "Terrains/" },
        { AssetType.texture, "Texture/" },
        { AssetType.sound, "Sound/" },
        { AssetType.anim, "Anim/" },
        { AssetType.font, "Font/" },
    };

    public static string GetAssetDir(AssetType type)
    {
        return _dirs[type];
    }

    /// <summary>
    /// The category is the path's first folder; anything else is def.
    /// </summary>
    public static AssetType GetAssetType(string path)
    {
        foreach (KeyValuePair<AssetType, string> kv in _dirs)
        {
            if (kv.Value.Length > 0 && path.StartsWith(kv.Value))
                return kv.Key;
        }
        return AssetType.def;
    }

    /// <summary>
    /// A pack bundle holds no main object (a scene): it is loaded once for its contents.
    /// </summary>
    public static bool IsPackBundle(AssetType type)
    {
        return type == AssetType.scene;
    }

    /// <summary>
    /// Lua bundles ship inside Resources as text assets holding the bundle bytes.
    /// </summary>
    public static bool InResoures(AssetType type)
    {
        return type == AssetType.lua;
    }

    /// <summary>
    /// A preloaded asset whose bundle file may be released once its object is loaded.
    /// </summary>
    public static bool CanUnLoadAsset(string path)
    {
        return !IsPackBundle(GetAssetType(path));
    }

    /// <summary>
    /// 场景组:关卡名去掉末尾的数字,如 town01 属于 town
    /// </summary>
    public static string GetSceneGroup(string level)
    {
        return level.TrimEnd('0', '1', '2', '3', '4', '5', '6', '7', '8', '9');
    }

    /// <summary>
    /// 场景组公共资源包的名字
    /// </summary>
    public static string GetSceneCom(string group)
    {
        return group + "_com";
    }

    /// <summary>
    /// Everything but scenes is in the app; with appSplit scenes come in the split packs.
    /// </summary>
    public static bool IsAppSources(string path)
    {
        return GetAssetType(path) != AssetType.scene;
    }

    /// <summary>
    /// 分包文件名,后面接 _分包号
    /// </summary>
    public static string GetAppSpliteUpkPath(int appVersion)
    {
        return "appsplit" + appVersion;
    }

    /// <summary>
    /// streamingFiles: one "name.unity3d,size" a line.
    /// </summary>
    public static Dictionary<string, string> VerToDic(string text)
    {
        Dictionary<string, string> dic = new Dictionary<string, string>();
        foreach (string line in ReadLines(text))
        {
            int i = line.LastIndexOf(',');
            if (i > 0)
                dic[line.Substring(0, i)] = line.Substring(i + 1);
            else
                dic[line] = "0";
        }
        return dic;
    }

    /// <summary>
    /// preloadFiles: one asset path a line. The preloaded assets stay in memory.
    /// </summary>
    public static List<string> GetComFileList(string text)
    {
        List<string> list = ReadLines(text);
        foreach (string path in list)
            stayMemery.Add(path);
        return list;
    }

    /// <summary>
    /// Local version file: the current update number on the first line, then one updated asset a line.
    /// </summary>
    public static string SetCurrentNumber(int number)
    {
        return number + "\n";
    }

    public static string SetUpdate(List<string> updates)
    {
        return string.Join("\n", updates);
    }

    public static string GetCurrentNumber(string text)
    {
        return ReadLines(text)[0];
    }

    public static List<string> GetUpdate(string text)
    {
        List<string> list = ReadLines(text);
        list.RemoveAt(0);
        return list;
    }

    static List<string> ReadLines(string text)
    {
        List<string> list = new List<string>();
        StringReader reader = new StringReader(text ?? string.Empty);
        string line;
        while ((line = reader.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length > 0)
                list.Add(line);
        }
        return list;
    }
}
