/*
 * Version manifest read from version.txt: a version string, language, OS and extra key-value
 * pairs.
 */
using System;
using UnityEngine;

public class VersionConfig
{
    public string version;
    public string language;
    public string os;
    public OtherData[] other;
    private int _versionValue;
    public int versionValue
    {
        get
        {
            if (_versionValue < 1)
            {
                // Dots are stripped and the digits parsed, e.g. "1.2.3" gives 123; the result is
                // cached once it is at least 1.
                _versionValue = int.Parse(version.Replace(".", string.Empty));
            }
            return _versionValue;
        }
    }
}

public class OtherData
{
    public string key;

    public string value;
}
