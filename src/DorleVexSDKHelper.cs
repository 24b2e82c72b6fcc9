/*
 * Android channel adapter that sends account, payment and exit calls to the activity and also
 * reports registration, login and order events to Tracking.Instance. Capability checks ask the
 * Java side before a path is chosen. When the channel offers nothing, it falls back to the base
 * exit panel or to a local switch-account message. Tracking is initialised in Init, after the
 * callback object has been registered.
 */
using Core;
using LuaInterface;
using AlvaNia.Json;
using UnityEngine;

public class DorleVexSDKHelper : AndriodSDKParent
{
    public DorleVexSDKHelper()
    {
    }

    protected override void Start()
    {
        base.Start();
    }

    public override void DoExit()
    {
        // A native 1 means the channel has its own exit flow. This class overrides GetExitPanel to
        // call DoExit, so the explicit base.GetExitPanel call is what shows the game's panel
        // instead of looping back.
        var isSupportExit = javaObject.Call<int>("isSupportExit");
        if (isSupportExit == 1)
        {
            javaObject.Call("exit");
        }
        else
        {
            base.GetExitPanel();
        }
    }

    public override void GetExitPanel()
    {
        DoExit();
    }

    public override void ShowLoginView()
    {
    }

    public override void LogOutCallback()
    {
    }

    public override void Init(string callBackObjectName)
    {
        base.Init(callBackObjectName);
        Tracking.Instance.init("YOUR_TRACKING_APP_KEY", "_default_");
    }

    public override void LoginOut()
    {
        javaObject.Call("logout");
    }

    public override void AutoLogin()
    {
        javaObject.Call("login");
    }

    public override string GetSDKVersionCode()
    {
        return javaObject.Call<string>("GetSDKVersionCode");
    }

    public override string GetSDKToken()
    {
        return javaObject.Call<string>("GetSDKToken");
    }

    public override string GetUserId()
    {
        // The Java side returns an int id, which is converted to text to fit the base signature.
        return javaObject.Call<int>("GetUserId").ToString();
    }

    public override string GetSdkUserName()
    {
        return javaObject.Call<string>("GetUserName");
    }

    public override int IsSupportSwitchLogin()
    {
        var res = javaObject.Call<int>("IsSupportSwitchLogin");
        // A 0 falls through to asking whether logout is supported, so a channel that only supports
        // logout still reports that switching is possible.
        if (res == 0)
        {
            return javaObject.Call<int>("isSupportFunc", "logout");
        }
        return res;
    }

    public override void SubmitExtraData(string data, int type)
    {
        // Role creation is reported as a registration and entering the game as a login; both
        // expect a "roleID" field in the JSON.
        if (type == SDKHelper.TYPE_CREATE_ROLE)
        {
            var jsonData = JsonData.ToJsonObject(data);
            Tracking.Instance.register(jsonData["roleID"].ToString());
        }
        else if (type == SDKHelper.TYPE_ENTER_GAME)
        {
            var jsonData = JsonData.ToJsonObject(data);
            Tracking.Instance.login(jsonData["roleID"].ToString());
        }
        // Tracking runs first, so in both tracked cases JSON without a "roleID" throws before the
        // data reaches Java.
        javaObject.Call("SubmitExtraData", data, type);
    }

    public override void Pay(string payData)
    {
        // Sets the TCP client's dotCutNet flag before the payment starts.
        TcpGameClientForLua.ins.dotCutNet = true;
        var jsonData = JsonData.ToJsonObject(payData);

        // The price is parsed from its JSON text, so "6" gives 6f, and recorded in CNY. A price
        // that doesn't parse throws before Pay reaches Java.
        Tracking.Instance.setOrder(jsonData["orderId"].ToString(), "CNY", float.Parse(jsonData["price"].ToString()));
        javaObject.Call("Pay", payData);
    }

    public override void SwitchAccount()
    {
        // Tries switchLogin first, then logout. With neither, it sends MSG_SWITCH_ACCOUNT to the
        // game directly so the flow can continue.
        int isSupportSwitchLogin = javaObject.Call<int>("isSupportFunc", "switchLogin");
        if (isSupportSwitchLogin == 1)
        {
            javaObject.Call("switchLogin");
        }
        else if (javaObject.Call<int>("isSupportFunc", "logout") == 1)
        {
            javaObject.Call("logout");
        }
        else
        {
            Debug.Log("SwitchAccount没有对应接口");
            SDKHelper.instance.OnMessage(SDKHelper.MSG_SWITCH_ACCOUNT);
        }
    }

    public override void ShowAccountCenter()
    {
        javaObject.Call("ShowAccountCenter");
    }

    public override string GetSdkExtension()
    {
        return javaObject.Call<string>("GetSdkExtension");
    }

    public override int GetSubChannelId()
    {
        return javaObject.Call<int>("GetSubChannelID");
    }

    public override string GetCurChannelSubName()
    {
        return javaObject.Call<string>("GetSubChannelSubName");
    }
}
