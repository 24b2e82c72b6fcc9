/*
 * Singleton that fetches the server version manifest and chooses which bundle list to use.
 * LoadVersion downloads version.txt from the platform's versionUrl on an Engine coroutine;
 * LoadConfig must follow it, since it compares candidate lists against that version. The list
 * comes from the cached version_config.dat when its version is at least the server's, else from
 * the MAIN/config resource when that qualifies, else from a downloaded config.txt, which is then
 * cached. GetVersionBundle looks up entries of the chosen list by id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class VersionManager : IVersionManager
{
    private const string _LOCAL_CACHE_CONFIG = "version_config.dat";
    private const string _LOCAL_RES_CONFIG = "MAIN/config";
    private const string _VERSION_FILE_NAME = "version.txt";
    private const string _CONFIG_FILE_NAME = "config.txt";

    private VersionConfig _version;
    private VersionBundle[] _shouldLoadBundles;

    private VersionManager()
    {
        if (_instance != null)
        {
            // The static initializer runs first with _instance null; any other construction
            // throws.
            throw new UnityException("Error: Please use instance to get VersionManager.");
        }
    }
    private static VersionManager _instance = new VersionManager();

    public VersionConfig version
    {
        get
        {
            return _version;
        }
    }
    public VersionBundle[] shouldLoadBundles
    {
        get
        {
            return _shouldLoadBundles;
        }
    }

    public static VersionManager instance
    {
        get
        {
            return _instance;
        }
    }

    public void LoadVersion(Action onComplete, Action onError)
    {
        Engine.instance.StartCoroutine(_LoadVersion(onComplete, onError));
    }

    //下载配置文件version，里面有版本号
    private IEnumerator _LoadVersion(Action onComplete, Action onError)
    {
        string url = GameConfig.instance.platformData.versionUrl + _VERSION_FILE_NAME;
        WWW loader = new WWW(url);
        yield return loader;
        if (string.IsNullOrEmpty(loader.error))
        {
            // Both callbacks are optional here; only success replaces _version.
            _version = AlvaNia.Json.JsonMapper.ToObject<VersionConfig>(loader.text);
            if (null != onComplete)
            {
                onComplete();
            }
        }
        else
        {
            Logger.LogError(url + " : " + loader.error);
            if (null != onError)
            {
                onError();
            }
        }
    }

	public void LoadConfig(Action onComplete, Action onError)
	{
        
		var cacheConfig = _Read(_LOCAL_CACHE_CONFIG);
		// System.Version compares each number in turn, so "1.2.10" ranks above "1.2.9"; it needs
		// at least two numbers, and a string like "1" throws.
		if(null != cacheConfig && new Version(cacheConfig.version) >= new Version(_version.version))
		{
            _shouldLoadBundles = cacheConfig.bundles;
			onComplete();
		}
        //读取本地的config配置文件
	    else 
        {
            TextAsset bundle = Resources.Load<TextAsset>(_LOCAL_RES_CONFIG);
            if (bundle != null && !string.IsNullOrEmpty(bundle.text))
            {
                var textConfig = AlvaNia.Json.JsonMapper.ToObject<VersionBundleConfig>(bundle.text);
                // Equal or newer wins, e.g. a bundled 1.3 against server 1.2 is used without a
                // download.
                if (new Version(textConfig.version) >= new Version(version.version))
                {
                    _shouldLoadBundles = textConfig.bundles;
                    onComplete();
                }
                else
                {
                    // Only an older bundled list triggers the download of config.txt.
                    Engine.instance.StartCoroutine(_LoadConfig(onComplete, onError));
                }
            }
            else
            {
                Logger.LogError("读取本地config文件失败");
                // Here onError is invoked directly, so callers must pass non-null callbacks.
                onError();
            }
        }
	}

    private IEnumerator _LoadConfig(Action onComplete, Action onError)
    {
        string url = GameConfig.instance.platformData.versionUrl + _CONFIG_FILE_NAME;
        WWW loader = new WWW(url);
        yield return loader;
        if (string.IsNullOrEmpty(loader.error))
        {
            var config = AlvaNia.Json.JsonMapper.ToObject<VersionBundleConfig>(loader.text);
            _shouldLoadBundles = config.bundles;
            if (null != onComplete)
            {
                // onComplete runs before the list is cached, so the cache file is written only
                // after it returns.
                onComplete();
            }
            _Write(_LOCAL_CACHE_CONFIG, config);
        }
        else
        {
            Logger.LogError(loader.error);
			if(null != onError)
			{
				onError();
			}
        }
    }

    public VersionBundle GetVersionBundle(string id)
    {
        if (_shouldLoadBundles == null)
        {
            Logger.LogError("VersionManager:GetVersion - Not exist VersionConfig");
            return null;
        }
        // Returns the first entry with a matching id, or null when none matches.
        return Array.Find(_shouldLoadBundles, it => it.id == id);
    }

    private VersionBundleConfig _Read(string fileName)
    {
        string curPath = GameConfig.instance.cachePath + fileName;
        // A missing file and a read or parse failure both return null, which LoadConfig treats as
        // no cache.
        try
        {
            if (File.Exists(curPath))
            {
                StreamReader sr = null;
                sr = File.OpenText(curPath);
                string cont = sr.ReadToEnd();
                sr.Close();
                return AlvaNia.Json.JsonMapper.ToObject<VersionBundleConfig>(cont);
            }
        }
        catch (Exception e)
        {
            Logger.LogError("VersionManager:Read - " + "Error: " + e.Message);
            return null;
        }
        return null;
    }

    private void _Write(string fileName, VersionBundleConfig config)
    {
        string curPath = GameConfig.instance.cachePath + fileName;
        try
        {
            StreamWriter sw;
            FileInfo file = new FileInfo(curPath);
            if (!file.Exists)
            {
                // The directory part is everything before the last '/'.
                string dir = curPath.Substring(0, curPath.LastIndexOf('/'));
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                sw = file.CreateText();
            }
            else
            {
                // An existing cache file is deleted and recreated, so it holds only the new JSON.
                file.Delete();
                file = new FileInfo(curPath);
                sw = file.CreateText();
            }
            string str = AlvaNia.Json.JsonMapper.ToJson(config);
            sw.Write(str);
            sw.Close();
            sw.Dispose();
        }
        catch (Exception e)
        {
            // Write failures are only logged; the in-memory list is already set.
            Logger.LogError("VersionManager:Write - " + "Error: " + e.Message);
        }
    }
}
