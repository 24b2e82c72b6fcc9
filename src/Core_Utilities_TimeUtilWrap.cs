/// <summary>
/// Exposes the static time helpers and named constants of Core.Utilities.TimeUtil to Lua through
/// ToLua. Register opens a class table based on System.Object, binds each static method and
/// constant under a Lua name, and must call EndClass last to close the table. Each callback follows
/// the same path: it checks the exact argument count, reads its arguments from the Lua stack, calls
/// the matching TimeUtil method, pushes one result and returns 1. Any C# exception thrown along the
/// way is turned into a Lua error by toluaL_exception.
/// </summary>
public class Core_Utilities_TimeUtilWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// BeginClass and EndClass bracket every registration below, so each RegFunction and
		// RegConstant call must stay between them.
		L.BeginClass(typeof(Core.Utilities.TimeUtil), typeof(System.Object));
		L.RegFunction("GetTimeShort", GetTimeShort);
		L.RegFunction("SecondToMinute", SecondToMinute);
		L.RegFunction("MsToHourString", MsToHourString);
		L.RegFunction("SecondToHour", SecondToHour);
		L.RegFunction("SecondToMinuteInt", SecondToMinuteInt);
		L.RegFunction("SecondToHourString", SecondToHourString);
		L.RegFunction("SecondToHourMinSecString", SecondToHourMinSecString);
		L.RegFunction("GetTime", GetTime);
		L.RegFunction("GetTimeStr", GetTimeStr);
		L.RegFunction("GetTimeForStr", GetTimeForStr);
		L.RegFunction("GetStrForTime", GetStrForTime);
		L.RegFunction("New", _CreateCore_Utilities_TimeUtil);
		// Lua's tostring on a TimeUtil instance goes through ToLua's generic op_ToString.
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		// The uppercase constants are plain ratios between units: 1000 milliseconds per second,
		// with ONE_MS_IN_SECOND as its reciprocal (1/1000 = 0.001).
		L.RegConstant("ONE_MS_IN_SECOND", 0.001f);
		L.RegConstant("MILLISECOND", 1000);
		L.RegConstant("SECOND", 60);
		L.RegConstant("MINUTE", 60);
		L.RegConstant("HOUR", 24);
		// The lowercase constants are durations in seconds, each built from the one before it:
		// hour = 60 × 60 = 3600, day = 24 × 3600 = 86400, week = 7 × 86400 = 604800, month = 30 ×
		// 86400 = 2592000 and year = 365 × 86400 = 31536000.
		L.RegConstant("second", 1);
		L.RegConstant("minute", 60);
		L.RegConstant("hour", 3600);
		L.RegConstant("day", 86400);
		L.RegConstant("week", 604800);
		L.RegConstant("month", 2592000);
		L.RegConstant("year", 31536000);
		L.EndClass();
	}

	/// <summary>
	/// The attribute marks this static method as a callback that native Lua can invoke, and every
	/// binding below carries it.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static System.Int32 _CreateCore_Utilities_TimeUtil(System.IntPtr L)
	{
		try
		{
			// lua_gettop gives the number of arguments passed to New, and only a call with no
			// arguments builds an instance; any argument leads to the error branch.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				Core.Utilities.TimeUtil obj = new Core.Utilities.TimeUtil();
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				// luaL_throw raises a Lua error, and the returned value only satisfies the
				// callback signature.
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Core.Utilities.TimeUtil.New");
			}
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static System.Int32 GetTimeShort(System.IntPtr L)
	{
		try
		{
			// CheckArgsCount raises an error unless exactly two arguments are passed, so a call
			// with missing or extra arguments fails.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// luaL_checknumber raises a Lua error for a non-number, and the cast truncates toward
			// zero, so 90.7 becomes 90 and -1.5 becomes -1 before TimeUtil sees it.
			System.Int32 arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
			System.Int32 arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			System.String o = Core.Utilities.TimeUtil.GetTimeShort(arg0, arg1);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static System.Int32 SecondToMinute(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			System.Int32 arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
			System.String o = Core.Utilities.TimeUtil.SecondToMinute(arg0);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static System.Int32 MsToHourString(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			System.Int32 arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
			System.String o = Core.Utilities.TimeUtil.MsToHourString(arg0);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static System.Int32 SecondToHour(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			System.Int32 arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
			System.Int32 o = Core.Utilities.TimeUtil.SecondToHour(arg0);
			// Unlike the string-returning helpers, this result reaches Lua as an integer.
			LuaInterface.LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static System.Int32 SecondToMinuteInt(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			System.Int32 arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
			System.Int32 o = Core.Utilities.TimeUtil.SecondToMinuteInt(arg0);
			LuaInterface.LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static System.Int32 SecondToHourString(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			System.Int32 arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
			System.String o = Core.Utilities.TimeUtil.SecondToHourString(arg0);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static System.Int32 SecondToHourMinSecString(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			System.Int32 arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
			System.String o = Core.Utilities.TimeUtil.SecondToHourMinSecString(arg0);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static System.Int32 GetTime(System.IntPtr L)
	{
		try
		{
			// A call that passes any argument fails the count check instead of ignoring it.
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			System.Int64 o = Core.Utilities.TimeUtil.GetTime();
			// The Int64 result is pushed with tolua_pushint64 rather than as a double, so a large
			// value keeps all 64 bits.
			LuaInterface.LuaDLL.tolua_pushint64(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static System.Int32 GetTimeStr(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			System.String o = Core.Utilities.TimeUtil.GetTimeStr();
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static System.Int32 GetTimeForStr(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// CheckString raises a Lua error when the argument cannot be read as a string, and
			// both arguments are then passed to TimeUtil in the order given.
			System.String arg0 = LuaInterface.ToLua.CheckString(L, 1);
			System.String arg1 = LuaInterface.ToLua.CheckString(L, 2);
			System.String o = Core.Utilities.TimeUtil.GetTimeForStr(arg0, arg1);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static System.Int32 GetStrForTime(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// This binding takes the same two string arguments as GetTimeForStr and differs only
			// in which TimeUtil method it calls.
			System.String arg0 = LuaInterface.ToLua.CheckString(L, 1);
			System.String arg1 = LuaInterface.ToLua.CheckString(L, 2);
			System.String o = Core.Utilities.TimeUtil.GetStrForTime(arg0, arg1);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
