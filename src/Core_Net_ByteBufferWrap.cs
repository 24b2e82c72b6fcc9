/*
 * Exposes Core.Net.ByteBuffer to Lua through ToLua. Register declares the class with a New
 * constructor, ToBytes and a tostring metamethod. Each callback reads its arguments from the Lua
 * stack, pushes one result and turns any C# exception into a Lua error rather than letting it
 * reach native code.
 */
using System;
using LuaInterface;

public class Core_Net_ByteBufferWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(Core.Net.ByteBuffer), typeof(System.Object), null);
		L.RegFunction("ToBytes", ToBytes);
		L.RegFunction("New", _CreateCore_Net_ByteBuffer);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateCore_Net_ByteBuffer(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// New takes exactly one argument, read as a byte array; any other count raises a Lua
			// error.
			if (count == 1)
			{
				byte[] arg0 = ToLua.CheckByteBuffer(L, 1);
				Core.Net.ByteBuffer obj = new Core.Net.ByteBuffer(arg0);
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Core.Net.ByteBuffer.New");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ToBytes(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			// The single argument must be a ByteBuffer object; its stored array is pushed back to
			// Lua.
			Core.Net.ByteBuffer obj = (Core.Net.ByteBuffer)ToLua.CheckObject(L, 1, typeof(Core.Net.ByteBuffer));
			byte[] o = obj.ToBytes();
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}
}
