/*
 * Registers the wrapped C# types with a LuaState, nesting BeginModule and EndModule so that each
 * type lands in a Lua table named after its namespace, such as Core.Manager or UnityEngine. The
 * six BeginModule calls are closed by six EndModule calls, and the last one closes the global
 * module opened with null, so adding a module needs a matching EndModule.
 */
using LuaInterface;

/// <summary>
/// Registers every Lua wrap in its module.
/// </summary>
public static class LuaBinder
{
    public static void Bind(LuaState L)
    {
        L.BeginModule(null);
        UserConfigWrap.Register(L);
        UtilWrap.Register(L);
        VoiceInterfaceWrap.Register(L);
        UIWidgetContainerWrap.Register(L);
        L.BeginModule("UnityEngine");
        UnityEngine_FogModeWrap.Register(L);
        L.EndModule();
        L.BeginModule("Core");
        L.BeginModule("Manager");
        Core_Manager_EventManagerWrap.Register(L);
        Core_Manager_OTManagerWrap.Register(L);
        Core_Manager_SocketManagerWrap.Register(L);
        L.EndModule();
        L.BeginModule("Utilities");
        Core_Utilities_OSUtilWrap.Register(L);
        Core_Utilities_TimeUtilWrap.Register(L);
        Core_Utilities_UIUtilWrap.Register(L);
        L.EndModule();
        L.BeginModule("Net");
        Core_Net_ByteBufferWrap.Register(L);
        L.EndModule();
        L.EndModule();
        L.EndModule();
    }
}
