/// <summary>
/// 平台配置,配置取得值要保证唯一性
/// ( productName、apkName、bundleIdentifier、errorLogUrl、versionUrl、webUrl、channelId)
/// </summary>
using System;

/// <summary>
/// Holds every platform profile in one static array, built once when the class is first used. Each
/// entry is a PlatformData object initializer. Any field an entry leaves out keeps the default
/// declared in PlatformData, so an entry only needs the values that differ for its build. Entries
/// are told apart by id, which is the same PlatformDataEnum value that SDKFactory.CreateSDKHelp
/// switches on to choose an SDK adapter component.
/// </summary>
public class PlatformDataAll {

    /// <summary>
    /// The first entry sets no id, so it carries PlatformDataEnum's zero value. Only some ids have
    /// their own case in SDKFactory. The Korea profiles, dorlevexAndroidNormal and the internal
    /// test profiles other than the first two reach its default branch, where the running OS picks
    /// the adapter. xcodeSign is set only on dorlevexIosSdk, the Vietnam iOS entry and the two
    /// IxmeTra iOS entries. Every other entry, dorlevexIosSdkQa and the Korea iOS one included,
    /// keeps "default".
    /// </summary>
    public static PlatformData[] all = new PlatformData[] {
        new PlatformData{channelId=99999,errorLogUrl="http://127.0.0.1",host="http://192.168.1.130:8080/" ,language = Language.ZH_CN ,
            versionUrl="http://192.168.0.177/mtj/ver/",webUrl="http://192.168.0.177/mtj/ver/" ,productName="魔天记3D开发内网",
            bundleIdentifier="com.ixdevik.mtj.ixdevikTest",apkName="ixdevikTest",useVoice = true,sendBackToUI = true,iconPath="Assets/App/icon6.png",splashPath="Assets/App/af.jpg" },
        new PlatformData{id=PlatformDataEnum.ixdevikOut,channelId=99999,errorLogUrl="http://127.0.0.1",host="http://203.0.113.10:8080/" ,language = Language.ZH_CN,
            versionUrl="http://203.0.113.10/mtj/ver/",webUrl="http://203.0.113.10/mtj/ver/" ,productName="魔天记3D开发外网",
            bundleIdentifier="com.ixdevik.mtj.ixdevikOut",apkName="ixdevikOut",useVoice = true},
            
         new PlatformData{id=PlatformDataEnum.dorlevexAndroidNormal,versionType=VersionType.release,channelId = 1004,host="http://203.0.113.20/",versionUrl="http://203.0.113.21/mtj/",webUrl="http://203.0.113.21/mtj/" , 
            productName="魔天记3D",bundleIdentifier="com.tencent.tmgp.mtj3d",apkName="mtj3d",useVoice = true},
        new PlatformData{id=PlatformDataEnum.dorlevexAndroidQa,platformId=PlatformId.dorlevex,channelId=1003,errorLogUrl="http://127.0.0.1",host="http://203.0.113.22/" ,versionUrl="http://203.0.113.23/mtj/",webUrl="http://203.0.113.23/mtj/" , 
            productName="魔天记3D_QA",bundleIdentifier="com.ixdevik.mtj.dorlevexSdkTest",useSdk = true,useVoice = true,apkName="qaAndroid_mtj3D"},
        new PlatformData{id=PlatformDataEnum.dorlevexAndroidRelease,platformId=PlatformId.dorlevex,versionType=VersionType.release,channelId=1002,errorLogUrl="http://127.0.0.1",host="http://login.publisher-a.example/" ,language = Language.ZH_CN,
            versionUrl="http://patch.publisher-a.example/hotfix/mtj/",webUrl="http://patch.publisher-a.example/hotfix/mtj/" ,productName="魔天记3D",
            bundleIdentifier="com.ixdevik.mtj.dorlevexSdkOut",useSdk = true,useVoice = true,apkName="afrh_mtj3D"},
        new PlatformData{id=PlatformDataEnum.dorlevexIosSdkQa,platformId=PlatformId.dorlevexIOS,versionType=VersionType.release,channelId=1,errorLogUrl="http://127.0.0.1",host="http://203.0.113.10:8080/" ,language = Language.ZH_CN,
            versionUrl="http://203.0.113.10/mtj_qa/ver/",webUrl="http://203.0.113.10/mtj_qa/ver/" ,productName="魔天记",
            bundleIdentifier="com.soltetors.mtj3d",useSdk = true,useVoice = true,apkName="dorlevexIosSdkQa"},
        new PlatformData{id=PlatformDataEnum.dorlevexIosSdk,platformId=PlatformId.dorlevexIOS,versionType=VersionType.release,channelId=1,errorLogUrl="http://127.0.0.1",host="http://login.publisher-a.example/" ,language = Language.ZH_CN,
            versionUrl="http://patch.publisher-a.example/hotfix/mtj/",webUrl="http://patch.publisher-a.example/hotfix/mtj/" ,productName="魔天记",
            bundleIdentifier="com.tordefen.djis.hfuq",useSdk = true,useVoice = true,apkName="dorlevexIosSdk",xcodeSign="dorlevex"},
        new PlatformData{id=PlatformDataEnum.ixdevikOutQa,channelId=99999,errorLogUrl="http://127.0.0.1",host="http://203.0.113.10:9080/" ,language = Language.ZH_CN,
            versionUrl="http://203.0.113.10/mtj_qa/ver/",webUrl="http://203.0.113.10/mtj_qa/ver/" ,productName="魔天记3D开发外网Qa",
            bundleIdentifier="com.ixdevik.mtj.ixdevikOutQa",useVoice = true,apkName="ixdevikOutQa"},
        new PlatformData{id=PlatformDataEnum.dorlevexAndroidQaYace,channelId=99999,errorLogUrl="http://127.0.0.1",host="http://login.publisher-a.example/" ,language = Language.ZH_CN,
            versionUrl="http://patch.publisher-a.example/hotfix/mtj/",webUrl="http://patch.publisher-a.example/hotfix/mtj/" ,productName="魔天记3D开发外网压测Qa",
            bundleIdentifier="com.ixdevik.mtj.ixdevikOutYaceQa",apkName="dorlevexAndroidQaYace",useVoice = true},
        new PlatformData{id=PlatformDataEnum.ixdevikSdkTest,platformId=PlatformId.dorlevex,versionType=VersionType.release,channelId=1003,errorLogUrl="http://127.0.0.1",host="http://203.0.113.30:8100/" ,
            versionUrl="http://203.0.113.23/mtj/",webUrl="http://203.0.113.23/mtj/" ,productName="剑与江湖3D",
            bundleIdentifier="com.ixdevik.mtj.dorlevexSdkOut",useVoice = true,apkName="ixdevikSdkTest"},
        new PlatformData{id=PlatformDataEnum.ixdevikKoreaTest,versionType=VersionType.release, channelId=99999 ,errorLogUrl="http://127.0.0.1",host="http://203.0.113.40:8080/" ,language=Language.KR ,
            versionUrl="http://cdn.publisher-b.example/",webUrl="http://cdn.publisher-b.example/" , productName="魔天记3D韩国测试版",
            bundleIdentifier="com.ixdevik.mtj.ixdevikKoreaTest",apkName="ixdevikKoreaTest",iconPath="Assets/App/icon1.png",splashPath="Assets/App/lorvitor.png"},
        new PlatformData{id=PlatformDataEnum.ixdevikKoreaAndGoogleRelease,platformId=PlatformId.krgoogle ,versionType=VersionType.release ,errorLogUrl="http://127.0.0.1",host="http://192.168.0.8:8080/" ,language =Language.KR,
            versionUrl="http://192.168.0.8/mtj/ver/",webUrl="http://192.168.0.8/mtj/ver/" , productName="막타",
            bundleIdentifier="g.com.noxgames.ma",apkName="막타",preloadAppSplit=true,useSdk = true,appFileName="appFiles_koreaGoogle",iconPath="Assets/App/icon1.png",splashPath="Assets/App/lorvitor.png"},
         new PlatformData{id=PlatformDataEnum.ixdevikKoreaAndGoogleRelease1,platformId=PlatformId.krgoogle ,versionType=VersionType.release ,channelId=2,errorLogUrl="http://127.0.0.1",host="http://203.0.113.40:8080/" ,language =Language.KR,
            versionUrl="http://cdn.publisher-b.example/Beta/",webUrl="http://cdn.publisher-b.example/Beta/" , productName="막타",
            bundleIdentifier="o.beta.com.noxgames.ma",apkName="막타",preloadAppSplit=true,useSdk = true,appFileName="appFiles_koreaGoogle",iconPath="Assets/App/icon1.png",splashPath="Assets/App/lorvitor.png"},           
        new PlatformData{id=PlatformDataEnum.ixdevikKoreaIOSRelease,platformId=PlatformId.krIOS ,versionType=VersionType.release ,channelId=1,errorLogUrl="http://127.0.0.1",host="http://203.0.113.40:8080/" ,language =Language.KR,
            versionUrl="http://cdn.publisher-b.example/",webUrl="http://cdn.publisher-b.example/" , productName="魔天记3D韩国测试版",
            bundleIdentifier="i.com.noxgames.ma",apkName="ixdevikKoreaTest",preloadAppSplit=true,useSdk = true,appFileName="appFiles_koreaGoogle",iconPath="Assets/App/icon1.png",splashPath="Assets/App/lorvitor.png"},    
        new PlatformData{id=PlatformDataEnum.ixdevikKoreaAndGoogleTest,platformId=PlatformId.krgoogle ,versionType=VersionType.release ,errorLogUrl="http://127.0.0.1",host="http://203.0.113.40:8080/" ,language =Language.KR,
            versionUrl="http://cdn.publisher-b.example/Beta/",webUrl="http://cdn.publisher-b.example/Beta/" , productName="막타_google",
            bundleIdentifier="g.com.noxgames.ma",apkName="막타_google",preloadAppSplit=true,useSdk = true,appFileName="appFiles_koreaGoogle",iconPath="Assets/App/icon1.png",splashPath="Assets/App/lorvitor.png"},
        new PlatformData{id=PlatformDataEnum.ixdevikKoreaAndGoogleTest1,platformId=PlatformId.krgoogle ,versionType=VersionType.release ,channelId=2,errorLogUrl="http://127.0.0.1",host="http://203.0.113.40:8080/" ,language =Language.KR,
             versionUrl="http://cdn.publisher-b.example/Beta/",webUrl="http://cdn.publisher-b.example/Beta/" , productName="막타_OneStore",
             bundleIdentifier="i.com.noxgames.ma",apkName="막타_OneStore",preloadAppSplit=true,useSdk = true,appFileName="appFiles_koreaGoogle",iconPath="Assets/App/icon1.png",splashPath="Assets/App/lorvitor.png"},    
            
        new PlatformData{id=PlatformDataEnum.ixdevikVietnamAndRelease,platformId=PlatformId.vnAndroid,versionType=VersionType.release,channelId=2,errorLogUrl="http://127.0.0.1",host="http://login.publisher-c.example:9080/",
           versionUrl="http://cdn.publisher-c.example/ver/audit/",webUrl="http://cdn.publisher-c.example/ver/audit/", language = Language.VN,productName="Ma Thiên Ký 3D",
            bundleIdentifier="vn.lanralix.mathienky3d",apkName="Ma Thiên Ký 3D",useVoice =true,useSdk = true,iconPath="Assets/App/Vn.png",splashPath="Assets/App/Vn_sp.png",appFileName="appFilesVn"},
        new PlatformData{id=PlatformDataEnum.ixdevikVietnamIOSRelease,platformId=PlatformId.vnIOS,versionType=VersionType.release ,channelId=2,errorLogUrl="http://127.0.0.1",language = Language.VN,host="http://login.publisher-c.example:9080/",
            versionUrl="http://cdn.publisher-c.example/ver/audit/",webUrl="http://cdn.publisher-c.example/ver/audit/",productName="Ma Thiên Ký 3D",
            bundleIdentifier="com.un.official",apkName="Ma Thiên Ký 3D" ,useVoice =true,useSdk = true,iconPath="Assets/App/Vn.png",splashPath="Assets/App/Vn_sp.png",xcodeSign="sdk",appFileName="appFilesVn"},

        new PlatformData{id=PlatformDataEnum.ixdevikIxmeTraAndTest,platformId=PlatformId.ixmeTraAndroid,versionType=VersionType.release,channelId=10010,errorLogUrl="http://127.0.0.1",host="http://203.0.113.50:8088/",
            versionUrl="http://203.0.113.51/mtj_gat/ver/",webUrl="http://203.0.113.51/mtj_gat/ver/", language = Language.ZH_TW,productName="魔天记3D_港澳台",
            bundleIdentifier="tw.ixmetra.mtj3d",apkName="魔天记3D_港澳台",useVoice =true,useSdk = true,sendBackToUI=true},

        new PlatformData{id=PlatformDataEnum.ixdevikIxmeTraAndRelease,platformId=PlatformId.ixmeTraAndroid,versionType=VersionType.release, channelId=10010,errorLogUrl="http://127.0.0.1",host="http://203.0.113.50:8088/",
            versionUrl="http://203.0.113.51/mtj_gat/ver/",webUrl="http://203.0.113.51/mtj_gat/ver/", language = Language.ZH_TW,productName="魔天记3D_港澳台",
            bundleIdentifier="tw.ixmetra.mtj3d",apkName="魔天记3D_港澳台",useVoice =true,useSdk = true,sendBackToUI=true},

        new PlatformData{id=PlatformDataEnum.ixdevikIxmeTraIOSTest,platformId=PlatformId.ixmeTraIOS,versionType=VersionType.release, channelId=10010,errorLogUrl="http://127.0.0.1",host="http://203.0.113.50:8088/",
            versionUrl="http://203.0.113.51/mtj_gat/ver/",webUrl="http://203.0.113.51/mtj_gat/ver/", language = Language.ZH_TW,productName="魔天记3D_港澳台",
            bundleIdentifier="com.obraro.mt",apkName="魔天记3D_港澳台",useVoice =true,useSdk = true,xcodeSign="tysdk"},
        
        new PlatformData{id=PlatformDataEnum.ixdevikIxmeTraIOSRelease,platformId=PlatformId.ixmeTraIOS,versionType=VersionType.release, channelId=10010,errorLogUrl="http://127.0.0.1",host="http://203.0.113.50:8088/",
            versionUrl="http://203.0.113.51/mtj_gat/ver/",webUrl="http://203.0.113.51/mtj_gat/ver/", language = Language.ZH_TW,productName="魔天记3D_港澳台",
            bundleIdentifier="com.obraro.mt",apkName="魔天记3D_港澳台",useVoice =true,useSdk = true,xcodeSign="tysdk"}
    };
}

/// <summary>
/// 平台配置
/// </summary>
[Serializable]
public class PlatformData
{
    /// <summary>
    /// This is the profile key. SDKFactory.CreateSDKHelp maps it to an adapter type, and any value
    /// without its own case there gets the adapter picked by operating system.
    /// </summary>
    public PlatformDataEnum id;
    /// <summary>
    /// The first entry, ixdevikOut, dorlevexAndroidNormal, ixdevikOutQa, dorlevexAndroidQaYace and
    /// ixdevikKoreaTest leave this unset, so they hold PlatformId's zero value.
    /// </summary>
    public PlatformId platformId;
    /// <summary>
    /// The first entry, ixdevikOut, dorlevexAndroidQa, ixdevikOutQa and dorlevexAndroidQaYace leave
    /// this unset, so they hold VersionType's zero value. Every other entry sets release.
    /// </summary>
    public VersionType versionType;
    /// <summary>
    /// Each entry sets a host string ending in a slash, some with an explicit port and some
    /// without.
    /// </summary>
    public string host;
    /// <summary>
    /// In every entry of the table, webUrl and versionUrl hold the same string, and each ends in a
    /// slash.
    /// </summary>
    public string webUrl;
    public string versionUrl;
    /// <summary>
    /// An entry that omits channelId holds 0. Of the entries in the table, only
    /// ixdevikKoreaAndGoogleRelease and ixdevikKoreaAndGoogleTest do this.
    /// </summary>
    public int channelId;
    // 是否使用SDK
    public bool useSdk;
    // 预加载
    public bool preloadAppSplit;
    // 使用语音
    public bool useVoice;
    // 多语言
    public Language language = Language.ZH_CN;
    // 不需要用到的字段,用工厂的方式取得固定值
    public string errorLogUrl = "http://127.0.0.1";
    /// <summary>
    /// Every entry in the table sets productName, apkName and bundleIdentifier, so these three
    /// defaults only apply to a PlatformData created without them.
    /// </summary>
    public string productName = "魔天记3D";
    public string apkName = "mtj3D";
    public string bundleIdentifier = "com.ixdevik.mtj";
    //安卓SDK
    public bool needFirtAppSplit;
    /// <summary>
    /// SDKHelper.OnTimeUpdate reads this on Escape. When it is true, the back press goes to the Lua
    /// function PanelManager.OnBackDown; when it is false, the adapter's exit panel opens. In the
    /// table only the first entry and the two IxmeTra Android entries set it.
    /// </summary>
    public bool sendBackToUI;
    /// <summary>
    /// No entry in the table sets this, so it stays the empty string everywhere.
    /// </summary>
    public string webUrlSuffix = string.Empty;
    /// <summary>
    /// The five Korea entries with useSdk share one override and the two Vietnam entries share
    /// another. Every other entry keeps "appFiles".
    /// </summary>
    public string appFileName = "appFiles";
    /// <summary>
    /// These two defaults are the same paths that the first entry sets explicitly. Only the Korea
    /// and Vietnam entries use different icon and splash images.
    /// </summary>
    public string iconPath = "Assets/App/icon6.png";
    public string splashPath = "Assets/App/af.jpg";

    //IOS SDK 多个SDK使用,区分build Xcode的宏定义
    public string xcodeSign = "default";
}
/// <summary>
/// 平台差异配置
/// </summary>
[Serializable]
public class PlatformDataOther {

    /// <summary>
    /// Holds a single string key and value. Being Serializable, it can be stored and edited through
    /// Unity serialization like PlatformData.
    /// </summary>
    public string key;
    public string value;
}
