// Lua host stand-in: LuaState runs Lua 5.4 through KeraLua and holds the modules, classes and objects the wraps register.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using KeraLua;

namespace LuaInterface
{
    public class LuaState : IDisposable
    {
        // C# functions reach Lua as C closures over Dispatch that return (true, results...) or
        // (false, message); "wrap" turns the latter into error() once the C# frames have returned.
        // A class table is both the static table in its module and the metatable of its objects.
        const string Boot = @"
local gc, tostr, search = ...
local rawget, rawset, getmetatable, setmetatable, error, tostring, type = rawget, rawset, getmetatable, setmetatable, error, tostring, type
local function check(ok, ...)
    if ok then return ... end
    error((...), 2)
end
local function wrap(f)
    return function(...) return check(f(...)) end
end
local function index(cls, obj, key)
    repeat
        local v = rawget(cls, key)
        if v ~= nil then return v end
        v = rawget(cls, '.get')[key]
        if v then return v(obj) end
        v = rawget(cls, '.item')
        if v and type(key) == 'number' then return v(obj, key) end
        cls = rawget(cls, '.base')
    until not cls
end
local function setter(cls, key)
    repeat
        local v = rawget(cls, '.set')[key]
        if v then return v end
        cls = rawget(cls, '.base')
    until not cls
end
local static = {
    __index = function(t, k) return index(t, t, k) end,
    __newindex = function(t, k, v)
        local set = setter(t, k)
        if set then set(t, v) else rawset(t, k, v) end
    end,
}
local function class(name, base)
    local cls = {['.get'] = {}, ['.set'] = {}, ['.base'] = base, ['.ud'] = true, __name = name, __gc = gc, __tostring = wrap(tostr)}
    cls.__index = function(o, k) return index(cls, o, k) end
    cls.__newindex = function(o, k, v)
        local set = setter(cls, k)
        if not set then error('field or property ' .. tostring(k) .. ' of ' .. name .. ' does not exist or is read-only', 2) end
        set(o, v)
    end
    return setmetatable(cls, static)
end
local function find(name)
    local v = _G
    for part in string.gmatch(name, '[^%.]+') do
        if type(v) ~= 'table' and type(v) ~= 'userdata' then return nil end
        v = v[part]
    end
    return v
end
local function traceback(msg)
    return debug.traceback(tostring(msg), 2)
end
table.insert(package.searchers, 2, wrap(search))
return wrap, class, find, traceback, setmetatable({}, {__mode = 'v'})
";

        static readonly Dictionary<IntPtr, LuaState> states = new Dictionary<IntPtr, LuaState>();
        static readonly List<LuaCSFunction> functions = new List<LuaCSFunction>();
        static readonly Dictionary<LuaCSFunction, int> functionIds = new Dictionary<LuaCSFunction, int>();
        static readonly KeraLua.LuaFunction dispatch = Dispatch;
        static readonly KeraLua.LuaFunction collect = Collect;

        Lua lua;
        int wrapRef, classRef, findRef, tracebackRef, uboxRef;
        readonly Dictionary<Type, int> classes = new Dictionary<Type, int>();
        readonly List<object> objects = new List<object>();
        readonly Stack<int> freeIds = new Stack<int>();
        readonly Dictionary<object, int> ids = new Dictionary<object, int>(ReferenceEqualityComparer.Instance);
        readonly Dictionary<object, object> enums = new Dictionary<object, object>();
        readonly List<int> collected = new List<int>();
        internal readonly ConcurrentQueue<int> unrefs = new ConcurrentQueue<int>();

        public LuaState()
        {
            lua = new Lua(true);
            lua.Encoding = Encoding.UTF8;
            states[lua.Handle] = this;
            if (lua.LoadString(Boot, "LuaState") != LuaStatus.OK)
                throw new LuaException(lua.ToString(-1, false));
            lua.PushCFunction(collect);
            PushCFunction(lua, ToLua.op_ToString);
            PushCFunction(lua, Search);
            Call(lua, 3, 5);
            uboxRef = lua.Ref(LuaRegistry.Index);
            tracebackRef = lua.Ref(LuaRegistry.Index);
            findRef = lua.Ref(LuaRegistry.Index);
            classRef = lua.Ref(LuaRegistry.Index);
            wrapRef = lua.Ref(LuaRegistry.Index);
            lua.RawGetInteger(LuaRegistry.Index, ClassRef(lua, typeof(Array)));
            RegVar("Length", ArrayLength, null);
            RegFunction(".item", ArrayItem);
            lua.Pop(1);
        }

        internal Lua Main
        {
            get { return lua; }
        }

        internal static LuaState Get(Lua l)
        {
            LuaState state;
            states.TryGetValue(l.MainThread.Handle, out state);
            return state;
        }

        public void Dispose()
        {
            if (lua == null)
                return;
            states.Remove(lua.Handle);
            lua.Close();
            lua = null;
        }

        public void BeginModule(string name)
        {
            if (name == null)
            {
                lua.PushGlobalTable();
                return;
            }
            PushString(lua, name);
            if (lua.RawGet(-2) != LuaType.Table)
            {
                lua.Pop(1);
                lua.NewTable();
                PushString(lua, name);
                lua.PushCopy(-2);
                lua.RawSet(-4);
            }
        }

        public void EndModule()
        {
            lua.Pop(1);
        }

        public void BeginClass(Type t, Type baseType, string name = null)
        {
            lua.RawGetInteger(LuaRegistry.Index, ClassRef(lua, t));
            if (baseType != null && baseType != t)
            {
                PushString(lua, ".base");
                lua.RawGetInteger(LuaRegistry.Index, ClassRef(lua, baseType));
                lua.RawSet(-3);
            }
            // The name argument is ignored here, and the class is always stored in the module
            // under t.Name. For example, List<int> lands under "List`1" and a nested type under
            // its short name, whereas ToLua registers the class under name when one is given.
            PushString(lua, t.Name);
            lua.PushCopy(-2);
            lua.RawSet(-4);
        }

        public void EndClass()
        {
            lua.Pop(1);
        }

        public void BeginEnum(Type t)
        {
            BeginClass(t, typeof(Enum));
        }

        public void EndEnum()
        {
            lua.Pop(1);
        }

        public void RegFunction(string name, LuaCSFunction func)
        {
            PushString(lua, name);
            PushFunction(lua, func);
            lua.RawSet(-3);
        }

        public void RegVar(string name, LuaCSFunction get, LuaCSFunction set)
        {
            SetAccessor(".get", name, get);
            if (set != null)
                SetAccessor(".set", name, set);
        }

        void SetAccessor(string table, string name, LuaCSFunction func)
        {
            PushString(lua, table);
            lua.RawGet(-2);
            PushString(lua, name);
            PushFunction(lua, func);
            lua.RawSet(-3);
            lua.Pop(1);
        }

        public void RegConstant(string name, double value)
        {
            PushString(lua, name);
            PushNumber(lua, value);
            lua.RawSet(-3);
        }

        /// <summary>
        /// Resolves a global or a dotted path such as "PanelManager.OnBackDown"; null when it is
        /// not a function.
        /// </summary>
        public LuaFunction GetFunction(string name, bool beLogMiss)
        {
            Lua l = Main;
            int top = l.GetTop();
            LuaFunction func = null;
            l.RawGetInteger(LuaRegistry.Index, findRef);
            PushString(l, name);
            if (l.PCall(1, 1, 0) == LuaStatus.OK && l.Type(-1) == LuaType.Function)
                func = new LuaFunction(this, l, -1);
            l.SetTop(top);
            if (func == null && beLogMiss)
                Debugger.LogError("Lua function " + name + " does not exist");
            return func;
        }

        public object[] DoString(string chunk)
        {
            return Run(Encoding.UTF8.GetBytes(chunk), "LuaState.DoString");
        }

        public void DoFile(string fileName)
        {
            byte[] buffer = LuaFileUtils.Instance.ReadFile(fileName);
            if (buffer == null)
                throw new LuaException("cannot open " + fileName);
            Run(buffer, "@" + fileName);
        }

        object[] Run(byte[] buffer, string chunkName)
        {
            Lua l = Main;
            int top = l.GetTop();
            l.RawGetInteger(LuaRegistry.Index, tracebackRef);
            if (l.LoadBuffer(buffer, chunkName) != LuaStatus.OK || l.PCall(0, -1, top + 1) != LuaStatus.OK)
            {
                string error = ToStr(l, -1);
                l.SetTop(top);
                throw new LuaException(error);
            }
            object[] results = Results(l, top + 2);
            l.SetTop(top);
            return results;
        }

        /// <summary>
        /// Registers the cjson module (encode, decode) in package.loaded.
        /// </summary>
        public void OpenCJson()
        {
            lua.GetGlobal("package");
            PushString(lua, "loaded");
            lua.RawGet(-2);
            PushString(lua, "cjson");
            // Only encode and decode are set in this stub, unlike lua-cjson, whose module also
            // carries cjson.null, cjson.new and the encoder and decoder option functions, and
            // which also provides a cjson.safe module.
            lua.NewTable();
            PushString(lua, "encode");
            PushFunction(lua, LuaCJson.Encode);
            lua.RawSet(-3);
            PushString(lua, "decode");
            PushFunction(lua, LuaCJson.Decode);
            lua.RawSet(-3);
            lua.RawSet(-3);
            lua.Pop(2);
        }

        // Calls the function below the n arguments on top of the stack, leaving "results" values.
        internal void Call(Lua l, int n, int results)
        {
            if (l.PCall(n, results, 0) != LuaStatus.OK)
            {
                string error = ToStr(l, -1);
                l.Pop(1);
                throw new LuaException(error);
            }
        }

        internal void PushTraceback(Lua l)
        {
            l.RawGetInteger(LuaRegistry.Index, tracebackRef);
        }

        internal object[] Results(Lua l, int from)
        {
            object[] results = new object[l.GetTop() - from + 1];
            for (int i = 0; i < results.Length; i++)
                results[i] = ToVarObject(l, from + i);
            return results;
        }

        static int FunctionId(LuaCSFunction func)
        {
            int id;
            if (!functionIds.TryGetValue(func, out id))
            {
                id = functions.Count;
                functions.Add(func);
                functionIds[func] = id;
            }
            return id;
        }

        static void PushCFunction(Lua l, LuaCSFunction func)
        {
            l.PushInteger(FunctionId(func));
            l.PushCClosure(dispatch, 1);
        }

        internal void PushFunction(Lua l, LuaCSFunction func)
        {
            l.RawGetInteger(LuaRegistry.Index, wrapRef);
            PushCFunction(l, func);
            Call(l, 1, 1);
        }

        static int Dispatch(IntPtr L)
        {
            Lua l = Lua.FromIntPtr(L);
            LuaCSFunction func = functions[(int)l.ToInteger(Lua.UpValueIndex(1))];
            int n;
            try
            {
                n = func(L);
            }
            catch (Exception e)
            {
                n = LuaDLL.toluaL_exception(L, e);
            }
            if (n < 0)
            {
                l.PushBoolean(false);
                l.Insert(-2);
                return 2;
            }
            l.PushBoolean(true);
            l.Insert(-n - 1);
            return n + 1;
        }

        // Arrays have Length and are indexed from 0, as in C#.
        static int ArrayLength(IntPtr L)
        {
            ToLua.Push(L, ((Array)ToLua.ToObject(L, 1)).Length);
            return 1;
        }

        static int ArrayItem(IntPtr L)
        {
            ToLua.Push(L, ((Array)ToLua.ToObject(L, 1)).GetValue((long)LuaDLL.lua_tonumber(L, 2)));
            return 1;
        }

        // require("a.b") reads "a/b.lua" through LuaFileUtils.
        static int Search(IntPtr L)
        {
            Lua l = Lua.FromIntPtr(L);
            string name = ToStr(l, 1).Replace('.', '/') + ".lua";
            byte[] buffer = LuaFileUtils.Instance.ReadFile(name);
            if (buffer == null)
            {
                PushString(l, "no file '" + name + "' in LuaFileUtils");
                return 1;
            }
            if (l.LoadBuffer(buffer, "@" + name) != LuaStatus.OK)
                return -1;
            PushString(l, name);
            return 2;
        }

        // __gc of every object: the id is freed at the next push, when no new userdata holds it.
        static int Collect(IntPtr L)
        {
            Lua l = Lua.FromIntPtr(L);
            LuaState state = Get(l);
            if (state != null)
                state.collected.Add(Marshal.ReadInt32(l.ToUserData(1)));
            return 0;
        }

        void FreeCollected(Lua l)
        {
            int reference;
            while (unrefs.TryDequeue(out reference))
                l.Unref(LuaRegistry.Index, reference);
            if (collected.Count == 0)
                return;
            l.RawGetInteger(LuaRegistry.Index, uboxRef);
            foreach (int id in collected)
            {
                if (l.RawGetInteger(-1, id) == LuaType.Nil && objects[id] != null)
                {
                    ids.Remove(objects[id]);
                    objects[id] = null;
                    freeIds.Push(id);
                }
                l.Pop(1);
            }
            l.Pop(1);
            collected.Clear();
        }

        int ClassRef(Lua l, Type t)
        {
            int reference;
            if (classes.TryGetValue(t, out reference))
                return reference;
            Type baseType = t.BaseType ?? (t == typeof(object) ? null : typeof(object));
            int baseRef = baseType == null ? 0 : ClassRef(l, baseType);
            l.RawGetInteger(LuaRegistry.Index, classRef);
            PushString(l, t.FullName);
            if (baseType == null)
                l.PushNil();
            else
                l.RawGetInteger(LuaRegistry.Index, baseRef);
            Call(l, 2, 1);
            reference = l.Ref(LuaRegistry.Index);
            classes[t] = reference;
            return reference;
        }

        /// <summary>
        /// Pushes a C# object as a userdata with its type's class table as metatable; one userdata
        /// per live object.
        /// </summary>
        internal void PushObject(Lua l, object o)
        {
            FreeCollected(l);
            if (o is Enum)
            {
                object box;
                if (enums.TryGetValue(o, out box))
                    o = box;
                else
                    enums[o] = o;
            }
            l.RawGetInteger(LuaRegistry.Index, uboxRef);
            int id;
            if (ids.TryGetValue(o, out id))
            {
                if (l.RawGetInteger(-1, id) == LuaType.UserData)
                {
                    l.Remove(-2);
                    return;
                }
                l.Pop(1);
            }
            else
            {
                id = freeIds.Count > 0 ? freeIds.Pop() : objects.Count;
                if (id == objects.Count)
                    objects.Add(o);
                else
                    objects[id] = o;
                ids[o] = id;
            }
            Marshal.WriteInt32(l.NewUserData(4), id);
            l.RawGetInteger(LuaRegistry.Index, ClassRef(l, o.GetType()));
            l.SetMetaTable(-2);
            l.PushCopy(-1);
            l.RawSetInteger(-3, id);
            l.Remove(-2);
        }

        /// <summary>
        /// The C# object of a userdata made by PushObject, else null.
        /// </summary>
        internal object ToObject(Lua l, int index)
        {
            if (l.Type(index) != LuaType.UserData || !l.GetMetaTable(index))
                return null;
            PushString(l, ".ud");
            bool ours = l.RawGet(-2) == LuaType.Boolean;
            l.Pop(2);
            return ours ? objects[Marshal.ReadInt32(l.ToUserData(index))] : null;
        }

        internal object ToVarObject(Lua l, int index)
        {
            switch (l.Type(index))
            {
                case LuaType.Boolean:
                    return l.ToBoolean(index);
                case LuaType.Number:
                    return l.ToNumber(index);
                case LuaType.String:
                    return ToStr(l, index);
                case LuaType.Table:
                    return new LuaTable(this, l, index);
                case LuaType.Function:
                    return new LuaFunction(this, l, index);
                case LuaType.UserData:
                    return ToObject(l, index);
                default:
                    return null;
            }
        }

        internal static string ToStr(Lua l, int index)
        {
            byte[] bytes = l.ToBuffer(index, false);
            return bytes == null ? null : Encoding.UTF8.GetString(bytes);
        }

        internal static void PushString(Lua l, string s)
        {
            if (s == null)
                l.PushNil();
            else
                l.PushBuffer(Encoding.UTF8.GetBytes(s));
        }

        // Whole numbers go to Lua as integers, as Lua 5.1 scripts print them.
        internal static void PushNumber(Lua l, double d)
        {
            if (d == Math.Floor(d) && Math.Abs(d) < 9.2e18)
                l.PushInteger((long)d);
            else
                l.PushNumber(d);
        }
    }
}
