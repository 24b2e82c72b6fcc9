/*
 * Android implementation of the BaseLog queries: device info and network state come from
 * same-named Java methods on the current Unity activity, while the channel id is read from Java
 * only on the dorlevex platform and otherwise falls back to the shared default.
 */
using UnityEngine;

public class AndroidLog : BaseLog
{
    private AndroidJavaObject _javaObject;
    public AndroidJavaObject javaObject
    {
        get
        {
            // The activity is cached after the first successful lookup; a null result is not
            // cached, so the next access retries the lookup.
            if (_javaObject == null)
            {
                using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    _javaObject = jc.GetStatic<AndroidJavaObject>("currentActivity");
                    if (_javaObject != null)
                    {
                        Debug.Log(_javaObject);
                    }
                    else
                    {
                        Debug.Log("get static object fail ***");
                    }
                }
            }

            return _javaObject;
        }
    }

    public override string GetDeviceInfo()
    {
        return javaObject.Call<string>("GetDevicesInfo");
    }

    public override string GetNetWorkState()
    {
        return javaObject.Call<string>("GetNetworkState");
    }

    public override int GetChannelId()
    {
        if (GameConfig.instance.platformData.platformId == PlatformId.dorlevex)
        {
            var channelId = javaObject.Call<int>("GetChannelId");
            Debug.Log("channelId" + channelId);
            return channelId;
        }
        else
        {
            return base.GetChannelId();
        }
    }
}
