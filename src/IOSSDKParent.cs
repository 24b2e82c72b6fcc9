/*
 * Implements SDKParent for iOS through functions linked into the app binary; most members are
 * one-to-one wrappers. Only battery and signal strength do work on the C# side: the battery level
 * is scaled, and the signal source is picked by reachability in the same way as the Android
 * parent. Members not overridden here keep SDKParent's defaults.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class IOSSDKParent : SDKParent {

    /// <summary>
    /// "__Internal" binds to native code linked statically into the iOS player, so these entry
    /// points only resolve in device builds.
    /// </summary>
    [DllImport("__Internal")]
    private static extern string _InitCallBackGameObject(string callBackObjectName,string callBackMethod);


    [DllImport("__Internal")]
    private static extern string _callStringMethod (string className, string methodName, string json);

    [DllImport("__Internal")]
    public static extern float GetiOSBatteryLevel();


    [DllImport("__Internal")]
    public static extern float GetStrengthSignal();

    [DllImport("__Internal")]
    public static extern float GetStrengthSignal2();

    [DllImport("__Internal")]
    public static extern void _CopyToClipboard(string str);

    [DllImport("__Internal")]
    public static extern string _GetSDKToken();

    [DllImport("__Internal")]
    public static extern void _AutoLogin();

    [DllImport("__Internal")]
    public static extern void _UpdateApp(string url);

    [DllImport("__Internal")]
    public static extern void _LogOut();

    [DllImport("__Internal")]
    public static extern void _Pay(string data);

    [DllImport("__Internal")]
    public static extern string _GetUserId();

    [DllImport("__Internal")]
    public static extern void _SubmitExtraData(string data,int type);

    [DllImport("__Internal")]
    public static extern string _GetSdkUserName();


    [DllImport("__Internal")]
    public static extern void _ShowAccountCenter();

    [DllImport("__Internal")]
    public static extern int _GetSubChannelId();

    /// <summary>
    /// 获取获取渠道环境
    /// </summary>
    /// <value>The type of the env.</value>
    [DllImport("__Internal")]
    public static extern int _GetEnv();

    public override void Init(string callBackObjectName)
    {
        // The string returned by the native init is discarded.
        _InitCallBackGameObject(callBackObjectName, "OnMessage");
    }

    public override void AutoLogin()
    {
        _AutoLogin();
    }

    public override void LoginOut()
    {
        _LogOut();
    }

    public override void Pay(string payData)
    {
        _Pay(payData);
    }

    public override void UpdateApp(string url)
    {
        _UpdateApp(url);
    }

    public override string GetSDKToken()
    {
        return _GetSDKToken();
    }

    public override string GetUserId()
    {
        return _GetUserId();
    }

    public override string GetSdkUserName()
    {
        return _GetSdkUserName();
    }

    public override void SubmitExtraData(string data, int type)
    {
        _SubmitExtraData(data, type);
    }

    public override void ShowAccountCenter()
    {
        _ShowAccountCenter();
    }

    public override int GetSubChannelId()
    {
        return _GetSubChannelId();
    }

    /// <summary>
    /// Forwards the native _GetEnv result; the GetEvn spelling must stay as it is to override the
    /// base method.
    /// </summary>
    public override int GetEvn()
    {
        return _GetEnv();
    }

    public override float GetBatteryLevel()
    {
        // Scaled by 100, so a native 0.75 reports 75, the same percentage scale as the Android
        // capacity file.
        float result = GetiOSBatteryLevel() * 100;
        return result;
    }

    public override float GetSignalStrength()
    {
        // Offline gives 0, carrier data uses GetStrengthSignal, and a local network uses
        // GetStrengthSignal2; any other state stays -1.
        float result = -1;
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            result = 0;
        }
        else if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
        {
            result = GetStrengthSignal();
        }
        else if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            result = GetStrengthSignal2();
        }
        return result;
    }

    public override void CopyTextToClipboard(string str)
    {
        _CopyToClipboard(str);
    }

    public override string CallStringMethod (string className, string methodName, string json)
    {
		return _callStringMethod (className, methodName, json);
	}

	
}
