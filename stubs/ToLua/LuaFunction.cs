// Lua host stand-in: references to Lua functions and tables held by C#, LuaDelegate and LuaException.
using System;
using System.Reflection;
using KeraLua;

namespace LuaInterface
{
    public class LuaException : Exception
    {
        public LuaException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// A registry reference to a Lua value. Two references to the same table or function are
    /// Equal.
    /// </summary>
    public abstract class LuaBaseRef : IDisposable
    {
        internal readonly LuaState state;
        int reference;
        readonly IntPtr pointer;

        internal LuaBaseRef(LuaState state, Lua l, int index)
        {
            this.state = state;
            pointer = l.ToPointer(index);
            l.PushCopy(index);
            reference = l.Ref(LuaRegistry.Index);
        }

        ~LuaBaseRef()
        {
            if (reference > 0)
                state.unrefs.Enqueue(reference);
        }

        internal void PushRef(Lua l)
        {
            l.RawGetInteger(LuaRegistry.Index, reference);
        }

        public void Dispose()
        {
            if (reference > 0)
                state.unrefs.Enqueue(reference);
            reference = 0;
            GC.SuppressFinalize(this);
        }

        public override bool Equals(object o)
        {
            LuaBaseRef other = o as LuaBaseRef;
            return other != null && other.state == state && other.pointer == pointer;
        }

        public override int GetHashCode()
        {
            return pointer.GetHashCode();
        }
    }

    public class LuaFunction : LuaBaseRef
    {
        int oldTop = -1;

        internal LuaFunction(LuaState state, Lua l, int index) : base(state, l, index)
        {
        }

        public void BeginPCall()
        {
            Lua l = state.Main;
            oldTop = l.GetTop();
            state.PushTraceback(l);
            PushRef(l);
        }

        public void Push(object o)
        {
            ToLua.Push(state.Main.Handle, o);
        }

        /// <summary>
        /// Calls with the values pushed since BeginPCall; the results stay on the stack until
        /// EndPCall. A Lua error throws LuaException with the traceback.
        /// </summary>
        public void PCall()
        {
            Run(state.Main, oldTop);
        }

        void Run(Lua l, int top)
        {
            if (l.PCall(l.GetTop() - top - 2, -1, top + 1) != LuaStatus.OK)
            {
                string error = LuaState.ToStr(l, -1);
                l.SetTop(top);
                throw new LuaException(error);
            }
        }

        public void EndPCall()
        {
            if (oldTop >= 0)
                state.Main.SetTop(oldTop);
            oldTop = -1;
        }

        public object[] Call(params object[] args)
        {
            Lua l = state.Main;
            int top = Begin(l, args);
            object[] results = state.Results(l, top + 2);
            l.SetTop(top);
            return results;
        }

        /// <summary>
        /// Calls with the arguments and gives the first result as a T, the default when there is
        /// none.
        /// </summary>
        public T Invoke<T>(params object[] args)
        {
            Lua l = state.Main;
            int top = Begin(l, args);
            try
            {
                object result = l.GetTop() > top + 1 ? ToLua.ToType(l, top + 2, typeof(T)) : null;
                return result == null ? default(T) : (T)result;
            }
            finally
            {
                l.SetTop(top);
            }
        }

        // Calls with the arguments and returns the top below the results.
        int Begin(Lua l, object[] args)
        {
            int top = l.GetTop();
            state.PushTraceback(l);
            PushRef(l);
            if (args != null)
            {
                l.CheckStack(args.Length + 2, "too many arguments");
                foreach (object arg in args)
                    Push(arg);
            }
            Run(l, top);
            return top;
        }
    }

    public class LuaTable : LuaBaseRef
    {
        internal LuaTable(LuaState state, Lua l, int index) : base(state, l, index)
        {
        }

        public int Length
        {
            get
            {
                Lua l = state.Main;
                PushRef(l);
                int n = (int)l.RawLen(-1);
                l.Pop(1);
                return n;
            }
        }

        public object this[int key]
        {
            get
            {
                Lua l = state.Main;
                PushRef(l);
                l.RawGetInteger(-1, key);
                object o = state.ToVarObject(l, l.GetTop());
                l.Pop(2);
                return o;
            }
        }
    }

    /// <summary>
    /// Base of the DelegateFactory events: the function (and the table it is called on) behind a
    /// C# delegate.
    /// </summary>
    public class LuaDelegate
    {
        public LuaFunction func;
        public LuaTable self;
        public MethodInfo method;

        public LuaDelegate(LuaFunction func)
        {
            this.func = func;
        }

        public LuaDelegate(LuaFunction func, LuaTable self)
        {
            this.func = func;
            this.self = self;
        }
    }
}
