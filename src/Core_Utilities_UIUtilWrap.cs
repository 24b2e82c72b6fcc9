/// <summary>
/// Exposes the static helpers of Core.Utilities.UIUtil to Lua through the LuaInterface binding
/// layer. Register builds a Lua class table for UIUtil and binds each Lua-visible name to one
/// static callback in this class. When Lua calls one of these names, the arguments arrive on the
/// Lua stack. The callback reads the argument count, takes the first overload whose count and types
/// match, converts the stack values to C# types, calls UIUtil and pushes any result, then returns
/// how many values it pushed. Argument mismatches raise a Lua error that names the method, and C#
/// exceptions are turned into Lua errors so they do not escape into native code.
/// </summary>
public class Core_Utilities_UIUtilWrap  {
	/// <summary>
	/// Every RegFunction call sits between BeginClass and EndClass so that it lands in the UIUtil
	/// class table, which is registered with System.Object as its base type. Register has to run on
	/// a LuaState before any script there can reach these functions.
	/// </summary>
	public static void Register(LuaInterface.LuaState L) {
		L.BeginClass(typeof(Core.Utilities.UIUtil), typeof(System.Object), null);
		// Each Lua name matches its C# method name. Where C# has several overloads of one name,
		// Lua still gets a single entry, and the callback tells the overloads apart by looking at
		// the arguments.
		L.RegFunction("GetChildrenByName", new LuaInterface.LuaCSFunction(GetChildrenByName));
		L.RegFunction("GetChildByName", new LuaInterface.LuaCSFunction(GetChildByName));
		L.RegFunction("GetComponents", new LuaInterface.LuaCSFunction(GetComponents));
		L.RegFunction("GetComponentsInChildren", new LuaInterface.LuaCSFunction(GetComponentsInChildren));
		L.RegFunction("GetChildInComponents", new LuaInterface.LuaCSFunction(GetChildInComponents));
		L.RegFunction("AddChild", new LuaInterface.LuaCSFunction(AddChild));
		L.RegFunction("GetUIGameObject", new LuaInterface.LuaCSFunction(GetUIGameObject));
		L.RegFunction("GetTexture", new LuaInterface.LuaCSFunction(GetTexture));
		L.RegFunction("RecycleTexture", new LuaInterface.LuaCSFunction(RecycleTexture));
		L.RegFunction("GetUI", new LuaInterface.LuaCSFunction(GetUI));
		L.RegFunction("RecycleUI", new LuaInterface.LuaCSFunction(RecycleUI));
		L.RegFunction("WorldToUI", new LuaInterface.LuaCSFunction(WorldToUI));
		L.RegFunction("WorldToView", new LuaInterface.LuaCSFunction(WorldToView));
		L.RegFunction("GetComponent", new LuaInterface.LuaCSFunction(GetComponent));
		L.RegFunction("SetRoleAlpha", new LuaInterface.LuaCSFunction(SetRoleAlpha));
		L.RegFunction("SetMaterialUV", new LuaInterface.LuaCSFunction(SetMaterialUV));
		L.RegFunction("SetShaderFloat", new LuaInterface.LuaCSFunction(SetShaderFloat));
		L.RegFunction("GetParticleSystemLength", new LuaInterface.LuaCSFunction(GetParticleSystemLength));
		L.RegFunction("ScaleParticleSystem", new LuaInterface.LuaCSFunction(ScaleParticleSystem));
		L.RegFunction("ResetScaleParticleSystemWithoutTrs", new LuaInterface.LuaCSFunction(ResetScaleParticleSystemWithoutTrs));
		L.RegFunction("ResetScaleParticleSystem", new LuaInterface.LuaCSFunction(ResetScaleParticleSystem));
		L.RegFunction("SetGameObjectTintColor", new LuaInterface.LuaCSFunction(SetGameObjectTintColor));
		L.RegFunction("PlayParticleSystem", new LuaInterface.LuaCSFunction(PlayParticleSystem));
		L.RegFunction("StopParticleSystem", new LuaInterface.LuaCSFunction(StopParticleSystem));
		L.RegFunction("PauseParticleSystem", new LuaInterface.LuaCSFunction(PauseParticleSystem));
		L.RegFunction("ResumeParticleSystem", new LuaInterface.LuaCSFunction(ResumeParticleSystem));
		L.RegFunction("RemoveAllChildren", new LuaInterface.LuaCSFunction(RemoveAllChildren));
		L.RegFunction("RestGrid", new LuaInterface.LuaCSFunction(RestGrid));
		L.RegFunction("AddEffectAnchor", new LuaInterface.LuaCSFunction(AddEffectAnchor));
		L.RegFunction("SetEffectByGo", new LuaInterface.LuaCSFunction(SetEffectByGo));
		L.RegFunction("SetEffectOrder", new LuaInterface.LuaCSFunction(SetEffectOrder));
		L.RegFunction("GetUIEffect", new LuaInterface.LuaCSFunction(GetUIEffect));
		L.RegFunction("SetUISpriteName", new LuaInterface.LuaCSFunction(SetUISpriteName));
		L.RegFunction("GetMainUICamera", new LuaInterface.LuaCSFunction(GetMainUICamera));
		L.RegFunction("UpdateAnchorsAllChildren", new LuaInterface.LuaCSFunction(UpdateAnchorsAllChildren));
		L.RegFunction("AdjustHeight", new LuaInterface.LuaCSFunction(AdjustHeight));
		L.RegFunction("GetScreenAspect", new LuaInterface.LuaCSFunction(GetScreenAspect));
		L.RegFunction("ReSetTweenPosition", new LuaInterface.LuaCSFunction(ReSetTweenPosition));
		L.RegFunction("ReSetTweenRotation", new LuaInterface.LuaCSFunction(ReSetTweenRotation));
		L.RegFunction("ChangePosInUIRoot", new LuaInterface.LuaCSFunction(ChangePosInUIRoot));
		// New lets Lua build a plain UIUtil instance, but only when it is called with no
		// arguments.
		L.RegFunction("New", _CreateCore_Utilities_UIUtil);
		// __tostring makes Lua's tostring() on a wrapped UIUtil go through the shared ToLua
		// helper.
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.EndClass();
	}

	/// <summary>
	/// Lua-facing constructor. The MonoPInvokeCallback attribute lets native code call this static
	/// method, which ahead-of-time compiled platforms need for callbacks handed to the Lua runtime;
	/// every callback below carries the same attribute.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateCore_Utilities_UIUtil(System.IntPtr L) {
		try {
			// Inside a called C function the stack holds only that call's arguments, so lua_gettop
			// is the argument count.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 0) {
				Core.Utilities.UIUtil obj = new Core.Utilities.UIUtil();
				LuaInterface.ToLua.PushObject(L, obj);
				// The return value tells Lua how many results were pushed: here, the one new
				// object.
				return 1;
			}
			// Any nonzero argument count ends here with a Lua error naming the constructor.
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Core.Utilities.UIUtil.New");
		}
		catch (System.Exception e) {
			// Turning the exception into a Lua error keeps a C# exception from unwinding through
			// the native Lua frames. Every callback ends with the same catch.
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	/// <summary>
	/// Dispatches GetChildrenByName across eight argument shapes. The first argument is a
	/// GameObject or a Component. It is followed either by a fixed (string, string, int, int) tail
	/// with an optional bool, or by fixed leading arguments and then any number of trailing
	/// strings. Branches are tried from top to bottom, and the first one that matches is called.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetChildrenByName(System.IntPtr L) {
		try {
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// The fixed-count branches come before the variable-length ones. A call such as (go,
			// "a", "b", 0, 10) therefore binds to the five-argument overload and never reaches the
			// params branches below.
			if (count == 5 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(UnityEngine.GameObject), typeof(string), typeof(string), typeof(int), typeof(int))) {
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.ToObject(L, 1);
				string arg1 = LuaInterface.ToLua.ToString(L, 2);
				string arg2 = LuaInterface.ToLua.ToString(L, 3);
				// lua_tonumber returns a double, and the cast truncates toward zero, so a Lua
				// value of 3.7 arrives as 3 and -2.5 arrives as -2.
				int arg3 = (int)LuaInterface.LuaDLL.lua_tonumber(L, 4);
				int arg4 = (int)LuaInterface.LuaDLL.lua_tonumber(L, 5);
				UnityEngine.Component[] o = Core.Utilities.UIUtil.GetChildrenByName(arg0, arg1, arg2, arg3, arg4);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			else if (count == 5 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(UnityEngine.Component), typeof(string), typeof(string), typeof(int), typeof(int))) {
				UnityEngine.Component arg0 = (UnityEngine.Component)LuaInterface.ToLua.ToObject(L, 1);
				string arg1 = LuaInterface.ToLua.ToString(L, 2);
				string arg2 = LuaInterface.ToLua.ToString(L, 3);
				int arg3 = (int)LuaInterface.LuaDLL.lua_tonumber(L, 4);
				int arg4 = (int)LuaInterface.LuaDLL.lua_tonumber(L, 5);
				UnityEngine.Component[] o = Core.Utilities.UIUtil.GetChildrenByName(arg0, arg1, arg2, arg3, arg4);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			else if (count == 6 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(UnityEngine.GameObject), typeof(string), typeof(string), typeof(int), typeof(int), typeof(bool))) {
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.ToObject(L, 1);
				string arg1 = LuaInterface.ToLua.ToString(L, 2);
				string arg2 = LuaInterface.ToLua.ToString(L, 3);
				int arg3 = (int)LuaInterface.LuaDLL.lua_tonumber(L, 4);
				int arg4 = (int)LuaInterface.LuaDLL.lua_tonumber(L, 5);
				// CheckTypes has already confirmed a boolean in slot 6, so lua_toboolean only
				// reads it.
				bool arg5 = LuaInterface.LuaDLL.lua_toboolean(L, 6);
				UnityEngine.Component[] o = Core.Utilities.UIUtil.GetChildrenByName(arg0, arg1, arg2, arg3, arg4, arg5);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			else if (count == 6 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(UnityEngine.Component), typeof(string), typeof(string), typeof(int), typeof(int), typeof(bool))) {
				UnityEngine.Component arg0 = (UnityEngine.Component)LuaInterface.ToLua.ToObject(L, 1);
				string arg1 = LuaInterface.ToLua.ToString(L, 2);
				string arg2 = LuaInterface.ToLua.ToString(L, 3);
				int arg3 = (int)LuaInterface.LuaDLL.lua_tonumber(L, 4);
				int arg4 = (int)LuaInterface.LuaDLL.lua_tonumber(L, 5);
				bool arg5 = LuaInterface.LuaDLL.lua_toboolean(L, 6);
				UnityEngine.Component[] o = Core.Utilities.UIUtil.GetChildrenByName(arg0, arg1, arg2, arg3, arg4, arg5);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			else if (LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(UnityEngine.GameObject), typeof(string), typeof(bool)) && LuaInterface.TypeChecker.CheckParamsType(L, typeof(string), 4, count - 3)) {
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.ToObject(L, 1);
				string arg1 = LuaInterface.ToLua.ToString(L, 2);
				bool arg2 = LuaInterface.LuaDLL.lua_toboolean(L, 3);
				// ToParamsString reads the same count - 3 slots, starting at position 4, that
				// CheckParamsType has just validated.
				string[] arg3 = LuaInterface.ToLua.ToParamsString(L, 4, count - 3);
				UnityEngine.Component[] o = Core.Utilities.UIUtil.GetChildrenByName(arg0, arg1, arg2, arg3);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			else if (LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(UnityEngine.Component), typeof(string), typeof(bool)) && LuaInterface.TypeChecker.CheckParamsType(L, typeof(string), 4, count - 3)) {
				UnityEngine.Component arg0 = (UnityEngine.Component)LuaInterface.ToLua.ToObject(L, 1);
				string arg1 = LuaInterface.ToLua.ToString(L, 2);
				bool arg2 = LuaInterface.LuaDLL.lua_toboolean(L, 3);
				string[] arg3 = LuaInterface.ToLua.ToParamsString(L, 4, count - 3);
				UnityEngine.Component[] o = Core.Utilities.UIUtil.GetChildrenByName(arg0, arg1, arg2, arg3);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			else if (LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(UnityEngine.Component), typeof(string)) && LuaInterface.TypeChecker.CheckParamsType(L, typeof(string), 3, count - 2)) {
				UnityEngine.Component arg0 = (UnityEngine.Component)LuaInterface.ToLua.ToObject(L, 1);
				string arg1 = LuaInterface.ToLua.ToString(L, 2);
				string[] arg2 = LuaInterface.ToLua.ToParamsString(L, 3, count - 2);
				UnityEngine.Component[] o = Core.Utilities.UIUtil.GetChildrenByName(arg0, arg1, arg2);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			else if (LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(UnityEngine.GameObject), typeof(string)) && LuaInterface.TypeChecker.CheckParamsType(L, typeof(string), 3, count - 2)) {
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.ToObject(L, 1);
				string arg1 = LuaInterface.ToLua.ToString(L, 2);
				string[] arg2 = LuaInterface.ToLua.ToParamsString(L, 3, count - 2);
				UnityEngine.Component[] o = Core.Utilities.UIUtil.GetChildrenByName(arg0, arg1, arg2);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			// Reached when no branch accepted the arguments, for example when the first argument
			// is a number.
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: Core.Utilities.UIUtil.GetChildrenByName");
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	/// <summary>
	/// Two-argument calls push a Transform. The three- and four-argument forms take a second string
	/// and an optional bool, and push a Component. Lua reaches all of them through one name.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetChildByName(System.IntPtr L) {
		try {
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// Each arity is tried with a GameObject first and then with a Component, one branch
			// for each C# overload.
			if (count == 2 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(UnityEngine.GameObject), typeof(string))) {
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.ToObject(L, 1);
				string arg1 = LuaInterface.ToLua.ToString(L, 2);
				UnityEngine.Transform o = Core.Utilities.UIUtil.GetChildByName(arg0, arg1);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			else if (count == 2 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(UnityEngine.Component), typeof(string))) {
				UnityEngine.Component arg0 = (UnityEngine.Component)LuaInterface.ToLua.ToObject(L, 1);
				string arg1 = LuaInterface.ToLua.ToString(L, 2);
				UnityEngine.Transform o = Core.Utilities.UIUtil.GetChildByName(arg0, arg1);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			else if (count == 3 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(UnityEngine.GameObject), typeof(string), typeof(string))) {
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.ToObject(L, 1);
				string arg1 = LuaInterface.ToLua.ToString(L, 2);
				string arg2 = LuaInterface.ToLua.ToString(L, 3);
				UnityEngine.Component o = Core.Utilities.UIUtil.GetChildByName(arg0, arg1, arg2);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			else if (count == 3 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(UnityEngine.Component), typeof(string), typeof(string))) {
				UnityEngine.Component arg0 = (UnityEngine.Component)LuaInterface.ToLua.ToObject(L, 1);
				string arg1 = LuaInterface.ToLua.ToString(L, 2);
				string arg2 = LuaInterface.ToLua.ToString(L, 3);
				UnityEngine.Component o = Core.Utilities.UIUtil.GetChildByName(arg0, arg1, arg2);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			else if (count == 4 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(UnityEngine.GameObject), typeof(string), typeof(string), typeof(bool))) {
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.ToObject(L, 1);
				string arg1 = LuaInterface.ToLua.ToString(L, 2);
				string arg2 = LuaInterface.ToLua.ToString(L, 3);
				// The bool in slot 4 has passed the type check, so a Lua nil there would have
				// failed CheckTypes rather than being read as false.
				bool arg3 = LuaInterface.LuaDLL.lua_toboolean(L, 4);
				UnityEngine.Component o = Core.Utilities.UIUtil.GetChildByName(arg0, arg1, arg2, arg3);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			else if (count == 4 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(UnityEngine.Component), typeof(string), typeof(string), typeof(bool))) {
				UnityEngine.Component arg0 = (UnityEngine.Component)LuaInterface.ToLua.ToObject(L, 1);
				string arg1 = LuaInterface.ToLua.ToString(L, 2);
				string arg2 = LuaInterface.ToLua.ToString(L, 3);
				bool arg3 = LuaInterface.LuaDLL.lua_toboolean(L, 4);
				UnityEngine.Component o = Core.Utilities.UIUtil.GetChildByName(arg0, arg1, arg2, arg3);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: Core.Utilities.UIUtil.GetChildByName");
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	/// <summary>
	/// Accepts a GameObject or a Component followed by a string, and pushes the Component array
	/// from UIUtil as a single return value.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetComponents(System.IntPtr L) {
		try {
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// Both branches need exactly two arguments and differ only in the type of the first. A
			// Component argument skips the first test and is caught by the second.
			if (count == 2 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(UnityEngine.GameObject), typeof(string))) {
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.ToObject(L, 1);
				string arg1 = LuaInterface.ToLua.ToString(L, 2);
				UnityEngine.Component[] o = Core.Utilities.UIUtil.GetComponents(arg0, arg1);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			else if (count == 2 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(UnityEngine.Component), typeof(string))) {
				UnityEngine.Component arg0 = (UnityEngine.Component)LuaInterface.ToLua.ToObject(L, 1);
				string arg1 = LuaInterface.ToLua.ToString(L, 2);
				UnityEngine.Component[] o = Core.Utilities.UIUtil.GetComponents(arg0, arg1);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: Core.Utilities.UIUtil.GetComponents");
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	/// <summary>
	/// Same two shapes as GetComponents, a GameObject or Component plus a string, but it forwards
	/// to GetComponentsInChildren and pushes that array.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetComponentsInChildren(System.IntPtr L) {
		try {
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 2 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(UnityEngine.GameObject), typeof(string))) {
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.ToObject(L, 1);
				string arg1 = LuaInterface.ToLua.ToString(L, 2);
				UnityEngine.Component[] o = Core.Utilities.UIUtil.GetComponentsInChildren(arg0, arg1);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			else if (count == 2 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(UnityEngine.Component), typeof(string))) {
				UnityEngine.Component arg0 = (UnityEngine.Component)LuaInterface.ToLua.ToObject(L, 1);
				string arg1 = LuaInterface.ToLua.ToString(L, 2);
				UnityEngine.Component[] o = Core.Utilities.UIUtil.GetComponentsInChildren(arg0, arg1);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: Core.Utilities.UIUtil.GetComponentsInChildren");
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	/// <summary>
	/// This method has only one signature, so it uses the Check helpers instead of branch dispatch.
	/// CheckArgsCount raises a Lua error unless exactly two arguments arrive, and each Check call
	/// raises one if its slot cannot be converted.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetChildInComponents(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// The first argument has to convert to a Component array; if it does not, the call
			// stops with a Lua error before UIUtil is reached.
			UnityEngine.Component[] arg0 = LuaInterface.ToLua.CheckObjectArray<UnityEngine.Component>(L, 1);
			string arg1 = LuaInterface.ToLua.CheckString(L, 2);
			UnityEngine.Component o = Core.Utilities.UIUtil.GetChildInComponents(arg0, arg1);
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	/// <summary>
	/// Both AddChild overloads leave nothing on the stack for Lua (return 0). The five-argument
	/// form adds three integers after the two transforms.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int AddChild(System.IntPtr L) {
		try {
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 2 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(UnityEngine.Transform), typeof(UnityEngine.Transform))) {
				UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaInterface.ToLua.ToObject(L, 1);
				UnityEngine.Transform arg1 = (UnityEngine.Transform)LuaInterface.ToLua.ToObject(L, 2);
				Core.Utilities.UIUtil.AddChild(arg0, arg1);
				return 0;
			}
			else if (count == 5 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(UnityEngine.Transform), typeof(UnityEngine.Transform), typeof(int), typeof(int), typeof(int))) {
				UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaInterface.ToLua.ToObject(L, 1);
				UnityEngine.Transform arg1 = (UnityEngine.Transform)LuaInterface.ToLua.ToObject(L, 2);
				// Each of the three integers is truncated from a Lua number, so 1.9 becomes 1 and
				// 2.0 stays 2.
				int arg2 = (int)LuaInterface.LuaDLL.lua_tonumber(L, 3);
				int arg3 = (int)LuaInterface.LuaDLL.lua_tonumber(L, 4);
				int arg4 = (int)LuaInterface.LuaDLL.lua_tonumber(L, 5);
				Core.Utilities.UIUtil.AddChild(arg0, arg1, arg2, arg3, arg4);
				return 0;
			}
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: Core.Utilities.UIUtil.AddChild");
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	/// <summary>
	/// A single string, or a string followed by a Transform, selects the overload. The GameObject
	/// returned by UIUtil is pushed as the only result.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetUIGameObject(System.IntPtr L) {
		try {
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 1 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(string))) {
				string arg0 = LuaInterface.ToLua.ToString(L, 1);
				UnityEngine.GameObject o = Core.Utilities.UIUtil.GetUIGameObject(arg0);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			else if (count == 2 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(string), typeof(UnityEngine.Transform))) {
				string arg0 = LuaInterface.ToLua.ToString(L, 1);
				UnityEngine.Transform arg1 = (UnityEngine.Transform)LuaInterface.ToLua.ToObject(L, 2);
				UnityEngine.GameObject o = Core.Utilities.UIUtil.GetUIGameObject(arg0, arg1);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: Core.Utilities.UIUtil.GetUIGameObject");
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	/// <summary>
	/// Reads one string argument and pushes the Texture2D returned by UIUtil.GetTexture.
	/// RecycleTexture below takes the same single-string form.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetTexture(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			string arg0 = LuaInterface.ToLua.CheckString(L, 1);
			UnityEngine.Texture2D o = Core.Utilities.UIUtil.GetTexture(arg0);
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	/// <summary>
	/// Same single-string shape as GetTexture, but it is called only for its effect, so Lua
	/// receives no values.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int RecycleTexture(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			string arg0 = LuaInterface.ToLua.CheckString(L, 1);
			Core.Utilities.UIUtil.RecycleTexture(arg0);
			return 0;
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	/// <summary>
	/// Pushes the Core.Common.LuaPanel returned for the given string as the single result.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetUI(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			string arg0 = LuaInterface.ToLua.CheckString(L, 1);
			Core.Common.LuaPanel o = Core.Utilities.UIUtil.GetUI(arg0);
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	/// <summary>
	/// CheckUnityObject requires a GameObject in slot 1 and raises a Lua error otherwise; no values
	/// go back to Lua.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int RecycleUI(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 1, typeof(UnityEngine.GameObject));
			Core.Utilities.UIUtil.RecycleUI(arg0);
			return 0;
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	/// <summary>
	/// Two unrelated overloads share this name. A single Vector3 produces a Vector3 that is pushed
	/// back. The (Transform, Transform, float) form is called only for its effect and returns no
	/// values to Lua.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int WorldToUI(System.IntPtr L) {
		try {
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 1 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(UnityEngine.Vector3))) {
				UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 1);
				UnityEngine.Vector3 o = Core.Utilities.UIUtil.WorldToUI(arg0);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			else if (count == 3 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(UnityEngine.Transform), typeof(UnityEngine.Transform), typeof(float))) {
				UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaInterface.ToLua.ToObject(L, 1);
				UnityEngine.Transform arg1 = (UnityEngine.Transform)LuaInterface.ToLua.ToObject(L, 2);
				// The float comes from a Lua double, so digits beyond float precision are rounded
				// away.
				float arg2 = (float)LuaInterface.LuaDLL.lua_tonumber(L, 3);
				Core.Utilities.UIUtil.WorldToUI(arg0, arg1, arg2);
				return 0;
			}
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: Core.Utilities.UIUtil.WorldToUI");
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	/// <summary>
	/// Requires exactly one argument and reads it with ToVector3, without the type test that the
	/// overloaded methods run first. The Vector3 from UIUtil is pushed back.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int WorldToView(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 1);
			UnityEngine.Vector3 o = Core.Utilities.UIUtil.WorldToView(arg0);
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	/// <summary>
	/// Looks up a component by string on a GameObject or on a Component. As elsewhere, the
	/// GameObject branch is tested first, and the result is pushed as one value.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetComponent(System.IntPtr L) {
		try {
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 2 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(UnityEngine.GameObject), typeof(string))) {
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.ToObject(L, 1);
				string arg1 = LuaInterface.ToLua.ToString(L, 2);
				UnityEngine.Component o = Core.Utilities.UIUtil.GetComponent(arg0, arg1);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			else if (count == 2 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(UnityEngine.Component), typeof(string))) {
				UnityEngine.Component arg0 = (UnityEngine.Component)LuaInterface.ToLua.ToObject(L, 1);
				string arg1 = LuaInterface.ToLua.ToString(L, 2);
				UnityEngine.Component o = Core.Utilities.UIUtil.GetComponent(arg0, arg1);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: Core.Utilities.UIUtil.GetComponent");
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	/// <summary>
	/// luaL_checknumber raises a Lua error when slot 2 is not a number. The double is then narrowed
	/// to float, for example 0.5 stays exactly 0.5.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetRoleAlpha(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaInterface.ToLua.CheckUnityObject(L, 1, typeof(UnityEngine.Transform));
			float arg1 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			Core.Utilities.UIUtil.SetRoleAlpha(arg0, arg1);
			return 0;
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	/// <summary>
	/// The first argument must be a UITexture. The two numbers follow in order, each checked and
	/// narrowed to float, and nothing is returned.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetMaterialUV(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			UITexture arg0 = (UITexture)LuaInterface.ToLua.CheckUnityObject(L, 1, typeof(UITexture));
			float arg1 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			float arg2 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			Core.Utilities.UIUtil.SetMaterialUV(arg0, arg1, arg2);
			return 0;
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	/// <summary>
	/// Five overloads, chosen by count and by the type of the first argument. MeshRenderer is
	/// tested before Renderer because a MeshRenderer also passes a Renderer check. If the two were
	/// swapped, MeshRenderer arguments would reach the Renderer overload.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetShaderFloat(System.IntPtr L) {
		try {
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// The only two-argument form: a GameObject and a float, with no property name string.
			if (count == 2 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(UnityEngine.GameObject), typeof(float))) {
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.ToObject(L, 1);
				float arg1 = (float)LuaInterface.LuaDLL.lua_tonumber(L, 2);
				Core.Utilities.UIUtil.SetShaderFloat(arg0, arg1);
				return 0;
			}
			else if (count == 3 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(UnityEngine.MeshRenderer), typeof(string), typeof(float))) {
				UnityEngine.MeshRenderer arg0 = (UnityEngine.MeshRenderer)LuaInterface.ToLua.ToObject(L, 1);
				string arg1 = LuaInterface.ToLua.ToString(L, 2);
				float arg2 = (float)LuaInterface.LuaDLL.lua_tonumber(L, 3);
				Core.Utilities.UIUtil.SetShaderFloat(arg0, arg1, arg2);
				return 0;
			}
			else if (count == 3 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(UnityEngine.Renderer), typeof(string), typeof(float))) {
				UnityEngine.Renderer arg0 = (UnityEngine.Renderer)LuaInterface.ToLua.ToObject(L, 1);
				string arg1 = LuaInterface.ToLua.ToString(L, 2);
				float arg2 = (float)LuaInterface.LuaDLL.lua_tonumber(L, 3);
				Core.Utilities.UIUtil.SetShaderFloat(arg0, arg1, arg2);
				return 0;
			}
			else if (count == 3 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(UnityEngine.GameObject), typeof(string), typeof(float))) {
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.ToObject(L, 1);
				string arg1 = LuaInterface.ToLua.ToString(L, 2);
				float arg2 = (float)LuaInterface.LuaDLL.lua_tonumber(L, 3);
				Core.Utilities.UIUtil.SetShaderFloat(arg0, arg1, arg2);
				return 0;
			}
			else if (count == 3 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(UnityEngine.SkinnedMeshRenderer), typeof(string), typeof(float))) {
				UnityEngine.SkinnedMeshRenderer arg0 = (UnityEngine.SkinnedMeshRenderer)LuaInterface.ToLua.ToObject(L, 1);
				string arg1 = LuaInterface.ToLua.ToString(L, 2);
				float arg2 = (float)LuaInterface.LuaDLL.lua_tonumber(L, 3);
				Core.Utilities.UIUtil.SetShaderFloat(arg0, arg1, arg2);
				return 0;
			}
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: Core.Utilities.UIUtil.SetShaderFloat");
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	/// <summary>
	/// Takes exactly one Transform. The float result is pushed with lua_pushnumber, which widens it
	/// to a Lua double.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetParticleSystemLength(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaInterface.ToLua.CheckUnityObject(L, 1, typeof(UnityEngine.Transform));
			System.Single o = Core.Utilities.UIUtil.GetParticleSystemLength(arg0);
			LuaInterface.LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	/// <summary>
	/// Three forms, all of which push a float: a GameObject alone, a GameObject with a number, or a
	/// GameObject with a bool. The last two differ only in the Lua type of slot 2, so 1.5 selects
	/// the float overload and true selects the bool one.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int ScaleParticleSystem(System.IntPtr L) {
		try {
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 1 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(UnityEngine.GameObject))) {
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.ToObject(L, 1);
				float o = Core.Utilities.UIUtil.ScaleParticleSystem(arg0);
				LuaInterface.LuaDLL.lua_pushnumber(L, o);
				return 1;
			}
			else if (count == 2 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(UnityEngine.GameObject), typeof(float))) {
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.ToObject(L, 1);
				float arg1 = (float)LuaInterface.LuaDLL.lua_tonumber(L, 2);
				float o = Core.Utilities.UIUtil.ScaleParticleSystem(arg0, arg1);
				LuaInterface.LuaDLL.lua_pushnumber(L, o);
				return 1;
			}
			else if (count == 2 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(UnityEngine.GameObject), typeof(bool))) {
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.ToObject(L, 1);
				// CheckTypes has already established that slot 2 is a boolean, which keeps this
				// branch separate from the numeric one above it.
				bool arg1 = LuaInterface.LuaDLL.lua_toboolean(L, 2);
				float o = Core.Utilities.UIUtil.ScaleParticleSystem(arg0, arg1);
				LuaInterface.LuaDLL.lua_pushnumber(L, o);
				return 1;
			}
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: Core.Utilities.UIUtil.ScaleParticleSystem");
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	/// <summary>
	/// Takes a GameObject and a number, both type-checked, and returns nothing. It has the same
	/// argument shape as ResetScaleParticleSystem below.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int ResetScaleParticleSystemWithoutTrs(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 1, typeof(UnityEngine.GameObject));
			float arg1 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			Core.Utilities.UIUtil.ResetScaleParticleSystemWithoutTrs(arg0, arg1);
			return 0;
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	/// <summary>
	/// Same checked (GameObject, number) shape as the method above, forwarding to
	/// ResetScaleParticleSystem.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int ResetScaleParticleSystem(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 1, typeof(UnityEngine.GameObject));
			float arg1 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			Core.Utilities.UIUtil.ResetScaleParticleSystem(arg0, arg1);
			return 0;
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	/// <summary>
	/// Only the argument count and the GameObject are checked. The colour in slot 2 is then read
	/// with ToColor.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetGameObjectTintColor(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 1, typeof(UnityEngine.GameObject));
			UnityEngine.Color arg1 = LuaInterface.ToLua.ToColor(L, 2);
			Core.Utilities.UIUtil.SetGameObjectTintColor(arg0, arg1);
			return 0;
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	/// <summary>
	/// PlayParticleSystem, StopParticleSystem, PauseParticleSystem and ResumeParticleSystem all
	/// have the same shape: exactly one GameObject, checked by CheckUnityObject, and no return
	/// values.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int PlayParticleSystem(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 1, typeof(UnityEngine.GameObject));
			Core.Utilities.UIUtil.PlayParticleSystem(arg0);
			return 0;
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	/// <summary>
	/// Single checked GameObject, forwarded to StopParticleSystem.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int StopParticleSystem(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 1, typeof(UnityEngine.GameObject));
			Core.Utilities.UIUtil.StopParticleSystem(arg0);
			return 0;
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	/// <summary>
	/// Single checked GameObject, forwarded to PauseParticleSystem.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int PauseParticleSystem(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 1, typeof(UnityEngine.GameObject));
			Core.Utilities.UIUtil.PauseParticleSystem(arg0);
			return 0;
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	/// <summary>
	/// Single checked GameObject, forwarded to ResumeParticleSystem.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int ResumeParticleSystem(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 1, typeof(UnityEngine.GameObject));
			Core.Utilities.UIUtil.ResumeParticleSystem(arg0);
			return 0;
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	/// <summary>
	/// Takes exactly one Transform, checked by CheckUnityObject, and returns nothing to Lua.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int RemoveAllChildren(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaInterface.ToLua.CheckUnityObject(L, 1, typeof(UnityEngine.Transform));
			Core.Utilities.UIUtil.RemoveAllChildren(arg0);
			return 0;
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	/// <summary>
	/// Lua has to call this by the name RestGrid exactly as registered. It takes one checked
	/// GameObject.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int RestGrid(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 1, typeof(UnityEngine.GameObject));
			Core.Utilities.UIUtil.RestGrid(arg0);
			return 0;
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	/// <summary>
	/// Either a GameObject with an int, or a GameObject, a UIWidget and an int. The argument count
	/// alone separates the two forms.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int AddEffectAnchor(System.IntPtr L) {
		try {
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 2 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(UnityEngine.GameObject), typeof(int))) {
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.ToObject(L, 1);
				int arg1 = (int)LuaInterface.LuaDLL.lua_tonumber(L, 2);
				Core.Utilities.UIUtil.AddEffectAnchor(arg0, arg1);
				return 0;
			}
			else if (count == 3 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(UnityEngine.GameObject), typeof(UIWidget), typeof(int))) {
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.ToObject(L, 1);
				UIWidget arg1 = (UIWidget)LuaInterface.ToLua.ToObject(L, 2);
				int arg2 = (int)LuaInterface.LuaDLL.lua_tonumber(L, 3);
				Core.Utilities.UIUtil.AddEffectAnchor(arg0, arg1, arg2);
				return 0;
			}
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: Core.Utilities.UIUtil.AddEffectAnchor");
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	/// <summary>
	/// One checked GameObject in, nothing out.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetEffectByGo(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 1, typeof(UnityEngine.GameObject));
			Core.Utilities.UIUtil.SetEffectByGo(arg0);
			return 0;
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	/// <summary>
	/// The two two-argument forms differ only in the type of the second argument, an int or a
	/// UIWidget, so the type check rather than the count picks the overload. A third form adds an
	/// int after the UIWidget.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetEffectOrder(System.IntPtr L) {
		try {
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 2 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(UnityEngine.GameObject), typeof(int))) {
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.ToObject(L, 1);
				int arg1 = (int)LuaInterface.LuaDLL.lua_tonumber(L, 2);
				Core.Utilities.UIUtil.SetEffectOrder(arg0, arg1);
				return 0;
			}
			else if (count == 2 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(UnityEngine.GameObject), typeof(UIWidget))) {
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.ToObject(L, 1);
				UIWidget arg1 = (UIWidget)LuaInterface.ToLua.ToObject(L, 2);
				Core.Utilities.UIUtil.SetEffectOrder(arg0, arg1);
				return 0;
			}
			else if (count == 3 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(UnityEngine.GameObject), typeof(UIWidget), typeof(int))) {
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.ToObject(L, 1);
				UIWidget arg1 = (UIWidget)LuaInterface.ToLua.ToObject(L, 2);
				int arg2 = (int)LuaInterface.LuaDLL.lua_tonumber(L, 3);
				Core.Utilities.UIUtil.SetEffectOrder(arg0, arg1, arg2);
				return 0;
			}
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: Core.Utilities.UIUtil.SetEffectOrder");
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	/// <summary>
	/// Takes a string, a Transform and a UIWidget, with an optional int as a fourth argument, and
	/// pushes the GameObject that UIUtil returns.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetUIEffect(System.IntPtr L) {
		try {
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 3 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(string), typeof(UnityEngine.Transform), typeof(UIWidget))) {
				string arg0 = LuaInterface.ToLua.ToString(L, 1);
				UnityEngine.Transform arg1 = (UnityEngine.Transform)LuaInterface.ToLua.ToObject(L, 2);
				UIWidget arg2 = (UIWidget)LuaInterface.ToLua.ToObject(L, 3);
				UnityEngine.GameObject o = Core.Utilities.UIUtil.GetUIEffect(arg0, arg1, arg2);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			else if (count == 4 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(string), typeof(UnityEngine.Transform), typeof(UIWidget), typeof(int))) {
				string arg0 = LuaInterface.ToLua.ToString(L, 1);
				UnityEngine.Transform arg1 = (UnityEngine.Transform)LuaInterface.ToLua.ToObject(L, 2);
				UIWidget arg2 = (UIWidget)LuaInterface.ToLua.ToObject(L, 3);
				int arg3 = (int)LuaInterface.LuaDLL.lua_tonumber(L, 4);
				UnityEngine.GameObject o = Core.Utilities.UIUtil.GetUIEffect(arg0, arg1, arg2, arg3);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: Core.Utilities.UIUtil.GetUIEffect");
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	/// <summary>
	/// Exactly two arguments: a checked GameObject, then a checked string passed on as the sprite
	/// name. No return values.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetUISpriteName(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 1, typeof(UnityEngine.GameObject));
			string arg1 = LuaInterface.ToLua.CheckString(L, 2);
			Core.Utilities.UIUtil.SetUISpriteName(arg0, arg1);
			return 0;
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	/// <summary>
	/// CheckArgsCount(L, 0) rejects any argument, so Lua must call this with none. The UICamera
	/// result is pushed.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetMainUICamera(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			UICamera o = Core.Utilities.UIUtil.GetMainUICamera();
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	/// <summary>
	/// One checked GameObject in, nothing out.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int UpdateAnchorsAllChildren(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 1, typeof(UnityEngine.GameObject));
			Core.Utilities.UIUtil.UpdateAnchorsAllChildren(arg0);
			return 0;
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	/// <summary>
	/// The number in slot 2 is checked and then truncated to int, so 120.8 arrives as 120.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int AdjustHeight(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UIWidget arg0 = (UIWidget)LuaInterface.ToLua.CheckUnityObject(L, 1, typeof(UIWidget));
			int arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			Core.Utilities.UIUtil.AdjustHeight(arg0, arg1);
			return 0;
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	/// <summary>
	/// Takes no arguments and pushes the float from GetScreenAspect, widened to a Lua number.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetScreenAspect(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			System.Single o = Core.Utilities.UIUtil.GetScreenAspect();
			LuaInterface.LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	/// <summary>
	/// One checked GameObject; ReSetTweenRotation below has the same shape.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int ReSetTweenPosition(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 1, typeof(UnityEngine.GameObject));
			Core.Utilities.UIUtil.ReSetTweenPosition(arg0);
			return 0;
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	/// <summary>
	/// One checked GameObject in, nothing out.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int ReSetTweenRotation(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 1, typeof(UnityEngine.GameObject));
			Core.Utilities.UIUtil.ReSetTweenRotation(arg0);
			return 0;
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	/// <summary>
	/// Takes a checked GameObject and a Vector3 read from slot 2, and pushes the Vector3 that
	/// UIUtil returns as the single result.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int ChangePosInUIRoot(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 1, typeof(UnityEngine.GameObject));
			UnityEngine.Vector3 arg1 = LuaInterface.ToLua.ToVector3(L, 2);
			UnityEngine.Vector3 o = Core.Utilities.UIUtil.ChangePosInUIRoot(arg0, arg1);
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}
}
