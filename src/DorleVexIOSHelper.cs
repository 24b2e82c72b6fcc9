/*
 * Inherits everything unchanged from IOSSDKParent's native iOS bindings.
 */
using UnityEngine;

public class DorleVexIOSHelper : IOSSDKParent
{
    public DorleVexIOSHelper()
    {
    }
}
