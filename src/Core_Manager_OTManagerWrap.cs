/*
 * Exposes Core.Manager.OTManager to Lua through ToLua: Register maps each name to a static
 * callback that checks the Lua stack, forwards to the manager and pushes any result. Get is bound
 * to a static member and takes no manager, while the other methods expect the manager at index 1.
 * Exceptions thrown by the manager reach Lua as Lua errors.
 */
using System;
using LuaInterface;

public class Core_Manager_OTManagerWrap
{
	/// <summary>
	/// instance is registered with a getter only, so Lua has no setter to call for it.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(Core.Manager.OTManager), typeof(System.Object), null);
		L.RegFunction("ContainsOT", ContainsOT);
		L.RegFunction("AddOT", AddOT);
		L.RegFunction("Clear", Clear);
		L.RegFunction("LoadOT", LoadOT);
		L.RegFunction("LoadDefaultOT", LoadDefaultOT);
		L.RegFunction("Get", Get);
		L.RegFunction("GetOT", GetOT);
		L.RegFunction("New", _CreateCore_Manager_OTManager);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("instance", get_instance, null);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateCore_Manager_OTManager(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Only the parameterless constructor is bound; New with any arguments raises a Lua
			// error.
			if (count == 0)
			{
				Core.Manager.OTManager obj = new Core.Manager.OTManager();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Core.Manager.OTManager.New");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ContainsOT(IntPtr L)
	{
		try
		{
			// Exactly the manager and a name are required.
			ToLua.CheckArgsCount(L, 2);
			Core.Manager.OTManager obj = (Core.Manager.OTManager)ToLua.CheckObject(L, 1, typeof(Core.Manager.OTManager));
			string name = ToLua.CheckString(L, 2);
			bool ret = obj.ContainsOT(name);
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int AddOT(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Two overloads, told apart by argument count with types checked from index 1:
			// (manager, name) and (manager, table name, default); a mismatch in either count or
			// type falls to the error branch.
			if (count == 2 && TypeChecker.CheckTypes(L, 1, typeof(Core.Manager.OTManager), typeof(string)))
			{
				Core.Manager.OTManager obj = (Core.Manager.OTManager)ToLua.ToObject(L, 1);
				string name = ToLua.ToString(L, 2);
				obj.AddOT(name);
				return 0;
			}
			else if (count == 3 && TypeChecker.CheckTypes(L, 1, typeof(Core.Manager.OTManager), typeof(string), typeof(string)))
			{
				Core.Manager.OTManager obj = (Core.Manager.OTManager)ToLua.ToObject(L, 1);
				string tTableName = ToLua.ToString(L, 2);
				string defaultOT = ToLua.ToString(L, 3);
				obj.AddOT(tTableName, defaultOT);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: Core.Manager.OTManager.AddOT");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Clear(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Core.Manager.OTManager obj = (Core.Manager.OTManager)ToLua.CheckObject(L, 1, typeof(Core.Manager.OTManager));
			obj.Clear();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int LoadOT(IntPtr L)
	{
		try
		{
			// Requires the manager plus two strings, in the order the C# method takes them.
			ToLua.CheckArgsCount(L, 3);
			Core.Manager.OTManager obj = (Core.Manager.OTManager)ToLua.CheckObject(L, 1, typeof(Core.Manager.OTManager));
			string localStr = ToLua.CheckString(L, 2);
			string tName = ToLua.CheckString(L, 3);
			obj.LoadOT(localStr, tName);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int LoadDefaultOT(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Core.Manager.OTManager obj = (Core.Manager.OTManager)ToLua.CheckObject(L, 1, typeof(Core.Manager.OTManager));
			obj.LoadDefaultOT();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Get(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);
			// Get is static, so the key sits at index 1 and all remaining arguments, count - 1 of
			// them, form the format array; Get("k", "a", "b") gives count 3 and two format
			// strings.
			string key = ToLua.CheckString(L, 1);
			string[] format = ToLua.CheckParamsString(L, 2, count - 1);
			string ret = Core.Manager.OTManager.Get(key, format);
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetOT(IntPtr L)
	{
		try
		{
			// Here the manager occupies index 1 and the key index 2, so formats start at index 3
			// and number count - 2; obj:GetOT("k") gives count 2 and therefore zero format
			// strings.
			int count = LuaDLL.lua_gettop(L);
			Core.Manager.OTManager obj = (Core.Manager.OTManager)ToLua.CheckObject(L, 1, typeof(Core.Manager.OTManager));
			string key = ToLua.CheckString(L, 2);
			string[] format = ToLua.CheckParamsString(L, 3, count - 2);
			string ret = obj.GetOT(key, format);
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_instance(IntPtr L)
	{
		try
		{
			// Pushes whatever the static instance member holds; no receiver is read from the
			// stack.
			ToLua.PushObject(L, Core.Manager.OTManager.instance);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}
}
