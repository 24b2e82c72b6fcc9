/// <summary>
/// 多语言
/// </summary>
public enum Language
{
    ZH_CN,
    ZH_TW,
    KR,
    VN,
}

/// <summary>
/// 界面文字的编号,LanguageConfigs 里的 LanguageData.id
/// </summary>
public enum LanguageId
{
    /// <summary>
    /// Values run from 0 in this order, from Notice at 0 to ExitGameHint at 14, so inserting a
    /// member shifts every later one.
    /// </summary>
    Notice,
    AskUpdate,
    NeedUpdate,
    SuggestDownload,
    Reconnet,
    CheckUpdate,
    CheckDownload,
    CheckRealease,
    CheckApkRealeas,
    LoadAssetToMembery,
    UpdateFinish,
    Error,
    NotEnough,
    ExitGame,
    ExitGameHint,
}
