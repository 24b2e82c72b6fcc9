/*
 * Exposes Core.Manager.SocketManager to Lua through ToLua. Register names the methods and
 * properties Lua may use. Each callback checks the stack, calls the manager and reports how many
 * values it pushed. Every method needs the manager at index 1. The four SOCKET_ names and instance
 * are read from static members, and the SOCKET_ values are pushed as Lua strings. Exceptions from
 * the socket code become Lua errors instead of propagating into native code.
 */
using System;
using LuaInterface;

public class Core_Manager_SocketManagerWrap
{
	/// <summary>
	/// Only isLogin gets a setter; the SOCKET_ names, client and instance are registered with none,
	/// so Lua can only read them.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(Core.Manager.SocketManager), typeof(System.Object), null);
		L.RegFunction("Init", Init);
		L.RegFunction("Despose", Despose);
		L.RegFunction("Connect", Connect);
		L.RegFunction("Reconnect", Reconnect);
		L.RegFunction("Close", Close);
		L.RegFunction("SendMessage", SendMessage);
		L.RegFunction("New", _CreateCore_Manager_SocketManager);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("SOCKET_CONNECT", get_SOCKET_CONNECT, null);
		L.RegVar("SOCKET_DATA", get_SOCKET_DATA, null);
		L.RegVar("SOCKET_CLOSE", get_SOCKET_CLOSE, null);
		L.RegVar("SOCKET_ERROR", get_SOCKET_ERROR, null);
		L.RegVar("isLogin", get_isLogin, set_isLogin);
		L.RegVar("client", get_client, null);
		L.RegVar("instance", get_instance, null);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateCore_Manager_SocketManager(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Only the parameterless constructor is bound; any argument makes New raise a Lua
			// error.
			if (count == 0)
			{
				Core.Manager.SocketManager obj = new Core.Manager.SocketManager();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Core.Manager.SocketManager.New");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Init(IntPtr L)
	{
		try
		{
			// Init, Despose, Reconnect and Close all require the manager as their only argument.
			ToLua.CheckArgsCount(L, 1);
			Core.Manager.SocketManager obj = (Core.Manager.SocketManager)ToLua.CheckObject(L, 1, typeof(Core.Manager.SocketManager));
			obj.Init();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Despose(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Core.Manager.SocketManager obj = (Core.Manager.SocketManager)ToLua.CheckObject(L, 1, typeof(Core.Manager.SocketManager));
			obj.Despose();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Connect(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			Core.Manager.SocketManager obj = (Core.Manager.SocketManager)ToLua.CheckObject(L, 1, typeof(Core.Manager.SocketManager));
			string host = ToLua.CheckString(L, 2);
			// The port arrives as a Lua number, a double, and the cast to int drops any fraction
			// toward zero, so 8080.9 becomes 8080; a non-number raises a Lua error.
			int port = (int)LuaDLL.luaL_checknumber(L, 3);
			obj.Connect(host, port);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Reconnect(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Core.Manager.SocketManager obj = (Core.Manager.SocketManager)ToLua.CheckObject(L, 1, typeof(Core.Manager.SocketManager));
			obj.Reconnect();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Close(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Core.Manager.SocketManager obj = (Core.Manager.SocketManager)ToLua.CheckObject(L, 1, typeof(Core.Manager.SocketManager));
			obj.Close();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SendMessage(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Core.Manager.SocketManager obj = (Core.Manager.SocketManager)ToLua.CheckObject(L, 1, typeof(Core.Manager.SocketManager));
			// The second argument must be a ByteBuffer object; CheckObject raises a Lua error for
			// any other type, such as a plain Lua string.
			Core.Net.ByteBuffer buffer = (Core.Net.ByteBuffer)ToLua.CheckObject(L, 2, typeof(Core.Net.ByteBuffer));
			obj.SendMessage(buffer);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_SOCKET_CONNECT(IntPtr L)
	{
		try
		{
			// No receiver is needed; the static string is pushed directly.
			LuaDLL.lua_pushstring(L, Core.Manager.SocketManager.SOCKET_CONNECT);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_SOCKET_DATA(IntPtr L)
	{
		try
		{
			LuaDLL.lua_pushstring(L, Core.Manager.SocketManager.SOCKET_DATA);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_SOCKET_CLOSE(IntPtr L)
	{
		try
		{
			LuaDLL.lua_pushstring(L, Core.Manager.SocketManager.SOCKET_CLOSE);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_SOCKET_ERROR(IntPtr L)
	{
		try
		{
			LuaDLL.lua_pushstring(L, Core.Manager.SocketManager.SOCKET_ERROR);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_isLogin(IntPtr L)
	{
		// o lives outside the try so the catch can report indexing a nil value when no receiver
		// was obtained, and the exception's own message otherwise.
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Core.Manager.SocketManager obj = (Core.Manager.SocketManager)o;
			bool ret = obj.isLogin;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index isLogin on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_client(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Core.Manager.SocketManager obj = (Core.Manager.SocketManager)o;
			System.Net.Sockets.TcpClient ret = obj.client;
			// The TcpClient is pushed as a C# object for Lua to hold; with no setter registered,
			// Lua cannot replace it.
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index client on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_instance(IntPtr L)
	{
		try
		{
			// Pushes the current static instance; no receiver is read.
			ToLua.PushObject(L, Core.Manager.SocketManager.instance);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_isLogin(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Core.Manager.SocketManager obj = (Core.Manager.SocketManager)o;
			// Only a Lua boolean is accepted; luaL_checkboolean raises for other types, so values
			// like 1 or nil cannot set the flag.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.isLogin = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index isLogin on a nil value" : e.Message);
		}
	}
}
