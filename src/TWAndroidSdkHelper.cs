/*
 * Android channel adapter that maps login, logout, exit, payment, account switching, extra data,
 * sub-channel and environment queries straight onto activity methods, with no capability checks.
 * User name, game string and app update stay on the base defaults.
 */
using UnityEngine;

public class TWAndroidSdkHelper : AndriodSDKParent
{
    public TWAndroidSdkHelper()
    {
    }

    public override void AutoLogin()
    {
        javaObject.Call("login");
    }

    public override void DoExit()
    {
        javaObject.Call("exit");
    }

    public override string GetGameStr()
    {
        return base.GetGameStr();
    }

    public override string GetSDKToken()
    {
        return javaObject.Call<string>("GetSDKToken");
    }

    public override string GetSdkUserName()
    {
        return base.GetSdkUserName();
    }

    public override string GetUserId()
    {
        return javaObject.Call<string>("GetUserName");
    }

    public override void LoginOut()
    {
        javaObject.Call("logout");
    }

    public override void Pay(string payData)
    {
        javaObject.Call("Pay", payData);
    }

    public override void SubmitExtraData(string data, int type)
    {
        // Logs the type before forwarding to the activity.
        Debug.Log("SubmitExtraData" + type);
        javaObject.Call("SubmitExtraData", data, type);
    }

    public override void SwitchAccount()
    {
        javaObject.Call("switchLogin");
    }

    public override void UpdateApp(string url)
    {
        base.UpdateApp(url);
    }

    public override int GetSubChannelId()
    {
        return javaObject.Call<int>("GetSubChannelID");
    }

    public override int GetEvn()
    {
        // The environment comes from the activity instead of the base constant 1.
        return javaObject.Call<int>("GetEvn");
    }
}
