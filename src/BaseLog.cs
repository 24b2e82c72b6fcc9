/*
 * Default device, network and channel values used where no platform subclass overrides them: a
 * fixed wifi string, a fixed device JSON string, and the channel id kept by LogHelp.
 */
using UnityEngine;

public class BaseLog  
{
    public virtual string GetNetWorkState()
    {
        return "wifi";
    }

    public virtual string GetDeviceInfo()
    {
        return "{\"group_id\":2,\"device_model\":\"samsung#GT-I9308#ARMv7 Processor rev 0 (v7l)#4#200000#\",\"mac_addr\":\"00:00:5e:00:53:01\",\"udid\":\"000000000000001\",\"os_name\":\"android\",\"os_ver\":\"4.3\"}";
    }

    public virtual int GetChannelId()
    {
        return LogHelp.instance.channel_id;
    }
}
