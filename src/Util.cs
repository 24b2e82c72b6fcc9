using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using LuaInterface;
using Core.Utilities;

/// <summary>
/// Conversions, hashes, prefs, lookups and transform setters for the game's Lua scripts and C# code.
/// </summary>
public class Util
{
    private static List<string> luaPaths = new List<string>();

    /// <summary>
    /// Set by the game once an account is logged in.
    /// </summary>
    public static bool isLogin { get; set; }

    /// <summary>
    /// Set by the game while the main city scene is shown.
    /// </summary>
    public static bool isMain { get; set; }

    /// <summary>
    /// Set by the game while a fight is running.
    /// </summary>
    public static bool isFight { get; set; }

    public static int Int(object o)
    {
        return Convert.ToInt32(o);
    }

    public static float Float(object o)
    {
        return Convert.ToSingle(o);
    }

    public static long Long(object o)
    {
        return Convert.ToInt64(o);
    }

    public static float Random(float min, float max)
    {
        return UnityEngine.Random.Range(min, max);
    }

    public static int Random(int min, int max)
    {
        return UnityEngine.Random.Range(min, max);
    }

    /// <summary>
    /// The id part of a prefixed id: the text after the last '_' ("role_1024" gives "1024").
    /// </summary>
    public static string Uid(string uid)
    {
        return uid.Substring(uid.LastIndexOf('_') + 1);
    }

    public static long GetTime()
    {
        return TimeUtil.GetTime();
    }

    public static string GetCurrTime()
    {
        return TimeUtil.GetTimeStr();
    }

    /// <summary>
    /// The GameObject at the path below go, or null.
    /// </summary>
    public static GameObject Child(GameObject go, string subnode)
    {
        return Child(go.transform, subnode);
    }

    public static GameObject Child(Transform go, string subnode)
    {
        Transform t = go.Find(subnode);
        return t == null ? null : t.gameObject;
    }

    /// <summary>
    /// The sibling of go at the path below go's parent, or null.
    /// </summary>
    public static GameObject Peer(GameObject go, string subnode)
    {
        return Peer(go.transform, subnode);
    }

    public static GameObject Peer(Transform go, string subnode)
    {
        return go.parent == null ? null : Child(go.parent, subnode);
    }

    /// <summary>
    /// The first component whose name contains subName, or null.
    /// </summary>
    public static Component FindForSubName(Component[] components, string subName)
    {
        foreach (Component c in components)
        {
            if (c != null && c.name.Contains(subName))
                return c;
        }
        return null;
    }

    public static void ClearChild(Transform go)
    {
        foreach (Transform child in go)
            UnityEngine.Object.Destroy(child.gameObject);
    }

    public static void Vibrate()
    {
        Handheld.Vibrate();
    }

    public static string Encode(string message)
    {
        return WebUtility.UrlEncode(message);
    }

    public static string Decode(string message)
    {
        return WebUtility.UrlDecode(message);
    }

    /// <summary>
    /// A decimal number, signed or not, with or without a fraction.
    /// </summary>
    public static bool IsNumeric(string str)
    {
        return str != null && Regex.IsMatch(str, @"^[-+]?\d+(\.\d+)?$");
    }

    /// <summary>
    /// Digits only.
    /// </summary>
    public static bool IsNumber(string str)
    {
        return str != null && Regex.IsMatch(str, @"^\d+$");
    }

    public static string HashToMD5Hex(string source)
    {
        return md5(source);
    }

    public static string Md5Sum(string source)
    {
        return md5(source);
    }

    /// <summary>
    /// Lowercase hex MD5 of the UTF-8 bytes of source.
    /// </summary>
    public static string md5(string source)
    {
        return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(source))).ToLower();
    }

    public static string md5file(string file)
    {
        return Convert.ToHexString(MD5.HashData(File.ReadAllBytes(file))).ToLower();
    }

    public static string Base64Encode(string source)
    {
        return Convert.ToBase64String(Encoding.UTF8.GetBytes(source));
    }

    public static string Base64Decode(string source)
    {
        return Encoding.UTF8.GetString(Convert.FromBase64String(source));
    }

    /// <summary>
    /// The PlayerPrefs key of a prefs entry, prefixed as GamePrefs prefixes its keys.
    /// </summary>
    public static string GetKey(string key)
    {
        return GamePrefs.prefix + key;
    }

    public static bool HasKey(string key)
    {
        return PlayerPrefs.HasKey(GetKey(key));
    }

    public static void RemoveData(string key)
    {
        PlayerPrefs.DeleteKey(GetKey(key));
    }

    public static int GetInt(string key)
    {
        return PlayerPrefs.GetInt(GetKey(key));
    }

    public static int GetInt(string key, int defaultValue)
    {
        return PlayerPrefs.GetInt(GetKey(key), defaultValue);
    }

    public static void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(GetKey(key), value);
    }

    public static string GetString(string key)
    {
        return PlayerPrefs.GetString(GetKey(key));
    }

    public static void SetString(string key, string value)
    {
        PlayerPrefs.SetString(GetKey(key), value);
    }

    public static string GetStringByBase64(string key)
    {
        return Base64Decode(GetString(key));
    }

    public static void SetStringByBase64(string key, string value)
    {
        SetString(key, Base64Encode(value));
    }

    public static float GetFloat(string key)
    {
        return PlayerPrefs.GetFloat(GetKey(key));
    }

    public static float GetFloat(string key, float defaultValue)
    {
        return PlayerPrefs.GetFloat(GetKey(key), defaultValue);
    }

    public static void SetFloat(string key, float value)
    {
        PlayerPrefs.SetFloat(GetKey(key), value);
    }

    public static void ClearMemory()
    {
        OSUtil.ClearMemory();
    }

    public static string GetFileText(string path)
    {
        return File.ReadAllText(path);
    }

    /// <summary>
    /// The packaged content folder, ending with "/".
    /// </summary>
    public static string AppContentPath()
    {
        return Application.streamingAssetsPath + "/";
    }

    /// <summary>
    /// True when the game can go on: the network is reachable.
    /// </summary>
    public static bool CheckEnvironment()
    {
        return NetAvailable;
    }

    public static int GetPlatForm()
    {
        return (int)Application.platform;
    }

    /// <summary>
    /// Binds luaFunc to the click of go; it is called with go. A nil function unbinds the click.
    /// </summary>
    public static void AddClick(GameObject go, object luaFunc)
    {
        LuaFunction func = luaFunc as LuaFunction;
        UIEventListener.Get(go).onClick = func == null ? null : (UIEventListener.VoidDelegate)delegate(GameObject o)
        {
            func.Call(o);
        };
    }

    /// <summary>
    /// Full path of a Lua file under LuaConst.luaDir; ".lua" is added when missing.
    /// </summary>
    public static string LuaPath(string name)
    {
        return LuaConst.luaDir + "/" + (name.EndsWith(".lua") ? name : name + ".lua");
    }

    /// <summary>
    /// Full path of fileName in the first search folder that holds it, or null.
    /// </summary>
    public static string SearchLuaPath(string fileName)
    {
        foreach (string path in luaPaths)
        {
            string file = Path.Combine(path, fileName);
            if (File.Exists(file))
                return file;
        }
        return null;
    }

    public static void AddLuaPath(string path)
    {
        if (!luaPaths.Contains(path))
            luaPaths.Add(path);
    }

    public static void RemoveLuaPath(string path)
    {
        luaPaths.Remove(path);
    }

    /// <summary>
    /// The GameObject asset of the bundle (not an instance).
    /// </summary>
    public static GameObject LoadAsset(AssetBundle bundle, string name)
    {
        return bundle.Load(name, typeof(GameObject)) as GameObject;
    }

    /// <summary>
    /// Adds the component type classname of the assembly named assembly.
    /// </summary>
    public static Component AddComponent(GameObject go, string assembly, string classname)
    {
        return go.AddComponent(Assembly.Load(assembly).GetType(classname, true));
    }

    public static GameObject LoadPrefab(string path)
    {
        return Resources.Load<GameObject>(path);
    }

    /// <summary>
    /// Calls the Lua function module.func of the main Lua state; null without a client or such a function.
    /// </summary>
    public static object[] CallMethod(string module, string func, params object[] args)
    {
        if (LuaClient.Instance == null)
            return null;
        LuaFunction luaFunc = LuaClient.GetMainState().GetFunction(module + "." + func, false);
        if (luaFunc == null)
            return null;
        object[] results = luaFunc.Call(args);
        luaFunc.Dispose();
        return results;
    }

    public static void SetPos(GameObject go, Vector3 pos)
    {
        go.transform.position = pos;
    }

    public static void SetPos(Component go, Vector3 pos)
    {
        go.transform.position = pos;
    }

    public static void SetPos(GameObject go, float x, float y, float z)
    {
        go.transform.position = new Vector3(x, y, z);
    }

    public static void SetPos(Component go, float x, float y, float z)
    {
        go.transform.position = new Vector3(x, y, z);
    }

    public static void SetRotation(GameObject go, float x, float y, float z)
    {
        go.transform.eulerAngles = new Vector3(x, y, z);
    }

    public static void SetRotation(Component go, float x, float y, float z)
    {
        go.transform.eulerAngles = new Vector3(x, y, z);
    }

    public static void SetLocalRotation(GameObject go, float x, float y, float z)
    {
        go.transform.localEulerAngles = new Vector3(x, y, z);
    }

    public static void SetLocalRotation(Component go, float x, float y, float z)
    {
        go.transform.localEulerAngles = new Vector3(x, y, z);
    }

    public static void SetLocalPos(GameObject go, Vector3 pos)
    {
        go.transform.localPosition = pos;
    }

    public static void SetLocalPos(Component go, Vector3 pos)
    {
        go.transform.localPosition = pos;
    }

    public static void SetLocalPos(GameObject go, float x, float y, float z)
    {
        go.transform.localPosition = new Vector3(x, y, z);
    }

    public static void SetLocalPos(Component go, float x, float y, float z)
    {
        go.transform.localPosition = new Vector3(x, y, z);
    }

    public static void Translate(Transform go, float x, float y, float z)
    {
        go.Translate(x, y, z);
    }

    /// <summary>
    /// Sets the layer of go and of all objects below it.
    /// </summary>
    public static void RecursiveSetLayer(GameObject go, int layer)
    {
        go.layer = layer;
        foreach (Transform child in go.transform)
            RecursiveSetLayer(child.gameObject, layer);
    }

    /// <summary>
    /// Application.persistentDataPath, ending with "/".
    /// </summary>
    public static string DataPath
    {
        get { return Application.persistentDataPath + "/"; }
    }

    public static bool NetAvailable
    {
        get { return OSUtil.NetAvailable; }
    }

    public static bool IsWifi
    {
        get { return OSUtil.IsWifi; }
    }

    public static bool isApplePlatform
    {
        get
        {
            RuntimePlatform p = Application.platform;
            return p == RuntimePlatform.IPhonePlayer || p == RuntimePlatform.OSXPlayer || p == RuntimePlatform.OSXEditor;
        }
    }
}
