/// <summary>
/// Exposes UIWidgetContainer to Lua as a subclass of MonoBehaviour, with equality and string
/// conversion metamethods only.
/// </summary>
public class UIWidgetContainerWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(UIWidgetContainer), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int op_Equality(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.Object a = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object b = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			// Unity's Object equality treats a destroyed object as equal to null, so Lua
			// comparisons follow that rule.
			bool o = a == b;
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			// Tells Lua one result was pushed.
			return 1;
		}
		catch(System.Exception e)
		{
			// Turns any failure into a Lua error.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
