using UnityEngine;

/// <summary>
/// Uses the SDKParent defaults, so login fails and payment reports success without any SDK.
/// </summary>
public class IxdevikSDKHelper : SDKParent
{
    public IxdevikSDKHelper()
    {
    }
}
