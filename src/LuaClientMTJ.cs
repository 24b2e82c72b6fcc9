/*
 * Customizes the Lua client so scripts load through LuaLoadFileMTJ, cjson opens with the standard
 * libraries, Common/Global.lua runs before the base startup, and Main receives the game's debug
 * flag. CallLuaFunction is a static helper that looks up a global Lua function by name, calls it
 * and releases the handle.
 */
using UnityEngine;
using LuaInterface;
public class LuaClientMTJ : LuaClient
{
    public LuaClientMTJ()
    {

    }
    protected override LuaFileUtils InitLoader()
    {
        return LuaLoadFileMTJ.Instance;
    }

    protected override void OpenLibs()
    {
        base.OpenLibs ();
        OpenCJson ();
    }
    protected override void CallMain()
    {
        LuaFunction main = luaState.GetFunction ("Main", true);
        main.BeginPCall ();
        main.Push (GameConfig.instance.debugFlg);
        main.PCall ();
        main.EndPCall ();
        main.Dispose ();
        main = null;
    }
    protected override void StartMain()
    {
        luaState.DoFile("Common/Global.lua");
        base.StartMain ();

    }

    public static object[] CallLuaFunction(string funcName,object p1 = null, object p2 = null ,object p3 = null,object p4 = null,object p5 = null,object p6 = null
                                           ,object p7 = null,object p8 = null,object p9 = null)
    {
        // Returns null when no client exists, so calls made before startup or after teardown do
        // nothing.
        if (LuaClient.Instance == null) {
            return null;
        }
        LuaFunction l_MainFunc = LuaClientMTJ.GetMainState ().GetFunction (funcName, true);
        if (l_MainFunc == null) {
            return null;
        }
        // All nine arguments are always passed, and unset ones are passed as null.
        object[] result = l_MainFunc.Call (p1, p2, p3, p4, p5, p6, p7, p8, p9);
        l_MainFunc.Dispose ();
        l_MainFunc = null;
        return result;
    }

    public override void Destroy()
    {
        // DisposeGame runs on the Lua side before the loop object and the base state are torn
        // down.
        CallLuaFunction ("DisposeGame");
        if (loop != null)
        {
            loop.Destroy();
            GameObject.DestroyImmediate(loop);
            loop = null;
        }
       
        base.Destroy ();
    }

}
