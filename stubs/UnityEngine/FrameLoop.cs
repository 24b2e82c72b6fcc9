// Engine stand-in: FrameLoop runs frames (messages, coroutines, Invoke, visibility, end-of-frame destroys) and drives Time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    /// <summary>
    /// Frames run only when Step, Run, RunUntil or RunUntilQuit is called, and each advances time
    /// by the fixed deltaTime rather than by measured time. Unlike Unity's player loop, no
    /// FixedUpdate, physics or real rendering happens here, and only the messages Step lists are
    /// sent each frame.
    /// </summary>
    public static class FrameLoop
    {
        internal sealed class Invocation
        {
            public MonoBehaviour owner;
            public string name;
            public float due;
            public float rate;
        }

        internal static readonly List<GameObject> gameObjects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Object> pendingDestroys = new List<Object>();
        internal static readonly List<Action> endOfFrame = new List<Action>();
        internal static readonly HashSet<Renderer> visible = new HashSet<Renderer>();
        internal static bool quitRequested;
        static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();

        // Simulated seconds per frame; Time.deltaTime is this.
        public static float deltaTime { get; set; } = 1f / 30f;

        // Runs one frame: Start for new behaviours, Update, Invoke timers, coroutines, LateUpdate, OnBecameVisible /
        // OnBecameInvisible, OnPostRender (GameObjects with a Camera), OnGUI, WaitForEndOfFrame coroutines, then destroys and level loads.
        public static void Step()
        {
            Time.Advance(deltaTime);
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (!mb.started && mb.awoken && mb.isActiveAndEnabled && !mb.destroyed)
                {
                    mb.started = true;
                    Send(mb, "Start", null, false);
                }
            }
            Broadcast("Update", false);
            foreach (Invocation inv in invokes.ToArray())
            {
                if (inv.due > Time.time + 1e-5f || !invokes.Contains(inv))
                    continue;
                if (inv.owner == null)
                {
                    invokes.Remove(inv);
                    continue;
                }
                if (inv.rate > 0)
                    inv.due += inv.rate;
                else
                    invokes.Remove(inv);
                Call(inv.owner, inv.name, null);
            }
            RunCoroutines(false);
            Broadcast("LateUpdate", false);
            // Here a renderer is visible only if its layer is in an enabled camera's culling mask
            // and its bounds meet that camera's frustum, whereas Unity also counts Scene view
            // cameras and rendering needed for shadows.
            Cull();
            Broadcast("OnPostRender", true);
            Broadcast("OnGUI", false);
            RunCoroutines(true);
            // Objects queued in pendingDestroys are destroyed only here, after LateUpdate, the
            // visibility messages, OnPostRender, OnGUI and end-of-frame coroutines. Unity
            // documents destruction as happening after the Update loop but before rendering, so
            // these later steps here still see objects that Unity would already have removed.
            foreach (Object o in pendingDestroys.ToArray())
            {
                pendingDestroys.Remove(o);
                DestroyNow(o);
            }
            foreach (Action a in endOfFrame.ToArray())
            {
                endOfFrame.Remove(a);
                a();
            }
        }

        public static void Run(int frames)
        {
            for (int i = 0; i < frames; i++)
                Step();
        }

        // Steps frames until done() is true (returns true) or timeoutSeconds of real time pass (returns false).
        public static bool RunUntil(Func<bool> done, float timeoutSeconds)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (!done())
            {
                if (sw.Elapsed.TotalSeconds > timeoutSeconds)
                    return false;
                Step();
                Thread.Sleep(1);
            }
            return true;
        }

        // Steps frames until Application.Quit is called (returns true) or maxSeconds of real time pass.
        public static bool RunUntilQuit(float maxSeconds)
        {
            return RunUntil(() => quitRequested, maxSeconds);
        }

        // For tests: destroys every object (OnDestroy runs), clears coroutines, invokes, input, loaded assets,
        // log callbacks and the quit flag, and resets Time.
        public static void Reset()
        {
            foreach (GameObject go in gameObjects.ToArray())
                if (go.transform.parent == null)
                    DestroyNow(go);
            gameObjects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            invokes.Clear();
            pendingDestroys.Clear();
            endOfFrame.Clear();
            visible.Clear();
            quitRequested = false;
            deltaTime = 1f / 30f;
            Time.Reset();
            Input.Reset();
            Screen.width = 1280;
            Screen.height = 720;
            Resources.cache.Clear();
            Application.ResetState();
        }

        // Sends OnApplicationPause(paused) to the active behaviours, as the player does when the app loses or regains the screen.
        public static void Pause(bool paused)
        {
            SendToAll("OnApplicationPause", paused);
        }

        static void Broadcast(string message, bool cameraOnly)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.started && mb.isActiveAndEnabled && !mb.destroyed && (!cameraOnly || mb.GetComponent<Camera>() != null))
                    Send(mb, message, null, false);
            }
        }

        // Tells the behaviours of each Renderer's GameObject when it comes into or goes out of the view (culling mask
        // and frustum) of every enabled camera.
        static void Cull()
        {
            Camera[] cameras = Camera.allCameras;
            Plane[][] planes = Array.ConvertAll(cameras, GeometryUtility.CalculateFrustumPlanes);
            visible.RemoveWhere(r => r.destroyed);
            foreach (GameObject go in gameObjects.ToArray())
            {
                foreach (Component c in go.components.ToArray())
                {
                    if (!(c is Renderer r) || r.destroyed)
                        continue;
                    bool seen = false;
                    for (int i = 0; i < cameras.Length && !seen && go.activeInHierarchy; i++)
                        seen = (cameras[i].cullingMask & 1 << go.layer) != 0 && GeometryUtility.TestPlanesAABB(planes[i], r.bounds);
                    if (seen ? visible.Add(r) : visible.Remove(r))
                        foreach (Component m in go.components.ToArray())
                            if (m is MonoBehaviour mb && !mb.destroyed)
                                Send(mb, seen ? "OnBecameVisible" : "OnBecameInvisible", null, false);
                }
            }
        }

        internal static void Activate(Component c)
        {
            if (!c.awoken)
            {
                c.awoken = true;
                if (c is MonoBehaviour mb0)
                    Send(mb0, "Awake", null, false);
            }
            if (c is Behaviour b && b._enabled && !b.enableSent && !b.destroyed && b.gameObject.activeInHierarchy)
            {
                b.enableSent = true;
                if (b is MonoBehaviour mb)
                    Send(mb, "OnEnable", null, false);
            }
        }

        internal static void Deactivate(Component c)
        {
            if (c is Behaviour b && b.enableSent)
            {
                b.enableSent = false;
                if (b is MonoBehaviour mb)
                    Send(mb, "OnDisable", null, false);
            }
        }

        // Applies a change of active state or parent and sends Awake/OnEnable/OnDisable where activeInHierarchy changed.
        internal static void ChangeHierarchy(GameObject root, Action change)
        {
            List<KeyValuePair<GameObject, bool>> before = new List<KeyValuePair<GameObject, bool>>();
            Subtree(root, before);
            change();
            foreach (KeyValuePair<GameObject, bool> e in before)
            {
                bool now = e.Key.activeInHierarchy;
                if (now == e.Value)
                    continue;
                foreach (Component c in e.Key.components.ToArray())
                {
                    if (now)
                    {
                        Activate(c);
                    }
                    else
                    {
                        Deactivate(c);
                        if (c is MonoBehaviour mb)
                            StopCoroutines(mb, co => true);
                    }
                }
            }
        }

        static void Subtree(GameObject go, List<KeyValuePair<GameObject, bool>> list)
        {
            list.Add(new KeyValuePair<GameObject, bool>(go, go.activeInHierarchy));
            foreach (Transform t in go.transform.children)
                Subtree(t.gameObject, list);
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed)
                return;
            if (obj is GameObject go)
            {
                foreach (KeyValuePair<GameObject, bool> e in SubtreeOf(go))
                    foreach (Component c in e.Key.components.ToArray())
                        Deactivate(c);
                DestroyTree(go);
                Transform p = go.transform.parent;
                if (p != null)
                    p.children.Remove(go.transform);
            }
            else if (obj is Component c)
            {
                // Destroying a Transform does nothing here and logs nothing, whereas Unity refuses
                // it with an error telling the caller to destroy the GameObject instead.
                if (c is Transform)
                    return;
                Deactivate(c);
                DestroyComponent(c);
                c.gameObject.components.Remove(c);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        static List<KeyValuePair<GameObject, bool>> SubtreeOf(GameObject go)
        {
            List<KeyValuePair<GameObject, bool>> list = new List<KeyValuePair<GameObject, bool>>();
            Subtree(go, list);
            return list;
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                DestroyComponent(c);
            foreach (Transform t in go.transform.children.ToArray())
                DestroyTree(t.gameObject);
            go.destroyed = true;
            gameObjects.Remove(go);
        }

        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                if (mb.awoken)
                    Send(mb, "OnDestroy", null, false);
                StopCoroutines(mb, co => true);
                invokes.RemoveAll(i => ReferenceEquals(i.owner, mb));
                behaviours.Remove(mb);
            }
            c.destroyed = true;
        }

        // Calls a message on every active, enabled behaviour (OnApplicationQuit, OnApplicationPause).
        internal static void SendToAll(string message, object value)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.isActiveAndEnabled && !mb.destroyed)
                    Send(mb, message, value, true);
        }

        static MethodInfo Find(Type type, string name, bool withValue)
        {
            var key = (type, name, withValue);
            MethodInfo found;
            lock (methods)
            {
                if (methods.TryGetValue(key, out found))
                    return found;
            }
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    int n = m.GetParameters().Length;
                    if (m.Name == name && !m.IsGenericMethodDefinition && (n == 0 || (n == 1 && withValue)))
                    {
                        if (found == null || n == 1)
                            found = m;
                    }
                }
            }
            lock (methods)
                methods[key] = found;
            return found;
        }

        // Calls a message by reflection when the behaviour has it; an IEnumerator result runs as a coroutine.
        // Exceptions are logged, as the engine does. Returns whether a receiver was found.
        internal static bool Send(Object target, string name, object value, bool withValue)
        {
            MethodInfo m = Find(target.GetType(), name, withValue);
            if (m == null)
                return false;
            object r = Invoke(target, m, value);
            if (r is IEnumerator e && target is MonoBehaviour mb)
                StartCoroutine(mb, e, null);
            return true;
        }

        internal static object Call(MonoBehaviour mb, string name, object value)
        {
            MethodInfo m = Find(mb.GetType(), name, true);
            if (m == null)
            {
                Debug.LogError("Trying to call method " + mb.GetType().Name + "." + name + ", but it does not exist.");
                return null;
            }
            return Invoke(mb, m, value);
        }

        static object Invoke(Object target, MethodInfo m, object value)
        {
            try
            {
                return m.Invoke(target, m.GetParameters().Length == 1 ? new[] { value } : null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null)
                return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { owner = owner, routine = routine, methodName = methodName };
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (ReferenceEquals(co.owner, owner) && match(co))
                {
                    co.done = true;
                    coroutines.Remove(co);
                }
            }
        }

        static void Advance(Coroutine co)
        {
            bool more;
            try
            {
                more = co.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (!more || co.done)
            {
                co.done = true;
                coroutines.Remove(co);
                foreach (Coroutine waiting in coroutines.ToArray())
                    if (waiting.wait == co && !waiting.done)
                        Advance(waiting);
                return;
            }
            object y = co.routine.Current;
            co.frame = Time.frameCount;
            if (y is WaitForSeconds w)
                co.until = Time.time + w.seconds;
            if (y is IEnumerator nested)
                y = StartCoroutine(co.owner, nested, null) ?? (object)new Coroutine { done = true };
            co.wait = y;
        }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            object y = co.wait;
            if (y is WaitForEndOfFrame)
                return endOfFrame;
            if (endOfFrame)
                return false;
            if (y is WaitForSeconds)
                return Time.time + 1e-5f >= co.until;
            if (y is Coroutine c)
                return c.done;
            if (y is WWW www)
                return www.isDone;
            if (y is AsyncOperation op)
                return op.isDone;
            return Time.frameCount > co.frame;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done)
                    continue;
                if (co.owner == null || !co.owner.gameObject.activeInHierarchy)
                {
                    co.done = true;
                    coroutines.Remove(co);
                }
                else if (Ready(co, endOfFrame))
                {
                    Advance(co);
                }
            }
        }
    }

    public static class Time
    {
        /// <summary>
        /// This is the fixed FrameLoop.deltaTime of the last step, not measured frame time, and no
        /// timeScale applies here.
        /// </summary>
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        /// <summary>
        /// This returns simulated time, so it stands still between steps and always equals
        /// Time.time. In Unity it counts real seconds since startup and ignores timeScale.
        /// </summary>
        public static float realtimeSinceStartup { get { return time; } }
        public static int frameCount { get; private set; }

        internal static void Advance(float dt)
        {
            frameCount++;
            deltaTime = dt;
            time += dt;
        }

        internal static void Reset()
        {
            deltaTime = time = 0;
            frameCount = 0;
        }
    }
}
