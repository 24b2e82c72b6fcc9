/*
 * Android channel adapter that forwards calls straight to activity methods. GetExitPanel is routed
 * to DoExit, so every exit request goes to the native exit call. GetEvn isn't overridden, so the
 * environment stays at the base value of 1.
 */
using UnityEngine;

public class VnAndroidSdkHelper : AndriodSDKParent
{
    public VnAndroidSdkHelper()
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

    public override void GetExitPanel()
    {
        DoExit();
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
        // The Java side returns an int id, which is converted to text to fit the base signature.
        return javaObject.Call<int>("GetUserId").ToString();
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
}
