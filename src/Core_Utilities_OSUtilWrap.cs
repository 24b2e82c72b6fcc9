/// <summary>
/// Exposes Core.Utilities.OSUtil to Lua through ToLua. Register declares the class and binds a
/// ClearMemory function, a New constructor, string conversion and two read-only boolean properties.
/// Each callback checks the Lua stack, calls the static C# member and pushes any result. It returns
/// how many values it pushed, and turns a thrown exception into a Lua error.
/// </summary>
public class Core_Utilities_OSUtilWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(Core.Utilities.OSUtil), typeof(object));
		L.RegFunction("ClearMemory", ClearMemory);
		L.RegFunction("New", _CreateCore_Utilities_OSUtil);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		// Passing null as the setter leaves NetAvailable and IsWifi readable but not assignable
		// from Lua.
		L.RegVar("NetAvailable", get_NetAvailable, null);
		L.RegVar("IsWifi", get_IsWifi, null);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateCore_Utilities_OSUtil(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// Only a call with no arguments builds an object: New(1) leaves a stack count of 1 and
			// raises the error below.
			if (count == 0)
			{
				Core.Utilities.OSUtil obj = new Core.Utilities.OSUtil();
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Core.Utilities.OSUtil.New");
			}
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_NetAvailable(System.IntPtr L)
	{
		try
		{
			LuaInterface.LuaDLL.lua_pushboolean(L, Core.Utilities.OSUtil.NetAvailable);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_IsWifi(System.IntPtr L)
	{
		try
		{
			LuaInterface.LuaDLL.lua_pushboolean(L, Core.Utilities.OSUtil.IsWifi);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int ClearMemory(System.IntPtr L)
	{
		try
		{
			// A call that passes any arguments fails here before memory is cleared.
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			Core.Utilities.OSUtil.ClearMemory();
			// Returns 0 because nothing is pushed back to Lua.
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
