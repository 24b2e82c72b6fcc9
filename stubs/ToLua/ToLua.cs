// Lua host stand-in: ToLua and TypeChecker read and push the values the wraps pass; checks throw LuaException.
using System;
using KeraLua;

namespace LuaInterface
{
    public static class ToLua
    {
        static LuaState State(Lua l)
        {
            return LuaState.Get(l);
        }

        internal static LuaException ArgError(Lua l, int index, string expected)
        {
            return new LuaException(string.Format("bad argument #{0} ({1} expected, got {2})", index, expected, l.TypeName(l.Type(index))));
        }

        public static void CheckArgsCount(IntPtr L, int count)
        {
            int n = LuaDLL.lua_gettop(L);
            if (n != count)
                throw new LuaException(string.Format("no overload for method takes '{0}' arguments", n));
        }

        public static object CheckObject(IntPtr L, int index, Type type)
        {
            Lua l = Lua.FromIntPtr(L);
            if (l.IsNil(index))
                return null;
            object o = State(l).ToObject(l, index);
            if (o == null || !type.IsInstanceOfType(o))
                throw ArgError(l, index, type.FullName);
            return o;
        }

        public static object CheckUnityObject(IntPtr L, int index, Type type)
        {
            UnityEngine.Object o = (UnityEngine.Object)CheckObject(L, index, type);
            return o == null ? null : o;
        }

        public static string CheckString(IntPtr L, int index)
        {
            Lua l = Lua.FromIntPtr(L);
            if (l.IsNil(index))
                return null;
            if (!l.IsStringOrNumber(index))
                throw ArgError(l, index, "string");
            return LuaState.ToStr(l, index);
        }

        /// <summary>
        /// Bytes are a Lua string, read as they are.
        /// </summary>
        public static byte[] CheckByteBuffer(IntPtr L, int index)
        {
            Lua l = Lua.FromIntPtr(L);
            if (l.IsNil(index))
                return null;
            if (!l.IsString(index))
                throw ArgError(l, index, "string");
            return l.ToBuffer(index, false);
        }

        public static LuaFunction CheckLuaFunction(IntPtr L, int index)
        {
            Lua l = Lua.FromIntPtr(L);
            if (l.IsNil(index))
                return null;
            if (!l.IsFunction(index))
                throw ArgError(l, index, "function");
            return ToLuaFunction(L, index);
        }

        public static T[] CheckObjectArray<T>(IntPtr L, int index)
        {
            Lua l = Lua.FromIntPtr(L);
            if (l.IsNil(index))
                return null;
            object o = ToVarObject(L, index);
            if (o is T[])
                return (T[])o;
            LuaTable table = o as LuaTable;
            if (table == null)
                throw ArgError(l, index, typeof(T).FullName + "[]");
            T[] array = new T[table.Length];
            for (int i = 0; i < array.Length; i++)
            {
                object item = table[i + 1];
                if (item != null && !(item is T))
                    throw ArgError(l, index, typeof(T).FullName + "[]");
                array[i] = (T)item;
            }
            table.Dispose();
            return array;
        }

        public static string[] CheckParamsString(IntPtr L, int pos, int count)
        {
            return Params(L, pos, count, CheckString);
        }

        static T[] Params<T>(IntPtr L, int pos, int count, Func<IntPtr, int, T> read)
        {
            T[] list = new T[Math.Max(count, 0)];
            for (int i = 0; i < list.Length; i++)
                list[i] = read(L, pos + i);
            return list;
        }

        public static object ToObject(IntPtr L, int index)
        {
            Lua l = Lua.FromIntPtr(L);
            return State(l).ToObject(l, index);
        }

        public static object ToVarObject(IntPtr L, int index)
        {
            Lua l = Lua.FromIntPtr(L);
            return State(l).ToVarObject(l, l.AbsIndex(index));
        }

        public static string ToString(IntPtr L, int index)
        {
            return LuaState.ToStr(Lua.FromIntPtr(L), index);
        }

        public static LuaFunction ToLuaFunction(IntPtr L, int index)
        {
            Lua l = Lua.FromIntPtr(L);
            return l.IsFunction(index) ? new LuaFunction(State(l), l, index) : null;
        }

        public static object[] ToParamsObject(IntPtr L, int pos, int count)
        {
            return Params(L, pos, count, ToVarObject);
        }

        public static string[] ToParamsString(IntPtr L, int pos, int count)
        {
            return Params(L, pos, count, ToString);
        }

        /// <summary>
        /// A Vector3 is a Lua table with x, y and z.
        /// </summary>
        public static UnityEngine.Vector3 ToVector3(IntPtr L, int index)
        {
            Lua l = Lua.FromIntPtr(L);
            return new UnityEngine.Vector3(Field(l, index, "x", 0), Field(l, index, "y", 0), Field(l, index, "z", 0));
        }

        /// <summary>
        /// A Color is a Lua table with r, g, b and a (1 when missing).
        /// </summary>
        public static UnityEngine.Color ToColor(IntPtr L, int index)
        {
            Lua l = Lua.FromIntPtr(L);
            return new UnityEngine.Color(Field(l, index, "r", 0), Field(l, index, "g", 0), Field(l, index, "b", 0), Field(l, index, "a", 1));
        }

        /// <summary>
        /// The value at index as type t: numbers, booleans and strings convert, a table is a
        /// Vector3 or Color by its fields, and anything else must already be a t.
        /// </summary>
        internal static object ToType(Lua l, int index, Type t)
        {
            if (t == typeof(UnityEngine.Vector3))
                return ToVector3(l.Handle, index);
            if (t == typeof(UnityEngine.Color))
                return ToColor(l.Handle, index);
            object o = State(l).ToVarObject(l, index);
            if (o == null || t.IsInstanceOfType(o))
                return o;
            if (t == typeof(char))
                return o is string ? (((string)o).Length > 0 ? ((string)o)[0] : '\0') : (char)Convert.ToInt32(o);
            if (o is IConvertible && (t.IsPrimitive || t == typeof(string)))
                return Convert.ChangeType(o, t);
            throw new LuaException(string.Format("cannot convert {0} to {1}", l.TypeName(l.Type(index)), t.FullName));
        }

        static float Field(Lua l, int index, string name, float missing)
        {
            if (!l.IsTable(index))
                return missing;
            index = l.AbsIndex(index);
            LuaState.PushString(l, name);
            l.RawGet(index);
            double? value = l.ToNumberX(-1);
            l.Pop(1);
            return value == null ? missing : (float)value.Value;
        }

        // The table gets the global Vector3 class as metatable when the scripts define one.
        static void PushVector3(Lua l, UnityEngine.Vector3 v)
        {
            l.CreateTable(0, 3);
            LuaState.PushString(l, "x");
            LuaState.PushNumber(l, v.x);
            l.RawSet(-3);
            LuaState.PushString(l, "y");
            LuaState.PushNumber(l, v.y);
            l.RawSet(-3);
            LuaState.PushString(l, "z");
            LuaState.PushNumber(l, v.z);
            l.RawSet(-3);
            l.PushGlobalTable();
            LuaState.PushString(l, "Vector3");
            if (l.RawGet(-2) == LuaType.Table)
                l.SetMetaTable(-3);
            else
                l.Pop(1);
            l.Pop(1);
        }

        /// <summary>
        /// Pushes any value: nil, booleans, numbers (a char by its code), strings, Lua references,
        /// Vector3 as a table, and every other object (enums and arrays too) as a userdata. A
        /// destroyed UnityEngine.Object is nil.
        /// </summary>
        public static void Push(IntPtr L, object o)
        {
            Lua l = Lua.FromIntPtr(L);
            UnityEngine.Object uo = o as UnityEngine.Object;
            LuaBaseRef r = o as LuaBaseRef;
            IConvertible c = o as IConvertible;
            // Vector3 is the only Unity value type this stub turns into a table. A Color,
            // Quaternion, Vector2 or Vector4 is not IConvertible, so it falls through to
            // PushObject as a userdata, whereas ToLua pushes all of these as Lua tables. If such a
            // Color userdata is later read back through ToType or ToColor, Field finds no table
            // and the result is (0, 0, 0, 1).
            if (o == null || (uo is object && uo == null))
                l.PushNil();
            else if (o is bool)
                l.PushBoolean((bool)o);
            else if (o is string)
                LuaState.PushString(l, (string)o);
            else if (r != null)
                r.PushRef(l);
            else if (o is char)
                LuaState.PushNumber(l, (char)o);
            else if (o is UnityEngine.Vector3)
                PushVector3(l, (UnityEngine.Vector3)o);
            else if (c != null && !(o is Enum) && c.GetTypeCode() >= TypeCode.SByte && c.GetTypeCode() <= TypeCode.Decimal)
                LuaState.PushNumber(l, c.ToDouble(null));
            else
                State(l).PushObject(l, o);
        }

        public static void Push(IntPtr L, byte[] buffer)
        {
            Lua l = Lua.FromIntPtr(L);
            if (buffer == null)
                l.PushNil();
            else
                l.PushBuffer(buffer);
        }

        public static void PushObject(IntPtr L, object o)
        {
            Push(L, o);
        }

        public static int op_ToString(IntPtr L)
        {
            object o = ToObject(L, 1);
            LuaDLL.lua_pushstring(L, o == null ? "null" : o.ToString());
            return 1;
        }
    }

    public static class TypeChecker
    {
        public static bool CheckTypes(IntPtr L, int begin, params Type[] types)
        {
            for (int i = 0; i < types.Length; i++)
            {
                if (!CheckType(L, begin + i, types[i]))
                    return false;
            }
            return true;
        }

        public static bool CheckParamsType(IntPtr L, Type t, int begin, int count)
        {
            for (int i = 0; i < count; i++)
            {
                if (!CheckType(L, begin + i, t))
                    return false;
            }
            return true;
        }

        static bool CheckType(IntPtr L, int index, Type t)
        {
            if (t == typeof(object))
                return true;
            Lua l = Lua.FromIntPtr(L);
            switch (l.Type(index))
            {
                case LuaType.Nil:
                    return !t.IsValueType;
                case LuaType.Number:
                    return t.IsPrimitive && t != typeof(bool) && t != typeof(char);
                case LuaType.String:
                    return t == typeof(string);
                case LuaType.Boolean:
                    return t == typeof(bool);
                case LuaType.Function:
                    return t == typeof(LuaFunction);
                case LuaType.Table:
                    // A table matches Vector3 here but not Color, Quaternion or Vector2, which
                    // ToLua also accepts as tables. As a result, an overload check for any of
                    // those types fails on a table argument in this stub.
                    return t == typeof(LuaTable) || t.IsArray || t == typeof(UnityEngine.Vector3);
                case LuaType.UserData:
                    return t.IsInstanceOfType(ToLua.ToObject(L, index));
                default:
                    return false;
            }
        }
    }
}
