// Lua host stand-in: LuaClient, the MonoBehaviour that opens the Lua state, binds the wraps and runs Main.lua, and its LuaLooper.
using UnityEngine;

namespace LuaInterface
{
    public class LuaClient : MonoBehaviour
    {
        public static LuaClient Instance { get; protected set; }

        protected LuaState luaState;
        protected LuaLooper loop;

        public static LuaState GetMainState()
        {
            return Instance.luaState;
        }

        protected virtual void Awake()
        {
            Instance = this;
            Init();
        }

        protected virtual void Init()
        {
            InitLoader();
            luaState = new LuaState();
            OpenLibs();
            Bind();
            LoadLuaFiles();
        }

        /// <summary>
        /// The loader that DoFile and require read through.
        /// </summary>
        protected virtual LuaFileUtils InitLoader()
        {
            return LuaFileUtils.Instance;
        }

        // The standard libraries are open in every state.
        protected virtual void OpenLibs()
        {
        }

        protected void OpenCJson()
        {
            luaState.OpenCJson();
        }

        protected virtual void Bind()
        {
            LuaBinder.Bind(luaState);
            DelegateFactory.Init();
        }

        protected virtual void LoadLuaFiles()
        {
            loop = gameObject.AddComponent<LuaLooper>();
            StartMain();
        }

        protected virtual void StartMain()
        {
            luaState.DoFile("Main.lua");
            CallMain();
        }

        // The game's client calls Main with its own arguments.
        protected virtual void CallMain()
        {
        }

        /// <summary>
        /// Closes the Lua state; the client is no longer the instance.
        /// </summary>
        public virtual void Destroy()
        {
            if (luaState == null)
                return;
            if (loop != null)
            {
                loop.Destroy();
                loop = null;
            }
            luaState.Dispose();
            luaState = null;
            if (Instance == this)
                Instance = null;
        }

        protected virtual void OnDestroy()
        {
            Destroy();
        }

        protected virtual void OnApplicationQuit()
        {
            Destroy();
        }
    }

    /// <summary>
    /// Runs beside the client while its Lua state is open: each frame it fires the global UpdateBeat with the frame's
    /// delta time; scripts add handlers with UpdateBeat:Add(func, self).
    /// </summary>
    public class LuaLooper : MonoBehaviour
    {
        const string Beat = @"
UpdateBeat = {}
function UpdateBeat:Add(func, obj) self[#self + 1] = {func, obj} end
return function(dt)
    for _, h in ipairs(UpdateBeat) do
        if h[2] ~= nil then h[1](h[2], dt) else h[1](dt) end
    end
end";

        LuaFunction update;

        void Awake()
        {
            update = (LuaFunction)LuaClient.GetMainState().DoString(Beat)[0];
        }

        void Update()
        {
            if (update != null)
                update.Call(Time.deltaTime);
        }

        public void Destroy()
        {
            if (update != null)
                update.Dispose();
            update = null;
        }
    }
}
