/*
 * Static configuration for the Lua runtime: source and read/write directory paths, a platform
 * folder name, and two on/off switches for socket support and the debugger. The paths are fixed
 * once, when the class is first used.
 */
using UnityEngine;
using LuaInterface;

public static class LuaConst
{
    //lua代码目录,真实路径
    public static string luaDir = Application.dataPath + "/Resources/Lua";
    public static string toluaDir = Application.dataPath + "/Resources/Lua/";
    public static string osDir = "Android";  //os 用Android IOS
    //运行时Lua的读写路径
    public static string luaResDir = string.Format("{0}/{1}/Lua", Application.persistentDataPath, osDir);
    public static string zbsDir = luaResDir + "/mobdebug/";            //ZeroBraneStudio目录


    public static bool openLuaSocket = true;              //是否打开LuaSocket功能
    public static bool openZbsDebugger = false;            //是否打开调试器
}
