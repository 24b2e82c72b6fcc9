/*
 * Defines the asset that holds per-language tables; each table maps LanguageId values to text and
 * lists its fonts.
 */
using System;
using System.Security.Cryptography;
using UnityEngine;

public class LanguageConfigs : ScriptableObject
{
	public LanguageConfig[] tpls;
}

[Serializable]
public class LanguageConfig
{
	public Language language;
	public LanguageData[] datas;
	public string[] fonts;
}

[Serializable]
public class LanguageData
{
	public LanguageId id;
	public string value;
}
