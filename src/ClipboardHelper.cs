/*
 * Reads and writes the system clipboard text by reflection on GUIUtility's static systemCopyBuffer
 * property. The property handle is found once and cached in a static field, and both accessors go
 * through that lookup.
 */
using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Clipboard 剪切板工具类
/// </summary>
public class ClipboardHelper
{
    private static PropertyInfo m_systemCopyBufferProperty = null;
    private static PropertyInfo GetSystemCopyBufferProperty()
    {
        if (m_systemCopyBufferProperty == null)
        {
            Type t = typeof(GUIUtility);
            // Searches only static non-public properties; if none matches, the field stays null,
            // so every later access repeats the search and throws.
            m_systemCopyBufferProperty = t.GetProperty("systemCopyBuffer", BindingFlags.Static | BindingFlags.NonPublic);

            if (m_systemCopyBufferProperty == null)
            {
                throw new Exception("Can't access internal member 'GUIUtility.systemCopyBuffer' it may have been removed / renamed");
            }
        }
        return m_systemCopyBufferProperty;
    }

    /// <summary>
    /// 剪切板字符串
    /// </summary>
    public static string clipBoard
    {
        get
        {
            PropertyInfo P = GetSystemCopyBufferProperty();
            // The null target is used because the property is static.
            return (string)P.GetValue(null,null);

        }
        set
        {
            PropertyInfo P = GetSystemCopyBufferProperty();
            P.SetValue(null, value, null);
        }
    }
}
