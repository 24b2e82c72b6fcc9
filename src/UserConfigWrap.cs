/// <summary>
/// Exposes UserConfig to Lua scripts through ToLua. Register builds a class table holding four
/// functions, a tostring hook and a configDic property. Each callback checks its arguments on the
/// Lua stack, calls the matching UserConfig member and returns the number of values it pushed. Any
/// exception is passed to toluaL_exception, which turns it into a Lua error.
/// </summary>
public class UserConfigWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(UserConfig), typeof(System.Object));
		L.RegFunction("GetInstance", GetInstance);
		L.RegFunction("Save", Save);
		L.RegFunction("GetValue", GetValue);
		L.RegFunction("SetConfig", SetConfig);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.RegVar("configDic", get_configDic, set_configDic);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetInstance(System.IntPtr L)
	{
		try
		{
			// GetInstance takes no arguments, so Lua must call it with dot syntax; a colon call
			// passes one argument and fails this count check.
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			UserConfig o = UserConfig.GetInstance();
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Save(System.IntPtr L)
	{
		try
		{
			// The receiver counts as stack slot 1, so obj:Save() arrives as exactly one argument.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UserConfig obj = (UserConfig)LuaInterface.ToLua.CheckObject(L, 1, typeof(UserConfig));
			obj.Save();
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetValue(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UserConfig obj = (UserConfig)LuaInterface.ToLua.CheckObject(L, 1, typeof(UserConfig));
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			string o = obj.GetValue(arg0);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetConfig(System.IntPtr L)
	{
		try
		{
			// Three slots are expected: the receiver, the key and the value, as in
			// obj:SetConfig(key, value).
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			UserConfig obj = (UserConfig)LuaInterface.ToLua.CheckObject(L, 1, typeof(UserConfig));
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			string arg1 = LuaInterface.ToLua.CheckString(L, 3);
			obj.SetConfig(arg0, arg1);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_configDic(System.IntPtr L)
	{
		object o = null;

		try
		{
			// ToObject, unlike CheckObject, does not type-check, so a nil receiver gives null. The
			// cast then passes, reading configDic throws, and the catch reports the nil-index
			// message.
			o = LuaInterface.ToLua.ToObject(L, 1);
			UserConfig obj = (UserConfig)o;
			System.Collections.Generic.Dictionary<string,string> ret = obj.configDic;
			LuaInterface.ToLua.PushObject(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index configDic on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_configDic(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UserConfig obj = (UserConfig)o;
			// The whole dictionary reference is replaced rather than merged, so later changes to
			// that table are visible through configDic.
			System.Collections.Generic.Dictionary<string,string> arg0 = (System.Collections.Generic.Dictionary<string,string>)LuaInterface.ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.Dictionary<string,string>));
			obj.configDic = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index configDic on a nil value" : e.Message);
		}
	}
}
