using System;
using LuaInterface;

public class UnityEngine_FogModeWrap
{
	public static void Register(LuaState L)
	{
		L.BeginEnum(typeof(UnityEngine.FogMode));
		// Each constant is registered with a getter and a null setter, so Lua can read it but not
		// assign it.
		L.RegVar("Linear", get_Linear, null);
		L.RegVar("Exponential", get_Exponential, null);
		L.RegVar("ExponentialSquared", get_ExponentialSquared, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Linear(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.FogMode.Linear);
		// The return value tells Lua how many results were pushed.
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Exponential(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.FogMode.Exponential);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_ExponentialSquared(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.FogMode.ExponentialSquared);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L)
	{
		// The Lua number arrives as a double and the cast truncates toward zero, so 2.7 becomes 2.
		int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
		// The integer is cast directly, so it yields a FogMode even when it matches no named
		// member.
		UnityEngine.FogMode o = (UnityEngine.FogMode)arg0;
		ToLua.Push(L, o);
		return 1;
	}
}
