// Library stand-in: the tracking SDK; it sends nothing anywhere and only logs each call.
using UnityEngine;

public class Tracking
{
    static readonly Tracking instance = new Tracking();

    public static Tracking Instance { get { return instance; } }

    public void init(string appKey, string channelId)
    {
        Debug.Log("Tracking.init " + appKey + " " + channelId);
    }

    public void register(string account)
    {
        Debug.Log("Tracking.register " + account);
    }

    public void login(string account)
    {
        Debug.Log("Tracking.login " + account);
    }

    public void setOrder(string transactionId, string currencyType, float amount)
    {
        Debug.Log("Tracking.setOrder " + transactionId + " " + currencyType + " " + amount);
    }
}
