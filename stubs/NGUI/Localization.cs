// NGUI stand-in: Localization keeps the current and known languages.
using UnityEngine;

public static class Localization
{
    public delegate TextAsset LoadFunction(string path);
    public delegate void OnLocalizeNotification();

    public static string language { get; set; }
    public static string[] knownLanguages { get; set; }
}
