/*
 * Exposes the static members of Util to Lua scripts through tolua. Register declares a Lua class
 * table for Util and binds each Lua-visible name to a static callback here, plus seven read-only
 * properties. Every callback follows the same pattern: read arguments from the Lua stack by index,
 * convert them to C# types, call the matching Util member, push any result back and return how
 * many values it pushed. Overloaded Util members are resolved at run time by argument count and
 * Lua type, trying branches in a fixed order and raising a Lua error when none fit, while any C#
 * exception is caught and turned into a Lua error.
 */
using LuaInterface;

/// <summary>
/// Holds no state of its own; apart from the empty constructor every member is static, and Lua
/// reaches the callbacks only through the names bound in Register.
/// </summary>
public class UtilWrap {
	public UtilWrap() {}
	/// <summary>
	/// Must run on a LuaState before Lua code refers to Util; the strings given here are the names
	/// Lua sees, so a C# method can sit behind a different Lua name, as New does for _CreateUtil.
	/// </summary>
	public static void Register(LuaInterface.LuaState L) {
		// Opens the class table keyed by the Util type with System.Object as its base; every
		// RegFunction and RegVar below attaches to this table, so they must stay between this call
		// and EndClass.
		L.BeginClass(typeof(Util), typeof(System.Object), null);
		// Lua names are case-sensitive and taken verbatim from these strings, so md5, Md5Sum and
		// md5file are three separate entries, each bound to its own callback.
		L.RegFunction("Int", new LuaInterface.LuaCSFunction(Int));
		L.RegFunction("Float", new LuaInterface.LuaCSFunction(Float));
		L.RegFunction("Long", new LuaInterface.LuaCSFunction(Long));
		L.RegFunction("Random", new LuaInterface.LuaCSFunction(Random));
		L.RegFunction("Uid", new LuaInterface.LuaCSFunction(Uid));
		L.RegFunction("GetTime", new LuaInterface.LuaCSFunction(GetTime));
		L.RegFunction("Child", new LuaInterface.LuaCSFunction(Child));
		L.RegFunction("Peer", new LuaInterface.LuaCSFunction(Peer));
		L.RegFunction("Vibrate", new LuaInterface.LuaCSFunction(Vibrate));
		L.RegFunction("Encode", new LuaInterface.LuaCSFunction(Encode));
		L.RegFunction("Decode", new LuaInterface.LuaCSFunction(Decode));
		L.RegFunction("IsNumeric", new LuaInterface.LuaCSFunction(IsNumeric));
		L.RegFunction("HashToMD5Hex", new LuaInterface.LuaCSFunction(HashToMD5Hex));
		L.RegFunction("md5", new LuaInterface.LuaCSFunction(md5));
		L.RegFunction("Md5Sum", new LuaInterface.LuaCSFunction(Md5Sum));
		L.RegFunction("md5file", new LuaInterface.LuaCSFunction(md5file));
		L.RegFunction("ClearChild", new LuaInterface.LuaCSFunction(ClearChild));
		L.RegFunction("GetKey", new LuaInterface.LuaCSFunction(GetKey));
		L.RegFunction("HasKey", new LuaInterface.LuaCSFunction(HasKey));
		L.RegFunction("GetInt", new LuaInterface.LuaCSFunction(GetInt));
		L.RegFunction("SetInt", new LuaInterface.LuaCSFunction(SetInt));
		L.RegFunction("Base64Decode", new LuaInterface.LuaCSFunction(Base64Decode));
		L.RegFunction("Base64Encode", new LuaInterface.LuaCSFunction(Base64Encode));
		L.RegFunction("GetStringByBase64", new LuaInterface.LuaCSFunction(GetStringByBase64));
		L.RegFunction("SetStringByBase64", new LuaInterface.LuaCSFunction(SetStringByBase64));
		L.RegFunction("GetString", new LuaInterface.LuaCSFunction(GetString));
		L.RegFunction("SetString", new LuaInterface.LuaCSFunction(SetString));
		L.RegFunction("GetFloat", new LuaInterface.LuaCSFunction(GetFloat));
		L.RegFunction("SetFloat", new LuaInterface.LuaCSFunction(SetFloat));
		L.RegFunction("RemoveData", new LuaInterface.LuaCSFunction(RemoveData));
		L.RegFunction("ClearMemory", new LuaInterface.LuaCSFunction(ClearMemory));
		L.RegFunction("IsNumber", new LuaInterface.LuaCSFunction(IsNumber));
		L.RegFunction("GetFileText", new LuaInterface.LuaCSFunction(GetFileText));
		L.RegFunction("AppContentPath", new LuaInterface.LuaCSFunction(AppContentPath));
		L.RegFunction("AddClick", new LuaInterface.LuaCSFunction(AddClick));
		L.RegFunction("LuaPath", new LuaInterface.LuaCSFunction(LuaPath));
		L.RegFunction("SearchLuaPath", new LuaInterface.LuaCSFunction(SearchLuaPath));
		L.RegFunction("AddLuaPath", new LuaInterface.LuaCSFunction(AddLuaPath));
		L.RegFunction("RemoveLuaPath", new LuaInterface.LuaCSFunction(RemoveLuaPath));
		L.RegFunction("LoadAsset", new LuaInterface.LuaCSFunction(LoadAsset));
		L.RegFunction("AddComponent", new LuaInterface.LuaCSFunction(AddComponent));
		L.RegFunction("LoadPrefab", new LuaInterface.LuaCSFunction(LoadPrefab));
		L.RegFunction("CallMethod", new LuaInterface.LuaCSFunction(CallMethod));
		L.RegFunction("CheckEnvironment", new LuaInterface.LuaCSFunction(CheckEnvironment));
		L.RegFunction("GetCurrTime", new LuaInterface.LuaCSFunction(GetCurrTime));
		L.RegFunction("SetPos", new LuaInterface.LuaCSFunction(SetPos));
		L.RegFunction("SetRotation", new LuaInterface.LuaCSFunction(SetRotation));
		L.RegFunction("SetLocalRotation", new LuaInterface.LuaCSFunction(SetLocalRotation));
		L.RegFunction("SetLocalPos", new LuaInterface.LuaCSFunction(SetLocalPos));
		L.RegFunction("Translate", new LuaInterface.LuaCSFunction(Translate));
		L.RegFunction("RecursiveSetLayer", new LuaInterface.LuaCSFunction(RecursiveSetLayer));
		L.RegFunction("FindForSubName", new LuaInterface.LuaCSFunction(FindForSubName));
		L.RegFunction("GetPlatForm", new LuaInterface.LuaCSFunction(GetPlatForm));
		// Lua builds a Util by calling Util.New(), which dispatches to _CreateUtil rather than to
		// a method named New.
		L.RegFunction("New", new LuaInterface.LuaCSFunction(_CreateUtil));
		// The __tostring metamethod lets Lua's tostring() on a Util value go through tolua's
		// generic op_ToString.
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		// Each RegVar passes null as the setter, so these seven names are read-only from Lua; the
		// getter runs on every read, giving Lua the value Util holds at that moment rather than
		// one captured at registration.
		L.RegVar("DataPath", new LuaInterface.LuaCSFunction(get_DataPath), null);
		L.RegVar("NetAvailable", new LuaInterface.LuaCSFunction(get_NetAvailable), null);
		L.RegVar("IsWifi", new LuaInterface.LuaCSFunction(get_IsWifi), null);
		L.RegVar("isLogin", new LuaInterface.LuaCSFunction(get_isLogin), null);
		L.RegVar("isMain", new LuaInterface.LuaCSFunction(get_isMain), null);
		L.RegVar("isFight", new LuaInterface.LuaCSFunction(get_isFight), null);
		L.RegVar("isApplePlatform", new LuaInterface.LuaCSFunction(get_isApplePlatform), null);
		// Pairs with BeginClass; every registration for Util has to come before this call.
		L.EndClass();
	}

	/// <summary>
	/// The MonoPInvokeCallback attribute marks the static method as callable from native code,
	/// which ahead-of-time platforms such as IL2CPP need for methods handed to Lua as function
	/// pointers; every callback below carries it for the same reason.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateUtil(System.IntPtr L) {
		try {
			// lua_gettop gives the number of arguments Lua passed, so Util.New() yields 0.
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			
			// Only the argument-less form exists; Util.New(1) falls through to the error below.
			if (count == 0)
			{
				Util obj = new Util();
				// PushObject places the new instance on the Lua stack as the single result.
				LuaInterface.ToLua.PushObject(L, obj);
				// A callback's return value tells Lua how many values it left on the stack; 1 here
				// is the new object.
				return 1;
			}
			
			// luaL_throw raises a Lua error carrying this message, so the calling script sees an
			// error naming Util.New.
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Util.New");
		}
		catch(System.Exception e)
		{
			// Catching every exception keeps a C# failure from unwinding through the native Lua
			// call frames; toluaL_exception hands it to Lua as an error instead, and the same
			// catch closes each callback in this class.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Int(System.IntPtr L) {
		try {
			// CheckArgsCount raises a Lua error unless exactly one argument was passed, so
			// Util.Int() and Util.Int(a, b) both fail before Util is called.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			// ToVarObject reads the argument as a plain object whatever its Lua type, so the int
			// returned comes entirely from Util.Int's own conversion.
			object arg0 = LuaInterface.ToLua.ToVarObject(L, 1);
			int o = Util.Int(arg0);
			// lua_pushinteger returns the int to Lua as a number.
			LuaInterface.LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Float(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			// Same untyped read as Int; the argument may be any Lua value.
			object arg0 = LuaInterface.ToLua.ToVarObject(L, 1);
			float o = Util.Float(arg0);
			// The float result widens to a Lua double, so a returned 0.1f shows in Lua as about
			// 0.100000001, because the float is widened rather than reparsed.
			LuaInterface.LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Long(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			// Same untyped read as Int and Float.
			object arg0 = LuaInterface.ToLua.ToVarObject(L, 1);
			long o = Util.Long(arg0);
			// tolua_pushint64 pushes a 64-bit integer value rather than a double, so a long such
			// as 2^53 + 1 reaches Lua without being rounded.
			LuaInterface.LuaDLL.tolua_pushint64(L, o);
			return 1;
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Random(System.IntPtr L) {
		try {
			// The count is read first because both overloads take exactly two arguments and are
			// told apart only by their values.
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			
			// Any number passes both type checks: two whole numbers, such as Random(1, 3), take the
			// integer overload below and a fraction in either bound takes this one.
			if (count == 2 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(System.Single), typeof(System.Single))
				&& (LuaInterface.LuaDLL.lua_tonumber(L, 1) % 1 != 0 || LuaInterface.LuaDLL.lua_tonumber(L, 2) % 1 != 0))
			{
				// Example: Random(1, 2.5) lands here because 2.5 % 1 is 0.5, so both bounds become
				// floats and Util's float overload is used.
				float arg0 = (float)LuaInterface.LuaDLL.lua_tonumber(L, 1);
				float arg1 = (float)LuaInterface.LuaDLL.lua_tonumber(L, 2);
				float o = Util.Random(arg0,arg1);
				LuaInterface.LuaDLL.lua_pushnumber(L, o);
				return 1;
			}
			else if (count == 2 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(System.Int32), typeof(System.Int32)))
			{
				// Both bounds are whole numbers here, so the (int) cast loses nothing.
				int arg0 = (int)LuaInterface.LuaDLL.lua_tonumber(L, 1);
				int arg1 = (int)LuaInterface.LuaDLL.lua_tonumber(L, 2);
				// Example: Random(1, 3) passes 1 and 3 to Util's int overload, and the result is
				// pushed back as an integer.
				int o = Util.Random(arg0,arg1);
				LuaInterface.LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			
			// Reached for any other argument count, such as Random(5), or when a bound is not a
			// number.
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: Util.Random");
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Uid(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			// CheckString converts the first argument to a C# string and raises a Lua error for a
			// value of another type, such as a table.
			string arg0 = LuaInterface.ToLua.CheckString(L, 1);
			string o = Util.Uid(arg0);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetTime(System.IntPtr L) {
		try {
			// Takes no arguments; Util.GetTime(x) is rejected by the count check.
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			long o = Util.GetTime();
			// Pushed as int64 like Long above, so the full 64-bit value survives the trip to Lua.
			LuaInterface.LuaDLL.tolua_pushint64(L, o);
			return 1;
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Child(System.IntPtr L) {
		try {
			// Two overloads share the argument count, so the first argument's type decides: a
			// Transform is tried first, then a GameObject.
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			
			// CheckTypes tests the arguments from stack index 1 onward against the listed types in
			// order, so this needs a Transform at 1 and a string at 2.
			if (count == 2 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(UnityEngine.Transform), typeof(string)))
			{
				// The plain ToObject read suffices because CheckTypes has already confirmed the
				// type; the raising Check* readers are used only where no such test ran.
				UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaInterface.ToLua.ToObject(L, 1);
				string arg1 = LuaInterface.ToLua.ToString(L, 2);
				UnityEngine.GameObject o = Util.Child(arg0,arg1);
				// ToLua.Push wraps the returned GameObject for Lua as the single result.
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			else if (count == 2 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(UnityEngine.GameObject), typeof(string)))
			{
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.ToObject(L, 1);
				string arg1 = LuaInterface.ToLua.ToString(L, 2);
				UnityEngine.GameObject o = Util.Child(arg0,arg1);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			
			// Hit for any other shape, such as one argument or three.
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: Util.Child");
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Peer(System.IntPtr L) {
		try {
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			
			// Same dispatch as Child: a Transform is tried before a GameObject, and both forms
			// need a string second.
			if (count == 2 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(UnityEngine.Transform), typeof(string)))
			{
				UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaInterface.ToLua.ToObject(L, 1);
				string arg1 = LuaInterface.ToLua.ToString(L, 2);
				UnityEngine.GameObject o = Util.Peer(arg0,arg1);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			else if (count == 2 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(UnityEngine.GameObject), typeof(string)))
			{
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.ToObject(L, 1);
				string arg1 = LuaInterface.ToLua.ToString(L, 2);
				UnityEngine.GameObject o = Util.Peer(arg0,arg1);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			
			// Error for any other argument count or types.
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: Util.Peer");
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Vibrate(System.IntPtr L) {
		try {
			// Any argument makes CheckArgsCount raise an error before Util.Vibrate runs.
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			Util.Vibrate();
			// Returning 0 means the Lua call yields no values.
			return 0;
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Encode(System.IntPtr L) {
		try {
			// Exactly one string argument; the string Util.Encode returns is pushed back as a Lua
			// string.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			string arg0 = LuaInterface.ToLua.CheckString(L, 1);
			string o = Util.Encode(arg0);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Decode(System.IntPtr L) {
		try {
			// Mirror of Encode: one string in, and the string Util.Decode returns goes back to
			// Lua.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			string arg0 = LuaInterface.ToLua.CheckString(L, 1);
			string o = Util.Decode(arg0);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int IsNumeric(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			string arg0 = LuaInterface.ToLua.CheckString(L, 1);
			bool o = Util.IsNumeric(arg0);
			// The bool becomes a Lua boolean, so Lua sees true or false rather than 1 or 0.
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int HashToMD5Hex(System.IntPtr L) {
		try {
			// One string argument; whatever string Util.HashToMD5Hex returns is pushed unchanged.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			string arg0 = LuaInterface.ToLua.CheckString(L, 1);
			string o = Util.HashToMD5Hex(arg0);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int md5(System.IntPtr L) {
		try {
			// Bound under the lowercase Lua name md5 and distinct from Md5Sum and md5file, each of
			// which calls its own Util member.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			string arg0 = LuaInterface.ToLua.CheckString(L, 1);
			string o = Util.md5(arg0);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Md5Sum(System.IntPtr L) {
		try {
			// One string argument, one string result, same shape as md5.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			string arg0 = LuaInterface.ToLua.CheckString(L, 1);
			string o = Util.Md5Sum(arg0);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int md5file(System.IntPtr L) {
		try {
			// The argument is passed on as given; any exception Util.md5file throws becomes a Lua
			// error through the catch below.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			string arg0 = LuaInterface.ToLua.CheckString(L, 1);
			string o = Util.md5file(arg0);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int ClearChild(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			// CheckUnityObject raises a Lua error unless the argument is a Transform, so passing a
			// GameObject here fails and Lua code must pass its transform instead.
			UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaInterface.ToLua.CheckUnityObject(L, 1, typeof(UnityEngine.Transform));
			Util.ClearChild(arg0);
			// No values are returned to Lua.
			return 0;
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetKey(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			// Exactly one string; the string Util.GetKey returns is pushed back.
			string arg0 = LuaInterface.ToLua.CheckString(L, 1);
			string o = Util.GetKey(arg0);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int HasKey(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			string arg0 = LuaInterface.ToLua.CheckString(L, 1);
			// Lua receives a boolean from Util.HasKey.
			bool o = Util.HasKey(arg0);
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetInt(System.IntPtr L) {
		try {
			// Two overloads told apart by count alone: one argument calls Util.GetInt(key), two
			// call Util.GetInt(key, value) with the second read as an int.
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			
			if (count == 1 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(string)))
			{
				string arg0 = LuaInterface.ToLua.ToString(L, 1);
				int o = Util.GetInt(arg0);
				LuaInterface.LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else if (count == 2 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(string), typeof(System.Int32)))
			{
				string arg0 = LuaInterface.ToLua.ToString(L, 1);
				// The cast truncates toward zero, so GetInt("k", 2.9) passes 2 and GetInt("k",
				// -2.9) passes -2.
				int arg1 = (int)LuaInterface.LuaDLL.lua_tonumber(L, 2);
				int o = Util.GetInt(arg0,arg1);
				LuaInterface.LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			
			// Raised for zero or three arguments, or when the first argument is not a string.
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: Util.GetInt");
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetInt(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			string arg0 = LuaInterface.ToLua.CheckString(L, 1);
			// luaL_checknumber raises a Lua error for a non-number second argument; an accepted
			// value is then truncated by the int cast, so SetInt("k", 7.8) passes 7 to
			// Util.SetInt.
			int arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			Util.SetInt(arg0,arg1);
			// Returns no values to Lua.
			return 0;
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Base64Decode(System.IntPtr L) {
		try {
			// One string in, one string out; any exception from Util.Base64Decode becomes a Lua
			// error through the catch.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			string arg0 = LuaInterface.ToLua.CheckString(L, 1);
			string o = Util.Base64Decode(arg0);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Base64Encode(System.IntPtr L) {
		try {
			// Counterpart of Base64Decode with the same one-string-in, one-string-out shape.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			string arg0 = LuaInterface.ToLua.CheckString(L, 1);
			string o = Util.Base64Encode(arg0);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetStringByBase64(System.IntPtr L) {
		try {
			// Single string argument; the string Util.GetStringByBase64 returns is pushed back.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			string arg0 = LuaInterface.ToLua.CheckString(L, 1);
			string o = Util.GetStringByBase64(arg0);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetStringByBase64(System.IntPtr L) {
		try {
			// Both arguments are checked as strings before Util is called, so a bad second
			// argument raises an error and Util.SetStringByBase64 is never invoked.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			string arg0 = LuaInterface.ToLua.CheckString(L, 1);
			string arg1 = LuaInterface.ToLua.CheckString(L, 2);
			Util.SetStringByBase64(arg0,arg1);
			return 0;
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetString(System.IntPtr L) {
		try {
			// Exactly one string argument; Util.GetString's result is pushed as a Lua string.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			string arg0 = LuaInterface.ToLua.CheckString(L, 1);
			string o = Util.GetString(arg0);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetString(System.IntPtr L) {
		try {
			// Same two-string check as SetStringByBase64, with the first argument passed first and
			// the second passed second to Util.SetString.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			string arg0 = LuaInterface.ToLua.CheckString(L, 1);
			string arg1 = LuaInterface.ToLua.CheckString(L, 2);
			Util.SetString(arg0,arg1);
			return 0;
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetFloat(System.IntPtr L) {
		try {
			// Same count-based dispatch as GetInt, but the optional second argument is read as a
			// float.
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			
			if (count == 1 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(string)))
			{
				string arg0 = LuaInterface.ToLua.ToString(L, 1);
				float o = Util.GetFloat(arg0);
				LuaInterface.LuaDLL.lua_pushnumber(L, o);
				return 1;
			}
			else if (count == 2 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(string), typeof(System.Single)))
			{
				string arg0 = LuaInterface.ToLua.ToString(L, 1);
				// The Lua double is narrowed to float here, so GetFloat("k", 0.1) passes 0.1f,
				// about 0.100000001.
				float arg1 = (float)LuaInterface.LuaDLL.lua_tonumber(L, 2);
				float o = Util.GetFloat(arg0,arg1);
				LuaInterface.LuaDLL.lua_pushnumber(L, o);
				return 1;
			}
			
			// Raised for any other count or when the types do not match either form.
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: Util.GetFloat");
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetFloat(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			string arg0 = LuaInterface.ToLua.CheckString(L, 1);
			// Narrowed to float after luaL_checknumber rejects non-numbers; digits beyond float
			// precision are lost, so 1.23456789 arrives as about 1.2345679.
			float arg1 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			Util.SetFloat(arg0,arg1);
			return 0;
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int RemoveData(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			// One string argument and no results back to Lua.
			string arg0 = LuaInterface.ToLua.CheckString(L, 1);
			Util.RemoveData(arg0);
			return 0;
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int ClearMemory(System.IntPtr L) {
		try {
			// No arguments and no results; Lua calls it only for its effect.
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			Util.ClearMemory();
			return 0;
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int IsNumber(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			// Bound separately from IsNumeric; each name calls its own Util member and returns a
			// Lua boolean.
			string arg0 = LuaInterface.ToLua.CheckString(L, 1);
			bool o = Util.IsNumber(arg0);
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetFileText(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			// The string argument is passed through unchanged, and Util.GetFileText's result
			// returns as a Lua string.
			string arg0 = LuaInterface.ToLua.CheckString(L, 1);
			string o = Util.GetFileText(arg0);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int AppContentPath(System.IntPtr L) {
		try {
			// No arguments; pushes the string Util.AppContentPath returns.
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			string o = Util.AppContentPath();
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int AddClick(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// CheckUnityObject requires a GameObject first and raises a Lua error otherwise.
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 1, typeof(UnityEngine.GameObject));
			// The second argument is read with ToVarObject and passed on as a plain object, so any
			// Lua value gets through this wrapper and its handling is left to Util.AddClick.
			object arg1 = LuaInterface.ToLua.ToVarObject(L, 2);
			Util.AddClick(arg0,arg1);
			return 0;
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int LuaPath(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			// One string in, one string out.
			string arg0 = LuaInterface.ToLua.CheckString(L, 1);
			string o = Util.LuaPath(arg0);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SearchLuaPath(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			// Same shape as LuaPath: the string returned by Util.SearchLuaPath is pushed back.
			string arg0 = LuaInterface.ToLua.CheckString(L, 1);
			string o = Util.SearchLuaPath(arg0);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int AddLuaPath(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			// One string argument and no results.
			string arg0 = LuaInterface.ToLua.CheckString(L, 1);
			Util.AddLuaPath(arg0);
			return 0;
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int RemoveLuaPath(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			// Same shape as AddLuaPath, calling Util.RemoveLuaPath.
			string arg0 = LuaInterface.ToLua.CheckString(L, 1);
			Util.RemoveLuaPath(arg0);
			return 0;
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int LoadAsset(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// Needs an AssetBundle first and a string second, both checked before Util.LoadAsset
			// runs.
			UnityEngine.AssetBundle arg0 = (UnityEngine.AssetBundle)LuaInterface.ToLua.CheckUnityObject(L, 1, typeof(UnityEngine.AssetBundle));
			string arg1 = LuaInterface.ToLua.CheckString(L, 2);
			UnityEngine.GameObject o = Util.LoadAsset(arg0,arg1);
			// The result is pushed as a single GameObject value.
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int AddComponent(System.IntPtr L) {
		try {
			// Exactly three arguments: a GameObject followed by two strings, passed in the same
			// order to Util.AddComponent.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 1, typeof(UnityEngine.GameObject));
			string arg1 = LuaInterface.ToLua.CheckString(L, 2);
			string arg2 = LuaInterface.ToLua.CheckString(L, 3);
			UnityEngine.Component o = Util.AddComponent(arg0,arg1,arg2);
			// The Component returned is pushed as the single result.
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int LoadPrefab(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			// One string argument; the GameObject Util.LoadPrefab returns is pushed back.
			string arg0 = LuaInterface.ToLua.CheckString(L, 1);
			UnityEngine.GameObject o = Util.LoadPrefab(arg0);
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int CallMethod(System.IntPtr L) {
		try {
			// No fixed count check here: the first two arguments are required strings and
			// everything after them is variadic.
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			string arg0 = LuaInterface.ToLua.CheckString(L, 1);
			string arg1 = LuaInterface.ToLua.CheckString(L, 2);
			// ToParamsObject gathers count - 2 values starting at index 3, so CallMethod("a", "b",
			// 1, 2) gives count 4 and a two-element array, while exactly two arguments give an
			// empty array.
			object[] arg2 = LuaInterface.ToLua.ToParamsObject(L, 3, count - 2);
			object[] o = Util.CallMethod(arg0,arg1,arg2);
			// The whole object[] is pushed as one value rather than spread into separate Lua
			// returns, which is why the callback reports exactly 1 result.
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int CheckEnvironment(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			// The bool is returned to Lua as a boolean; no arguments are accepted.
			bool o = Util.CheckEnvironment();
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetCurrTime(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			// Returns a string, unlike GetTime, which pushes a 64-bit integer.
			string o = Util.GetCurrTime();
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetPos(System.IntPtr L) {
		try {
			// Four overloads keyed on count (2 or 4) and the first argument's type; within each
			// count a Component is tried before a GameObject.
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			
			if (count == 2 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(UnityEngine.Component), typeof(UnityEngine.Vector3)))
			{
				UnityEngine.Component arg0 = (UnityEngine.Component)LuaInterface.ToLua.ToObject(L, 1);
				// ToVector3 reads the Lua Vector3 value at index 2 into a UnityEngine.Vector3
				// struct.
				UnityEngine.Vector3 arg1 = LuaInterface.ToLua.ToVector3(L, 2);
				Util.SetPos(arg0,arg1);
				return 0;
			}
			else if (count == 2 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(UnityEngine.GameObject), typeof(UnityEngine.Vector3)))
			{
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.ToObject(L, 1);
				UnityEngine.Vector3 arg1 = LuaInterface.ToLua.ToVector3(L, 2);
				Util.SetPos(arg0,arg1);
				return 0;
			}
			else if (count == 4 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(UnityEngine.Component), typeof(System.Single), typeof(System.Single), typeof(System.Single)))
			{
				UnityEngine.Component arg0 = (UnityEngine.Component)LuaInterface.ToLua.ToObject(L, 1);
				// Example: SetPos(comp, 1, 2, 3) reaches this branch, and each coordinate is
				// narrowed from a Lua double to float before Util.SetPos is called.
				float arg1 = (float)LuaInterface.LuaDLL.lua_tonumber(L, 2);
				float arg2 = (float)LuaInterface.LuaDLL.lua_tonumber(L, 3);
				float arg3 = (float)LuaInterface.LuaDLL.lua_tonumber(L, 4);
				Util.SetPos(arg0,arg1,arg2,arg3);
				return 0;
			}
			else if (count == 4 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(UnityEngine.GameObject), typeof(System.Single), typeof(System.Single), typeof(System.Single)))
			{
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.ToObject(L, 1);
				float arg1 = (float)LuaInterface.LuaDLL.lua_tonumber(L, 2);
				float arg2 = (float)LuaInterface.LuaDLL.lua_tonumber(L, 3);
				float arg3 = (float)LuaInterface.LuaDLL.lua_tonumber(L, 4);
				Util.SetPos(arg0,arg1,arg2,arg3);
				return 0;
			}
			
			// Error for any other shape, such as SetPos(obj, 1, 2) with three arguments.
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: Util.SetPos");
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetRotation(System.IntPtr L) {
		try {
			// Only the four-argument form exists: a Component or GameObject followed by three
			// numbers, with the Component branch checked first.
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			
			if (count == 4 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(UnityEngine.Component), typeof(System.Single), typeof(System.Single), typeof(System.Single)))
			{
				UnityEngine.Component arg0 = (UnityEngine.Component)LuaInterface.ToLua.ToObject(L, 1);
				float arg1 = (float)LuaInterface.LuaDLL.lua_tonumber(L, 2);
				float arg2 = (float)LuaInterface.LuaDLL.lua_tonumber(L, 3);
				float arg3 = (float)LuaInterface.LuaDLL.lua_tonumber(L, 4);
				Util.SetRotation(arg0,arg1,arg2,arg3);
				return 0;
			}
			else if (count == 4 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(UnityEngine.GameObject), typeof(System.Single), typeof(System.Single), typeof(System.Single)))
			{
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.ToObject(L, 1);
				float arg1 = (float)LuaInterface.LuaDLL.lua_tonumber(L, 2);
				float arg2 = (float)LuaInterface.LuaDLL.lua_tonumber(L, 3);
				float arg3 = (float)LuaInterface.LuaDLL.lua_tonumber(L, 4);
				Util.SetRotation(arg0,arg1,arg2,arg3);
				return 0;
			}
			
			// Error for any count other than four or mismatched types.
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: Util.SetRotation");
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetLocalRotation(System.IntPtr L) {
		try {
			// Same two overloads as SetRotation, routed to Util.SetLocalRotation.
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			
			if (count == 4 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(UnityEngine.Component), typeof(System.Single), typeof(System.Single), typeof(System.Single)))
			{
				UnityEngine.Component arg0 = (UnityEngine.Component)LuaInterface.ToLua.ToObject(L, 1);
				float arg1 = (float)LuaInterface.LuaDLL.lua_tonumber(L, 2);
				float arg2 = (float)LuaInterface.LuaDLL.lua_tonumber(L, 3);
				float arg3 = (float)LuaInterface.LuaDLL.lua_tonumber(L, 4);
				Util.SetLocalRotation(arg0,arg1,arg2,arg3);
				return 0;
			}
			else if (count == 4 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(UnityEngine.GameObject), typeof(System.Single), typeof(System.Single), typeof(System.Single)))
			{
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.ToObject(L, 1);
				float arg1 = (float)LuaInterface.LuaDLL.lua_tonumber(L, 2);
				float arg2 = (float)LuaInterface.LuaDLL.lua_tonumber(L, 3);
				float arg3 = (float)LuaInterface.LuaDLL.lua_tonumber(L, 4);
				Util.SetLocalRotation(arg0,arg1,arg2,arg3);
				return 0;
			}
			
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: Util.SetLocalRotation");
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetLocalPos(System.IntPtr L) {
		try {
			// Mirrors SetPos, except that in the two-argument form the GameObject branch is tested
			// before the Component one.
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			
			if (count == 2 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(UnityEngine.GameObject), typeof(UnityEngine.Vector3)))
			{
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.ToObject(L, 1);
				UnityEngine.Vector3 arg1 = LuaInterface.ToLua.ToVector3(L, 2);
				Util.SetLocalPos(arg0,arg1);
				return 0;
			}
			else if (count == 2 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(UnityEngine.Component), typeof(UnityEngine.Vector3)))
			{
				UnityEngine.Component arg0 = (UnityEngine.Component)LuaInterface.ToLua.ToObject(L, 1);
				UnityEngine.Vector3 arg1 = LuaInterface.ToLua.ToVector3(L, 2);
				Util.SetLocalPos(arg0,arg1);
				return 0;
			}
			else if (count == 4 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(UnityEngine.Component), typeof(System.Single), typeof(System.Single), typeof(System.Single)))
			{
				UnityEngine.Component arg0 = (UnityEngine.Component)LuaInterface.ToLua.ToObject(L, 1);
				float arg1 = (float)LuaInterface.LuaDLL.lua_tonumber(L, 2);
				float arg2 = (float)LuaInterface.LuaDLL.lua_tonumber(L, 3);
				float arg3 = (float)LuaInterface.LuaDLL.lua_tonumber(L, 4);
				Util.SetLocalPos(arg0,arg1,arg2,arg3);
				return 0;
			}
			else if (count == 4 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(UnityEngine.GameObject), typeof(System.Single), typeof(System.Single), typeof(System.Single)))
			{
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.ToObject(L, 1);
				float arg1 = (float)LuaInterface.LuaDLL.lua_tonumber(L, 2);
				float arg2 = (float)LuaInterface.LuaDLL.lua_tonumber(L, 3);
				float arg3 = (float)LuaInterface.LuaDLL.lua_tonumber(L, 4);
				Util.SetLocalPos(arg0,arg1,arg2,arg3);
				return 0;
			}
			
			// Error for any other count or types.
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: Util.SetLocalPos");
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Translate(System.IntPtr L) {
		try {
			// Unlike the Set* wrappers this has a single signature, so it uses CheckArgsCount and
			// the raising Check* readers: a Transform and three numbers, each narrowed to float.
			LuaInterface.ToLua.CheckArgsCount(L, 4);
			UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaInterface.ToLua.CheckUnityObject(L, 1, typeof(UnityEngine.Transform));
			float arg1 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			float arg2 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			float arg3 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
			Util.Translate(arg0,arg1,arg2,arg3);
			return 0;
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int RecursiveSetLayer(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 1, typeof(UnityEngine.GameObject));
			// The layer number is truncated by the int cast, so 5.7 passes 5.
			int arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			Util.RecursiveSetLayer(arg0,arg1);
			return 0;
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int FindForSubName(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// CheckObjectArray converts the first argument into a Component[]; a value that cannot
			// become one raises a Lua error before Util is called.
			UnityEngine.Component[] arg0 = LuaInterface.ToLua.CheckObjectArray<UnityEngine.Component>(L, 1);
			string arg1 = LuaInterface.ToLua.CheckString(L, 2);
			UnityEngine.Component o = Util.FindForSubName(arg0,arg1);
			// Pushes the single Component Util.FindForSubName returns.
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetPlatForm(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			// The int from Util.GetPlatForm reaches Lua as an integer.
			int o = Util.GetPlatForm();
			LuaInterface.LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_DataPath(System.IntPtr L) {
		try {
			// Getter for the read-only DataPath property; it reads no arguments and fetches
			// Util.DataPath afresh on each access from Lua.
			LuaInterface.LuaDLL.lua_pushstring(L, Util.DataPath);
			return 1;
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_NetAvailable(System.IntPtr L) {
		try {
			// Read live on every access, so Lua sees the current Util.NetAvailable without
			// re-registering.
			LuaInterface.LuaDLL.lua_pushboolean(L, Util.NetAvailable);
			return 1;
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_IsWifi(System.IntPtr L) {
		try {
			// Same live getter pattern for IsWifi, pushed as a Lua boolean.
			LuaInterface.LuaDLL.lua_pushboolean(L, Util.IsWifi);
			return 1;
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_isLogin(System.IntPtr L) {
		try {
			// Live read of Util.isLogin, returned as a boolean.
			LuaInterface.LuaDLL.lua_pushboolean(L, Util.isLogin);
			return 1;
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_isMain(System.IntPtr L) {
		try {
			// Live read of Util.isMain, returned as a boolean.
			LuaInterface.LuaDLL.lua_pushboolean(L, Util.isMain);
			return 1;
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_isFight(System.IntPtr L) {
		try {
			// Live read of Util.isFight, returned as a boolean.
			LuaInterface.LuaDLL.lua_pushboolean(L, Util.isFight);
			return 1;
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_isApplePlatform(System.IntPtr L) {
		try {
			// Live read of Util.isApplePlatform; like the other properties, it has no setter
			// registered, so Lua cannot assign it.
			LuaInterface.LuaDLL.lua_pushboolean(L, Util.isApplePlatform);
			return 1;
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
