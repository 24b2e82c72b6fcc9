/// <summary>
/// Binds VoiceInterface to Lua through tolua. Register opens a class with Tick as its base type,
/// attaches each static C# function under a Lua name, and exposes three fields as getter and setter
/// pairs, then closes the class. Each bound function checks how many values are on the Lua stack
/// and reads the instance from slot 1 and the arguments from slot 2 onward. It then calls the
/// matching VoiceInterface member, pushes any result and returns how many values it pushed. A C#
/// exception is caught and handed to toluaL_exception, which raises it as a Lua error so it does
/// not escape into native code.
/// </summary>
public class VoiceInterfaceWrap {
	public static void Register(LuaInterface.LuaState L) {
		// Every RegFunction and RegVar call below attaches to this class until EndClass closes it,
		// so none of them may move outside that pair.
		L.BeginClass(typeof(VoiceInterface), typeof(AlvaNia.Utils.Tick), null);
		L.RegFunction("GetIns", new LuaInterface.LuaCSFunction(GetIns));
		L.RegFunction("Update", new LuaInterface.LuaCSFunction(Update));
		L.RegFunction("Init", new LuaInterface.LuaCSFunction(Init));
		L.RegFunction("SetLuaCallback", new LuaInterface.LuaCSFunction(SetLuaCallback));
		L.RegFunction("Login", new LuaInterface.LuaCSFunction(Login));
		L.RegFunction("ReLogin", new LuaInterface.LuaCSFunction(ReLogin));
		L.RegFunction("Logout", new LuaInterface.LuaCSFunction(Logout));
		L.RegFunction("RecordStart", new LuaInterface.LuaCSFunction(RecordStart));
		L.RegFunction("RecordStop", new LuaInterface.LuaCSFunction(RecordStop));
		L.RegFunction("UnloadVoice", new LuaInterface.LuaCSFunction(UnloadVoice));
		L.RegFunction("TranslateVoice", new LuaInterface.LuaCSFunction(TranslateVoice));
		L.RegFunction("StopPlayVoice", new LuaInterface.LuaCSFunction(StopPlayVoice));
		L.RegFunction("PlayVoice", new LuaInterface.LuaCSFunction(PlayVoice));
		L.RegFunction("PlayVoiceFile", new LuaInterface.LuaCSFunction(PlayVoiceFile));
		// The __tostring metamethod uses tolua's shared op_ToString instead of a handler of its
		// own.
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		// In Lua, reading obj.isAdd calls get_isAdd and assigning obj.isAdd calls set_isAdd; the
		// next two lines follow the same pattern.
		L.RegVar("isAdd", new LuaInterface.LuaCSFunction(get_isAdd), new LuaInterface.LuaCSFunction(set_isAdd));
		L.RegVar("s_strLog", new LuaInterface.LuaCSFunction(get_s_strLog), new LuaInterface.LuaCSFunction(set_s_strLog));
		L.RegVar("userId", new LuaInterface.LuaCSFunction(get_userId), new LuaInterface.LuaCSFunction(set_userId));
		L.EndClass();
	}

	/// <summary>
	/// Marks the method as a native callback target, which ahead-of-time compiled builds need in
	/// order to call a static C# method from the Lua library.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetIns(System.IntPtr L) {
		try {
			// The expected count is zero, so Lua must call this with a dot, as
			// VoiceInterface.GetIns(); the pushed object is the single return value.
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			VoiceInterface o = VoiceInterface.GetIns();
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Update(System.IntPtr L) {
		try {
			// Two values: the instance from a colon call such as obj:Update(dt), and a number. The
			// Lua number is a double, so the cast narrows it to float.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			VoiceInterface obj = (VoiceInterface)LuaInterface.ToLua.CheckObject(L, 1, typeof(VoiceInterface));
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.Update(arg0);
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Init(System.IntPtr L) {
		try {
			// Three values: the instance and two strings. Init's int result is pushed as a Lua
			// integer.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			VoiceInterface obj = (VoiceInterface)LuaInterface.ToLua.CheckObject(L, 1, typeof(VoiceInterface));
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			string arg1 = LuaInterface.ToLua.CheckString(L, 3);
			int o = obj.Init(arg0,arg1);
			LuaInterface.LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SetLuaCallback(System.IntPtr L) {
		try {
			// Slots 2 to 4 must all be Lua functions. Every check runs before SetLuaCallback is
			// called, so one bad argument stops the call before any callback is passed on.
			LuaInterface.ToLua.CheckArgsCount(L, 4);
			VoiceInterface obj = (VoiceInterface)LuaInterface.ToLua.CheckObject(L, 1, typeof(VoiceInterface));
			LuaInterface.LuaFunction arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 2);
			LuaInterface.LuaFunction arg1 = LuaInterface.ToLua.CheckLuaFunction(L, 3);
			LuaInterface.LuaFunction arg2 = LuaInterface.ToLua.CheckLuaFunction(L, 4);
			obj.SetLuaCallback(arg0,arg1,arg2);
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Login(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 4);
			VoiceInterface obj = (VoiceInterface)LuaInterface.ToLua.CheckObject(L, 1, typeof(VoiceInterface));
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			// The (int) cast truncates toward zero, so 3.7 becomes 3 and -3.7 becomes -3. No range
			// check is made before the cast.
			int arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			int arg2 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
			int o = obj.Login(arg0,arg1,arg2);
			LuaInterface.LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int ReLogin(System.IntPtr L) {
		try {
			// ReLogin has the same shape as Login: the instance, a string and two numbers
			// truncated to int, with an int result.
			LuaInterface.ToLua.CheckArgsCount(L, 4);
			VoiceInterface obj = (VoiceInterface)LuaInterface.ToLua.CheckObject(L, 1, typeof(VoiceInterface));
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			int arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			int arg2 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
			int o = obj.ReLogin(arg0,arg1,arg2);
			LuaInterface.LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Logout(System.IntPtr L) {
		try {
			// Logout is static and expects zero values, so a colon call such as obj:Logout()
			// passes the instance as one value and fails this count check.
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			VoiceInterface.Logout();
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int RecordStart(System.IntPtr L) {
		try {
			// Only the instance is expected; the string RecordStart returns is pushed back to Lua.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			VoiceInterface obj = (VoiceInterface)LuaInterface.ToLua.CheckObject(L, 1, typeof(VoiceInterface));
			string o = obj.RecordStart();
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int RecordStop(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			VoiceInterface obj = (VoiceInterface)LuaInterface.ToLua.CheckObject(L, 1, typeof(VoiceInterface));
			string[] o = obj.RecordStop();
			// ToLua.Push hands the string[] to Lua as one value, so the function still returns 1.
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int UnloadVoice(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			VoiceInterface obj = (VoiceInterface)LuaInterface.ToLua.CheckObject(L, 1, typeof(VoiceInterface));
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			// No result is pushed, so 0 is returned and the Lua call yields nothing.
			obj.UnloadVoice(arg0);
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int TranslateVoice(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			VoiceInterface obj = (VoiceInterface)LuaInterface.ToLua.CheckObject(L, 1, typeof(VoiceInterface));
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			obj.TranslateVoice(arg0);
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int StopPlayVoice(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			VoiceInterface obj = (VoiceInterface)LuaInterface.ToLua.CheckObject(L, 1, typeof(VoiceInterface));
			// The bool is pushed as a Lua boolean for the caller to test.
			bool o = obj.StopPlayVoice();
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int PlayVoice(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			VoiceInterface obj = (VoiceInterface)LuaInterface.ToLua.CheckObject(L, 1, typeof(VoiceInterface));
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			bool o = obj.PlayVoice(arg0);
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int PlayVoiceFile(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			VoiceInterface obj = (VoiceInterface)LuaInterface.ToLua.CheckObject(L, 1, typeof(VoiceInterface));
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			bool o = obj.PlayVoiceFile(arg0);
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_isAdd(System.IntPtr L) {
		// o is declared outside the try so the catch can see it. ToObject does no type check, and
		// casting null to VoiceInterface succeeds. If slot 1 is nil, the field read throws, and
		// because o is still null the error reads "attempt to index isAdd on a nil value". Any
		// other failure, such as a wrong type making the cast throw, passes the exception's own
		// message instead.
		object o = null;
		try {
			// Getters check no argument count; only slot 1 is read.
			o = LuaInterface.ToLua.ToObject(L, 1);
			VoiceInterface obj = (VoiceInterface)o;
			bool ret = obj.isAdd;
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index isAdd on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_s_strLog(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			VoiceInterface obj = (VoiceInterface)o;
			string ret = obj.s_strLog;
			LuaInterface.LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index s_strLog on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_userId(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			VoiceInterface obj = (VoiceInterface)o;
			// Pushes userId as a Lua string.
			string ret = obj.userId;
			LuaInterface.LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index userId on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_isAdd(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			VoiceInterface obj = (VoiceInterface)o;
			// luaL_checkboolean requires a real boolean in slot 2.
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.isAdd = arg0;
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index isAdd on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_s_strLog(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			VoiceInterface obj = (VoiceInterface)o;
			// Slot 2 must be a string, or the check fails before s_strLog is assigned.
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			obj.s_strLog = arg0;
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index s_strLog on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_userId(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			VoiceInterface obj = (VoiceInterface)o;
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			// The assignment happens only after the instance and the string have both been read,
			// so a failed check leaves userId unchanged.
			obj.userId = arg0;
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index userId on a nil value" : e.Message);
		}
	}
}
