/*
 * Wraps PlayerPrefs so that each key is stored with a shared prefix, offering the same get, set,
 * has, delete and save calls.
 */
using System.Text;
using UnityEngine;
using Core;

public class GamePrefs
{
	private static string _prefix;

	public static string prefix
	{
		get
		{
			// The prefix is built on first use and cached; an empty result is rebuilt on the next
			// access.
			if (string.IsNullOrEmpty(_prefix))
			{
				_prefix = StringUtil.Append("_");
			}
			return _prefix;
		}
	}

	/// <summary>
	/// Unlike the other calls, this clears every stored key, prefixed or not.
	/// </summary>
	public static void DeleteAll()
	{
		PlayerPrefs.DeleteAll();
	}

	public static void DeleteKey(string key)
	{
		PlayerPrefs.DeleteKey(GamePrefs.prefix + key);
	}

	/// <summary>
	/// The overloads without a default return PlayerPrefs' own default for a missing key.
	/// </summary>
	public static float GetFloat(string key)
	{
		return PlayerPrefs.GetFloat(GamePrefs.prefix + key);
	}

	public static float GetFloat(string key, float defaultValue)
	{
		return PlayerPrefs.GetFloat(GamePrefs.prefix + key, defaultValue);
	}

	public static int GetInt(string key)
	{
		return PlayerPrefs.GetInt(GamePrefs.prefix + key);
	}

	public static int GetInt(string key, int defaultValue)
	{
		return PlayerPrefs.GetInt(GamePrefs.prefix + key, defaultValue);
	}

	public static string GetString(string key)
	{
		return PlayerPrefs.GetString(GamePrefs.prefix + key);
	}

	public static string GetString(string key, string defaultValue)
	{
		return PlayerPrefs.GetString(GamePrefs.prefix + key, defaultValue);
	}

	public static bool HasKey(string key)
	{
		return PlayerPrefs.HasKey(GamePrefs.prefix + key);
	}

	/// <summary>
	/// Writes pending changes to disk.
	/// </summary>
	public static void Save()
	{
		PlayerPrefs.Save();
	}

	public static void SetFloat(string key, float value)
	{
		PlayerPrefs.SetFloat(GamePrefs.prefix + key, value);
	}

	public static void SetInt(string key, int value)
	{
		PlayerPrefs.SetInt(GamePrefs.prefix + key, value);
	}

	public static void SetString(string key, string value)
	{
		PlayerPrefs.SetString(GamePrefs.prefix + key, value);
	}
}
