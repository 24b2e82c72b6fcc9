/*
 * Exposes Core.Manager.EventManager to Lua through ToLua. Register declares the class and maps
 * each Lua-visible name to a static callback. Each callback reads its arguments off the Lua stack,
 * calls the C# member, pushes any result and returns how many values it pushed. HasListener,
 * AddListener, RemoveListener, Trigger and Dispatch call static members, so Lua passes no manager
 * object to them. Init, Update, HasEventListener and the property accessors take the manager at
 * stack index 1. Any exception thrown inside a callback becomes a Lua error through
 * toluaL_exception instead of escaping into native code.
 */
using System;
using LuaInterface;

public class Core_Manager_EventManagerWrap
{
	/// <summary>
	/// Registrations sit between BeginClass and EndClass on the given state, and the names given
	/// here are the ones Lua scripts index; instance is registered with no setter, so Lua can read
	/// it but has no setter to call.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(Core.Manager.EventManager), typeof(System.Object), null);
		L.RegFunction("Init", Init);
		L.RegFunction("HasListener", HasListener);
		L.RegFunction("HasEventListener", HasEventListener);
		L.RegFunction("AddListener", AddListener);
		L.RegFunction("RemoveListener", RemoveListener);
		L.RegFunction("Trigger", Trigger);
		L.RegFunction("Dispatch", Dispatch);
		L.RegFunction("Update", Update);
		L.RegFunction("New", _CreateCore_Manager_EventManager);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("weakReferenceGCDelay", get_weakReferenceGCDelay, set_weakReferenceGCDelay);
		L.RegVar("LimitQueueProcesing", get_LimitQueueProcesing, set_LimitQueueProcesing);
		L.RegVar("QueueProcessTime", get_QueueProcessTime, set_QueueProcessTime);
		L.RegVar("instance", get_instance, null);
		L.EndClass();
	}

	/// <summary>
	/// The attribute lets ahead-of-time compiled builds hand this static method to native Lua as a
	/// function pointer; every callback below carries it for the same reason.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateCore_Manager_EventManager(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Only the parameterless constructor is bound: New() succeeds, while New(x) with any
			// argument raises a Lua error instead of ignoring the extra value.
			if (count == 0)
			{
				Core.Manager.EventManager obj = new Core.Manager.EventManager();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Core.Manager.EventManager.New");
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
			// Rejects calls with other than exactly one argument, so the manager itself must be
			// passed, for example with colon syntax.
			ToLua.CheckArgsCount(L, 1);
			Core.Manager.EventManager obj = (Core.Manager.EventManager)ToLua.CheckObject(L, 1, typeof(Core.Manager.EventManager));
			obj.Init();
			// Returning 0 tells Lua the call produced no values.
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int HasListener(IntPtr L)
	{
		try
		{
			// Three arguments and no manager object, because this calls a static member, unlike
			// HasEventListener below, which takes the manager as its first argument.
			ToLua.CheckArgsCount(L, 3);
			// ToVarObject accepts any Lua value as the target, so the target's type is not
			// checked; only the two names are checked as strings.
			object target = ToLua.ToVarObject(L, 1);
			string eventName = ToLua.CheckString(L, 2);
			string callbackName = ToLua.CheckString(L, 3);
			bool ret = Core.Manager.EventManager.HasListener(target, eventName, callbackName);
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int HasEventListener(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 4);
			Core.Manager.EventManager obj = (Core.Manager.EventManager)ToLua.CheckObject(L, 1, typeof(Core.Manager.EventManager));
			object target = ToLua.ToVarObject(L, 2);
			string eventName = ToLua.CheckString(L, 3);
			string callbackName = ToLua.CheckString(L, 4);
			bool ret = obj.HasEventListener(target, eventName, callbackName);
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int AddListener(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// The overload is chosen by argument count plus TypeChecker checking the types from
			// index 1; because the types are already verified, the plain To* readers are used
			// below instead of the Check* ones.
			if (count == 4 && TypeChecker.CheckTypes(L, 1, typeof(object), typeof(string), typeof(string), typeof(LuaFunction)))
			{
				object target = ToLua.ToVarObject(L, 1);
				string eventName = ToLua.ToString(L, 2);
				string callbackName = ToLua.ToString(L, 3);
				LuaFunction callback = ToLua.ToLuaFunction(L, 4);
				bool ret = Core.Manager.EventManager.AddListener(target, eventName, callbackName, callback);
				LuaDLL.lua_pushboolean(L, ret);
				return 1;
			}
			else if (count == 5 && TypeChecker.CheckTypes(L, 1, typeof(object), typeof(string), typeof(string), typeof(LuaFunction), typeof(bool)))
			{
				object target = ToLua.ToVarObject(L, 1);
				string eventName = ToLua.ToString(L, 2);
				string callbackName = ToLua.ToString(L, 3);
				LuaFunction callback = ToLua.ToLuaFunction(L, 4);
				// The fifth argument selects the overload taking weakReference; a four-argument
				// call uses the overload without it.
				bool weakReference = LuaDLL.lua_toboolean(L, 5);
				bool ret = Core.Manager.EventManager.AddListener(target, eventName, callbackName, callback, weakReference);
				LuaDLL.lua_pushboolean(L, ret);
				return 1;
			}
			else
			{
				// Any other count, or a matching count with a wrong type such as a string where
				// the function belongs, ends here as a Lua error.
				return LuaDLL.luaL_throw(L, "invalid arguments to method: Core.Manager.EventManager.AddListener");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int RemoveListener(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			object target = ToLua.ToVarObject(L, 1);
			string eventName = ToLua.CheckString(L, 2);
			string callbackName = ToLua.CheckString(L, 3);
			bool ret = Core.Manager.EventManager.RemoveListener(target, eventName, callbackName);
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Trigger(IntPtr L)
	{
		try
		{
			// The first two stack slots hold the target and event name, so count - 2 values
			// starting at index 3 become the parameter array; for Trigger(t, "e", 1, 2) count is 4
			// and param holds two values.
			int count = LuaDLL.lua_gettop(L);
			object target = ToLua.ToVarObject(L, 1);
			string eventName = ToLua.CheckString(L, 2);
			object[] param = ToLua.ToParamsObject(L, 3, count - 2);
			bool ret = Core.Manager.EventManager.Trigger(target, eventName, param);
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Dispatch(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);
			object target = ToLua.ToVarObject(L, 1);
			string eventName = ToLua.CheckString(L, 2);
			// Same argument layout as Trigger; only the static member called differs.
			object[] param = ToLua.ToParamsObject(L, 3, count - 2);
			bool ret = Core.Manager.EventManager.Dispatch(target, eventName, param);
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Update(IntPtr L)
	{
		try
		{
			// The manager is the sole argument and nothing is pushed back.
			ToLua.CheckArgsCount(L, 1);
			Core.Manager.EventManager obj = (Core.Manager.EventManager)ToLua.CheckObject(L, 1, typeof(Core.Manager.EventManager));
			obj.Update();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_weakReferenceGCDelay(IntPtr L)
	{
		// o is declared outside the try so the catch can see whether a receiver was obtained:
		// while o is still null Lua gets an index-on-nil message, otherwise the exception's own
		// message.
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Core.Manager.EventManager obj = (Core.Manager.EventManager)o;
			// The float is pushed as a Lua number, a widening to double that loses nothing.
			float ret = obj.weakReferenceGCDelay;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index weakReferenceGCDelay on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_LimitQueueProcesing(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Core.Manager.EventManager obj = (Core.Manager.EventManager)o;
			bool ret = obj.LimitQueueProcesing;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index LimitQueueProcesing on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_QueueProcessTime(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Core.Manager.EventManager obj = (Core.Manager.EventManager)o;
			float ret = obj.QueueProcessTime;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index QueueProcessTime on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_instance(IntPtr L)
	{
		try
		{
			// No receiver is taken from the stack; the current value of the static member is
			// pushed as is.
			ToLua.PushObject(L, Core.Manager.EventManager.instance);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_weakReferenceGCDelay(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Core.Manager.EventManager obj = (Core.Manager.EventManager)o;
			// luaL_checknumber raises a Lua error when index 2 is not a number; the double it
			// returns is narrowed to float, so a value such as 0.1 is stored as the nearest float.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.weakReferenceGCDelay = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index weakReferenceGCDelay on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_LimitQueueProcesing(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Core.Manager.EventManager obj = (Core.Manager.EventManager)o;
			// A second argument that is not a Lua boolean raises an error through
			// luaL_checkboolean.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.LimitQueueProcesing = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index LimitQueueProcesing on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_QueueProcessTime(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Core.Manager.EventManager obj = (Core.Manager.EventManager)o;
			// Same narrowing from double to float as the delay setter.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.QueueProcessTime = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index QueueProcessTime on a nil value" : e.Message);
		}
	}
}
