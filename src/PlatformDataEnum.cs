/// <summary>
/// 平台(渠道)编号,PlatformDataAll 的每一项由它选出
/// </summary>
public enum PlatformDataEnum
{
    /// <summary>
    /// Values count from 0 in declaration order, so a new member goes at the end if stored or sent
    /// numbers must keep their meaning.
    /// </summary>
    ixdevikTest,
    ixdevikOut,
    ixdevikOutQa,
    ixdevikSdkTest,
    dorlevexAndroidNormal,
    dorlevexAndroidQa,
    dorlevexAndroidRelease,
    dorlevexAndroidQaYace,
    dorlevexIosSdkQa,
    dorlevexIosSdk,
    ixdevikKoreaTest,
    ixdevikKoreaAndGoogleRelease,
    ixdevikKoreaAndGoogleRelease1,
    ixdevikKoreaIOSRelease,
    ixdevikKoreaAndGoogleTest,
    ixdevikKoreaAndGoogleTest1,
    ixdevikVietnamAndRelease,
    ixdevikVietnamIOSRelease,
    ixdevikIxmeTraAndTest,
    ixdevikIxmeTraAndRelease,
    ixdevikIxmeTraIOSTest,
    ixdevikIxmeTraIOSRelease,
}

/// <summary>
/// 渠道所属的商店/后台,名字作为 platform_tag 发给服务器
/// </summary>
public enum PlatformId
{
    /// <summary>
    /// def is 0, the value a PlatformId field holds when it is never set.
    /// </summary>
    def,
    dorlevex,
    dorlevexIOS,
    krgoogle,
    krIOS,
    vnAndroid,
    vnIOS,
    ixmeTraAndroid,
    ixmeTraIOS,
}

public enum VersionType
{
    /// <summary>
    /// debug is 0, so a VersionType field that is never set reads as debug.
    /// </summary>
    debug,
    release,
}
