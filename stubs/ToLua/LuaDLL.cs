// Lua host stand-in: LuaDLL, the stack calls the wraps make; an error is handed back as a status, never raised from C#.
using System;
using KeraLua;

namespace LuaInterface
{
    public static class LuaDLL
    {
        /// <summary>
        /// What a wrap returns after luaL_throw or toluaL_exception: the message is on the stack
        /// and the caller in Lua raises it once the C# frames have returned.
        /// </summary>
        internal const int LUA_ERROR = -1;

        public static int lua_gettop(IntPtr L)
        {
            return Lua.FromIntPtr(L).GetTop();
        }

        public static int luaL_throw(IntPtr L, string message)
        {
            LuaState.PushString(Lua.FromIntPtr(L), message);
            return LUA_ERROR;
        }

        public static int toluaL_exception(IntPtr L, Exception e, string msg = null)
        {
            return luaL_throw(L, msg ?? e.Message);
        }

        public static void lua_pushboolean(IntPtr L, bool value)
        {
            Lua.FromIntPtr(L).PushBoolean(value);
        }

        public static void lua_pushnumber(IntPtr L, double value)
        {
            LuaState.PushNumber(Lua.FromIntPtr(L), value);
        }

        public static void lua_pushinteger(IntPtr L, long value)
        {
            Lua.FromIntPtr(L).PushInteger(value);
        }

        public static void lua_pushstring(IntPtr L, string value)
        {
            LuaState.PushString(Lua.FromIntPtr(L), value);
        }

        // Lua 5.4 integers are 64-bit, so an int64 is a plain Lua integer.
        public static void tolua_pushint64(IntPtr L, long value)
        {
            Lua.FromIntPtr(L).PushInteger(value);
        }

        public static bool lua_toboolean(IntPtr L, int index)
        {
            return Lua.FromIntPtr(L).ToBoolean(index);
        }

        public static double lua_tonumber(IntPtr L, int index)
        {
            return Lua.FromIntPtr(L).ToNumber(index);
        }

        public static double luaL_checknumber(IntPtr L, int index)
        {
            Lua l = Lua.FromIntPtr(L);
            double? value = l.ToNumberX(index);
            if (value == null)
                throw ToLua.ArgError(l, index, "number");
            return value.Value;
        }

        public static bool luaL_checkboolean(IntPtr L, int index)
        {
            Lua l = Lua.FromIntPtr(L);
            if (!l.IsBoolean(index))
                throw ToLua.ArgError(l, index, "boolean");
            return l.ToBoolean(index);
        }
    }
}
