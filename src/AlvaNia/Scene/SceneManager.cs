/*
 * Drives scene changes in two steps. GotoScene stores the target map and callbacks and sends the
 * request to Lua. The Lua reply, LuaOnRsp0x0302, then rebuilds the terrain and hands the stored
 * callbacks to SceneLoader. The callbacks are cleared after use, so each request's callbacks serve
 * one reply only.
 */
using System;
using LuaInterface;

namespace AlvaNia.Scene
{
    public class SceneManager
    {
        private string _curMapId;
        private string _curMapSceneId;
        private static SceneManager _ins = new SceneManager();
        static public SceneManager GetIns() { return _ins; }

        public string curMapSceneId
        {
            get { return _curMapSceneId; }
        }

        public void InitGameScene()
        {

        }

        private Action<int> afterSceneChangeCallback = null;
        private Action beforeSceneChangeCallback = null;
        private Action<float> onSceneChangeProgress = null;
        public void GotoScene(string id, int ln, string map, Action beforeCallBack, Action<int> callBack, Action<float> onProgress, int tf)
        {
            // This is set here and set again from the reply, so the reply's value wins.
            _curMapSceneId = map;
            afterSceneChangeCallback = callBack;
            beforeSceneChangeCallback = beforeCallBack;
            onSceneChangeProgress = onProgress;
            LuaClientMTJ.CallLuaFunction("GameSceneManager.IReqGotoScene", id, ln, tf);
        }

        /// <summary>
        /// tsi must be integer text, because InitScene passes it through int.Parse, which throws
        /// otherwise.
        /// </summary>
        public void LuaOnRsp0x0302(string tsi, string map)
        {
            _curMapId = tsi;
            _curMapSceneId = map;
            InitScene(_curMapId);
        }

        /// <summary>
        /// The before callback runs first, then the terrain is rebuilt, and only then is
        /// SceneLoader asked to load the scene.
        /// </summary>
        void InitScene(string id)
        {
            if (beforeSceneChangeCallback != null)
                beforeSceneChangeCallback();
            MapTerrain.GetInstance().InitTerrain(_curMapSceneId);
            SceneLoader.instance.GotoScene(_curMapSceneId, afterSceneChangeCallback, onSceneChangeProgress, int.Parse(_curMapId));
            afterSceneChangeCallback = null;
            beforeSceneChangeCallback = null;
            onSceneChangeProgress = null;
        }

        public void SetLightActive(bool active)
        {
            SceneLoader.instance.SetLightActive(active);
        }
    }
}
