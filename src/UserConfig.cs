/*
 * Stores user settings as string pairs in one file, which is read once when the singleton is first
 * requested. The text holds key:value entries joined by commas. SetConfig changes only the
 * in-memory dictionary, and Save rebuilds the text and writes it back.
 */
using System.IO;
using System.Collections.Generic;
using Core;
using System;
using Core.Utilities;

/// <summary>
/// 用户设置
/// </summary>
public class UserConfig
{
    private static UserConfig instance = null;
    private string dbPath = "/User/user_config.bytes";

    public Dictionary<string, string> configDic = new Dictionary<string, string>();

    public static UserConfig GetInstance()
    {
        if (instance == null)
        {
            instance = new UserConfig();
        }
        return instance;
    }

    private UserConfig()
    {
        IOStream stream = IOStream.OpenStream(dbPath, FileMode.OpenOrCreate);
        string configStr = stream.ReadString();
        stream.Close();
        stream.Dispose();
        if (!string.IsNullOrEmpty(configStr))
        {
            // Entries that do not split into exactly two parts are skipped, and for a duplicate
            // key the first entry wins, so "a:1,b:2,a:3" yields a=1 and b=2.
            string[] configArray = configStr.Split(',');
            for (int i = 0; i < configArray.Length; ++i)
            {
                string[] array = configArray[i].Split(':');
                if (array.Length == 2)
                {
                    if (!configDic.ContainsKey(array[0]))
                    {
                        configDic.Add(array[0], array[1]);
                    }
                }
            }
        }
    }

    public void Save()
    {
        string content = string.Empty;
        bool first = true;
        foreach(var cell in configDic)
        {
            // A comma goes before every entry except the first, so a=1 and b=2 become "a:1,b:2".
            content += (first == true ? string.Empty : ",") + cell.Key + ":" + cell.Value;
            first = false;
        }


        IOStream stream = IOStream.OpenStream(dbPath, FileMode.OpenOrCreate);
        stream.WriteString(content, true);
        stream.Flush();
        stream.Close();
        stream.Dispose();
    }

    /// <summary>
    /// 根据key获取value
    /// </summary>
    /// <returns>The value.</returns>
    /// <param name="key">Key.</param>
    public string GetValue(string key)
    {
        // A missing key gives an empty string rather than null.
        string info = string.Empty;
        if (configDic.ContainsKey(key))
        {
            info = configDic[key];
        }

        return info;
    }
    /// <summary>
    /// 设置配置（有则覆盖，没有则添加）
    /// </summary>
    /// <param name="key">Key.</param>
    /// <param name="value">Value.</param>
    public void SetConfig(string key, string value)
    {
        if (!configDic.ContainsKey(key))
        {
            configDic.Add(key, value);
        }
        else
        {
            configDic[key] = value;
        }
    }
}
