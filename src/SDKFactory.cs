/*
 * Chooses one SDK adapter component for a platform profile id, adds it to the given GameObject and
 * returns it as SDKParent. SDKHelper.Awake calls it once with the configured platform tag, and
 * SDKHelper forwards later SDK calls to the returned component.
 */
using UnityEngine;
/// <summary>
/// SDK工厂
/// </summary>
public class SDKFactory

{
    /// <summary>
    /// 简单工厂方式
    /// </summary>
    /// <param name="platForm"></param>
    /// <param name="gameObject"></param>
    /// <returns></returns>
    public static SDKParent CreateSDKHelp(PlatformDataEnum platForm, GameObject gameObject)
    {
        SDKParent sdk;
        // AddComponent attaches a new component on every call, so two calls on one GameObject
        // leave two adapters. SDKHelper.Awake only calls this for the instance it keeps.
        switch (platForm)
        {
            // Each pair of case labels maps a test profile and a release profile of one channel to
            // the same adapter type.
            case PlatformDataEnum.dorlevexAndroidRelease:
            case PlatformDataEnum.dorlevexAndroidQa:
                sdk = gameObject.AddComponent<DorleVexSDKHelper>();
                break;
            case PlatformDataEnum.dorlevexIosSdkQa:
            case PlatformDataEnum.dorlevexIosSdk:
                sdk = gameObject.AddComponent<DorleVexIOSHelper>();
                break;
            case PlatformDataEnum.ixdevikVietnamAndRelease:
                sdk = gameObject.AddComponent<VnAndroidSdkHelper>();
                break;
            case PlatformDataEnum.ixdevikVietnamIOSRelease:
                sdk = gameObject.AddComponent<VnIOSSdkHelper>();
                break;
            case PlatformDataEnum.ixdevikIxmeTraIOSTest:
            case PlatformDataEnum.ixdevikIxmeTraIOSRelease:
                sdk = gameObject.AddComponent<TyIOSSdkHelper>();
                break;
            case PlatformDataEnum.ixdevikIxmeTraAndTest:
                sdk = gameObject.AddComponent<TWAndroidSdkHelper>();
                break;
            // Listing these two ids has the same effect as default. Every id without its own case,
            // all Korea profiles included, also ends up in this branch.
            case PlatformDataEnum.ixdevikTest:
            case PlatformDataEnum.ixdevikOut:
            default:
                // With no channel adapter, the choice is made by the running OS. The editor and
                // desktop get IxdevikSDKHelper.
                if (Application.platform == RuntimePlatform.Android)
                {
                    sdk = gameObject.AddComponent<AndriodSDKParent>();
                }
                else
                {
                    if (Application.platform == RuntimePlatform.IPhonePlayer)
                    {
                        sdk = gameObject.AddComponent<IOSSDKParent>();
                    }
                    else
                    {
                        sdk = gameObject.AddComponent<IxdevikSDKHelper>();
                    }
                }
                break; 
        }
        return sdk;
    }
}
