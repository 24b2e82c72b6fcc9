/*
 * Collects device details once and posts them, with a signature, to the platform log server. Awake
 * keeps the first instance as the static instance and picks a log backend by platform. It then
 * reads the backend's device info JSON into the public fields and derives logSign from it. Each
 * request method builds the same form from these fields, adds its own extras, and posts to the
 * host plus a log path through WWW without waiting for or reading the reply.
 */
using UnityEngine;
using Core.Utilities;
using Core.Net;

public class LogHelp : MonoBehaviour
{

    /// <summary>
    /// Holds the first LogHelp to wake; any later one removes its own component in Awake.
    /// </summary>
    static LogHelp _instance;

    public static LogHelp instance { get { return _instance; } }
    public int channel_id = 99999;

    private BaseLog logIns;
    /// <summary>
    /// Reads the channel id from config first, but the GetChannelId call below replaces it with the
    /// platform log's value, so the config value only survives if GetChannelId returns it.
    /// </summary>
    void Awake()
    {

        channel_id = GameConfig.instance.platformData.channelId;
        if (_instance == null)
        {
            _instance = this;
        }
        else {
            Destroy(this);
        }

        // The editor and other non-mobile platforms use BaseLog and report as windows unless
        // device info supplies another os_name.
        if (Application.isEditor)
        {
            logIns = new BaseLog();
            os_name = "windows";
        }
        else if (Application.isMobilePlatform)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                logIns = new AndroidLog();
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                logIns = new IOSLog();
            }

        }
        else {
            logIns = new BaseLog();
            os_name = "windows";
        }
        channel_id = logIns.GetChannelId();
        content = logIns.GetDeviceInfo();
        // Reads each JSON key into the matching field. group_id goes through int.Parse, so a
        // non-integer value throws, and os_name from the JSON replaces the default set above.
        if (!string.IsNullOrEmpty(content))
        {
            AlvaNia.Json.JsonData jsdata = AlvaNia.Json.JsonData.ToJsonObject(content);
            udid = jsdata["udid"].ToString();
            device_model = jsdata["device_model"].ToString();
            os_ver = jsdata["os_ver"].ToString();
            group_id = int.Parse(jsdata["group_id"].ToString());
            mac_addr = jsdata["mac_addr"].ToString();
            os_name = jsdata["os_name"].ToString();
            // The signature is the lowercase MD5 of udid followed by the client secret; without
            // device info, only the secret is hashed.
            logSign = Util.md5(udid + GameConfig.clientSecret).ToLower();
        }
        else
        {
            logSign = Util.md5(GameConfig.clientSecret).ToLower();
        }
        Debug.Log(content);
    }


    [HideInInspector]
    public int group_id = default(int);
    [HideInInspector]
    public string content = default(string);
    [HideInInspector]
    public string device_model = string.Empty;
    [HideInInspector]
    public string os_ver = string.Empty;
    [HideInInspector]
    public string mac_addr = string.Empty;
    [HideInInspector]
    public string udid = string.Empty;
    [HideInInspector]
    public string app_ver = string.Empty;
    /// <summary>
    /// Not written by this class; each request instead reads GetNetworkState into a local of the
    /// same name.
    /// </summary>
    [HideInInspector]
    public string network = string.Empty;
    [HideInInspector]
    public string os_name = string.Empty;
    [HideInInspector]
    public string app_channel = string.Empty;
    /// <summary>
    /// Set by SetPlatformTag, but the requests send GameConfig.instance.strPlatformId instead.
    /// </summary>
    [HideInInspector]
    public string platform_tag = string.Empty;
    [HideInInspector]
    public string logSign = string.Empty;

    public void SetPlatformTag(string platformTag)
    {
        platform_tag = platformTag;
    }

    public void SetAppVer(string ver)
    {
        // Always empty in the editor, so a version is sent only from a player build.
        if (Application.isEditor)
        {
            app_ver = string.Empty;
        }
        else {
            app_ver = ver;
        }
    }

    public string GetNetworkState()
    {
        return logIns.GetNetWorkState();
    }

    public string GetDeviceInfo()
    {
        return content;
    }

    /// <summary>
    /// 更新记录
    /// </summary>
    /// <param name="reachUpdateTimeStamp">到达更新界面的时间戳</param>
    /// <param name="updateStatus">更改更新状态 1完成 0 取消</param>
    /// <param name="useTime">更新用时</param>
    public void UpdateVersionHttpRequest(long reachUpdateTimeStamp, int updateStatus, int useTime)
    {
        string sign = logSign;
        // The host is joined directly to the path, so it must end with a slash for the URL to be
        // valid.
        string url = GameConfig.instance.platformData.host + "log/update";
        string network = GetNetworkState();
        WWWForm wf = new WWWForm();
        wf.AddField("sign", sign);
        wf.AddField("device_model", device_model);
        wf.AddField("os_name", os_name);
        wf.AddField("os_ver", os_ver);
        wf.AddField("mac_addr", mac_addr);
        wf.AddField("udid", udid);
        wf.AddField("app_ver", app_ver);
        wf.AddField("network", network);
        wf.AddField("platform_tag", GameConfig.instance.strPlatformId);
        wf.AddField("group_id", group_id);
        wf.AddField("channel_id", channel_id);

        wf.AddField("reach_update_time", reachUpdateTimeStamp.ToString());
        wf.AddField("update_status", updateStatus.ToString());
        // Util.GetTime() is integer-divided by 1000, so 123456789 becomes 123456.
        wf.AddField("update_time", (Util.GetTime() / 1000).ToString());
        wf.AddField("use_time", useTime.ToString());

        // Constructing the WWW starts the request. The object is not kept, so the response and any
        // error go unchecked.
        WWW w = new WWW(url, wf);
    }

    /// <summary>
    /// Same form as UpdateVersionHttpRequest without the four update fields, posted to
    /// log/activation.
    /// </summary>
    public void ActiveGameHttpRequest()
    {
        string sign = logSign;
        string url = GameConfig.instance.platformData.host + "log/activation";
        string network = GetNetworkState();
        WWWForm wf = new WWWForm();
        wf.AddField("sign", sign);
        wf.AddField("device_model", device_model);
        wf.AddField("os_name", os_name);
        wf.AddField("os_ver", os_ver);
        wf.AddField("mac_addr", mac_addr);
        wf.AddField("udid", udid);
        wf.AddField("app_ver", app_ver);
        wf.AddField("network", network);
        wf.AddField("platform_tag", GameConfig.instance.strPlatformId);
        wf.AddField("group_id", group_id);
        wf.AddField("channel_id", channel_id);

        WWW w = new WWW(url, wf);
    }

    public void DecodeGameFinishHttpRequest()
    {
        string sign = logSign;
        string url = GameConfig.instance.platformData.host + "log/decodeFinish";
        string network = GetNetworkState();
        WWWForm wf = new WWWForm();
        wf.AddField("sign", sign);
        wf.AddField("device_model", device_model);
        wf.AddField("os_name", os_name);
        wf.AddField("os_ver", os_ver);
        wf.AddField("mac_addr", mac_addr);
        wf.AddField("udid", udid);
        wf.AddField("app_ver", app_ver);
        wf.AddField("network", network);
        wf.AddField("platform_tag", GameConfig.instance.strPlatformId);
        wf.AddField("group_id", group_id);
        wf.AddField("channel_id", channel_id);

        WWW w = new WWW(url, wf);
    }

    public void DecodeGameFinishHttp(int step)
    {
        string sign = logSign;
        // The step is appended to the path, so step 3 posts to the host plus log/decode3.
        string url = GameConfig.instance.platformData.host + "log/decode" + step;
        string network = GetNetworkState();
        WWWForm wf = new WWWForm();
        wf.AddField("sign", sign);
        wf.AddField("device_model", device_model);
        wf.AddField("os_name", os_name);
        wf.AddField("os_ver", os_ver);
        wf.AddField("mac_addr", mac_addr);
        wf.AddField("udid", udid);
        wf.AddField("app_ver", app_ver);
        wf.AddField("network", network);
        wf.AddField("platform_tag", GameConfig.instance.strPlatformId);
        wf.AddField("group_id", group_id);
        wf.AddField("channel_id", channel_id);

        WWW w = new WWW(url, wf);
    }

    /// <summary>
    /// 解压文件 执行次数 成功总次数的log
    /// </summary>
    public void DecodeGameStartHttp()
    {
        Debug.Log("DecodeGameStartHttp");
        string sign = logSign;
        string url = GameConfig.instance.platformData.host + "log/decodeStart";
        string network = GetNetworkState();
        WWWForm wf = new WWWForm();
        wf.AddField("sign", sign);
        wf.AddField("device_model", device_model);
        wf.AddField("os_name", os_name);
        wf.AddField("os_ver", os_ver);
        wf.AddField("mac_addr", mac_addr);
        wf.AddField("udid", udid);
        wf.AddField("app_ver", app_ver);
        wf.AddField("network", network);
        wf.AddField("platform_tag", GameConfig.instance.strPlatformId);
        wf.AddField("group_id", group_id);
        wf.AddField("channel_id", channel_id);

        WWW w = new WWW(url, wf);
    }

}
