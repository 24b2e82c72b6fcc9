/*
 * Exposes typed named values, set in the inspector as key/value arrays, through getters that cache
 * each lookup. Every getter checks its dictionary first. On a miss it searches the matching array
 * with Array.Find, stores the value found or a default, and returns it from the cache. Because
 * results are cached on first use, later changes to the arrays do not show for a key already read,
 * and among duplicate keys the first entry wins.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 继承此类，可以在inspector重设定具体关键的的反射
/// </summary>
public class HMonoBehaviour : MonoBehaviour
{
    public TextAsset atlasFile;
    [HideInInspector]
    public string family;
    /// <summary>
    /// 当前功能的唯一的序列化的关键字，目前主要应用与在编辑该功能的语意时，通过查询该关键子序列化到对应的配置表中。
    /// </summary>
    public string key;

    /// <summary>
    /// Inspector-edited source arrays; each getter searches only its own array, so the same key may
    /// appear in several arrays with different types.
    /// </summary>
    public HEnum[] enums;
    public HBoolean[] bools;
    public HInt[] ints;
    public HFloat[] floats;
    public HVector2[] vector2s;
    public HVector3[] vector3s;
    public HColor[] colors;
    public HString[] strings;

    public HEnums[] enumss;
    public HInts[] intss;
    public HFloats[] floatss;

    /// <summary>
    /// One cache per getter, keyed by the entry key; entries are added on first lookup and never
    /// removed.
    /// </summary>
    Dictionary<string, int> _enums = new Dictionary<string, int>();
    Dictionary<string, bool> _bools = new Dictionary<string, bool>();
    Dictionary<string, int> _ints = new Dictionary<string, int>();
    Dictionary<string, float> _floats = new Dictionary<string, float>();
    Dictionary<string, Vector2> _vector2s = new Dictionary<string, Vector2>();
    Dictionary<string, Vector3> _vector3s = new Dictionary<string, Vector3>();
    Dictionary<string, Color> _colors = new Dictionary<string, Color>();
    Dictionary<string, string> _strings = new Dictionary<string, string>();

    Dictionary<string, int[]> _enumss = new Dictionary<string, int[]>();
    Dictionary<string, int[]> _intss = new Dictionary<string, int[]>();
    Dictionary<string, float[]> _floatss = new Dictionary<string, float[]>();

    public int GetEnum(string key)
    {
        // Example: with an entry a = 3, the first GetEnum("a") searches the array and caches 3,
        // and the next call reads only the dictionary.
        if (!_enums.ContainsKey(key))
        {
            HEnum data = Array.Find(enums, (HEnum it) => { return it.key == key; });
            // A missing key is cached too, here as 0, so the array is searched at most once per
            // key.
            _enums.Add(key, data == null ? 0 : data.value);
        }
        return _enums[key];
    }

    public bool GetBool(string key)
    {
        if (!_bools.ContainsKey(key))
        {
            HBoolean data = Array.Find(bools, (HBoolean it) => { return it.key == key; });
            _bools.Add(key, data == null ? false : data.value);
        }
        return _bools[key];
    }

    public int GetInt(string key)
    {
        if (!_ints.ContainsKey(key))
        {
            HInt data = Array.Find(ints, (HInt it) => { return it.key == key; });
            _ints.Add(key, data == null ? 0 : data.value);
        }
        return _ints[key];
    }


    public float GetFloat(string key)
    {
        if (!_floats.ContainsKey(key))
        {
            HFloat data = Array.Find(floats, (HFloat it) => { return it.key == key; });
            _floats.Add(key, data == null ? 0 : data.value);
        }
        return _floats[key];
    }


    public Vector2 GetVector2(string key)
    {
        if (!_vector2s.ContainsKey(key))
        {
            HVector2 data = Array.Find(vector2s, (HVector2 it) => { return it.key == key; });
            _vector2s.Add(key, data == null ? Vector2.zero : data.value);
        }
        return _vector2s[key];
    }


    public Vector3 GetVector3(string key)
    {
        if (!_vector3s.ContainsKey(key))
        {
            HVector3 data = Array.Find(vector3s, (HVector3 it) => { return it.key == key; });
            _vector3s.Add(key, data == null ? Vector3.zero : data.value);
        }
        return _vector3s[key];
    }

    public Color GetColor(string key)
    {
        if (!_colors.ContainsKey(key))
        {
            HColor data = Array.Find(colors, (HColor it) => { return it.key == key; });
            // The fallback for a missing colour is white, not a zero colour.
            _colors.Add(key, data == null ? Color.white : data.value);
        }
        return _colors[key];
    }

    public string GetString(string key)
    {
        if (!_strings.ContainsKey(key))
        {
            HString data = Array.Find(strings, (HString it) => { return it.key == key; });
            // Missing strings come back as an empty string rather than null.
            _strings.Add(key, data == null ? string.Empty : data.value);
        }
        return _strings[key];
    }

    public int[] GetEnums(string key)
    {
        if (!_enumss.ContainsKey(key))
        {
            HEnums data = Array.Find(enumss, (HEnums it) => { return it.key == key; });
            // A missing key caches one empty array that later calls share; a found key returns the
            // serialized array itself, so changing its elements changes the component's data.
            _enumss.Add(key, data == null ? new int[0] : data.value);
        }
        return _enumss[key];
    }

    public int[] GetInts(string key)
    {
        if (!_intss.ContainsKey(key))
        {
            HInts data = Array.Find(intss, (HInts it) => { return it.key == key; });
            _intss.Add(key, data == null ? new int[0] : data.value);
        }
        return _intss[key];
    }

    public float[] GetFloats(string key)
    {
        if (!_floatss.ContainsKey(key))
        {
            HFloats data = Array.Find(floatss, (HFloats it) => { return it.key == key; });
            _floatss.Add(key, data == null ? new float[0] : data.value);
        }
        return _floatss[key];
    }
}

/// <summary>
/// Serializable key/value entry types shown in the inspector; each getter matches on key.
/// </summary>
[Serializable]
public class HEnum
{
    public string key;
    public int value;
}
[Serializable]
public class HBoolean
{
    public string key;
    public bool value;
}
[Serializable]
public class HInt
{
    public string key;
    public int value;
}

[Serializable]
public class HFloat
{
    public string key;
    public float value;
}
[Serializable]
public class HVector2
{
    public string key;
    public Vector2 value;
}
[Serializable]
public class HVector3
{
    public string key;
    public Vector3 value;
}

[Serializable]
public class HColor
{
    public string key;
    public Color value;
}
[Serializable]
public class HString
{
    public string key;
    public string value;
}

[Serializable]
public class HEnums
{
    public string key;
    public int[] value;
}

[Serializable]
public class HInts
{
    public string key;
    public int[] value;
}

[Serializable]
public class HFloats
{
    public string key;
    public float[] value;
}
