namespace Core.Manager
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using LuaInterface;

    /// <summary>
    /// Read-only record of one dispatched event. Context, name and data are set once in the
    /// constructor and only exposed through getters.
    /// </summary>
    internal class Event
    {
        private object _context;    /**< 事件上下文 */
        private string _name;       /**< 事件名称 */
        private object[] _data;     /**< 事件数据 */

        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="context">上下文</param>
        /// <param name="name">事件名称</param>
        /// <param name="data">事件参数</param>
        public Event(object context, string name, object[] data)
        {
            this._context = context;
            this._name = name;
            this._data = data;
        }

        public object context
        {
            get { return this._context; }
        }

        public string name
        {
            get { return this._name; }
        }

        public object[] data
        {
            get { return this._data; }
        }
    }

    /// <summary>
    /// Read-only record of one Lua listener registration. The listener, tag and isOnce flag are
    /// stored exactly as passed and never changed afterwards.
    /// </summary>
    internal class EventReference
    {
        private LuaFunction _listener;  /**< 监听函数 */
        private string _tag;            /**< 监听标识 */
        private bool _isOnce;           /**< 是否仅执行一次 */

        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="listener">监听函数</param>
        /// <param name="tag">监听标识</param>
        /// <param name="isOnce">是否仅执行一次</param>
        public EventReference(LuaFunction listener, string tag, bool isOnce)
        {
            this._listener = listener;
            this._tag = tag;
            this._isOnce = isOnce;
        }

        public LuaFunction listener
        {
            get { return this._listener; }
        }

        public string tag
        {
            get { return this._tag; }
        }

        public bool isOnce
        {
            get { return this._isOnce; }
        }
    }

    /// <summary>
    /// The Lua event bus. Listeners are kept by target, event name and callback name. Trigger calls
    /// them at once; Dispatch may be called from any thread and queues the event until Update
    /// delivers it on the main thread.
    /// </summary>
    public class EventManager
    {
        /// <summary>
        /// A registration with its target. A weakly held target may be collected, and the
        /// registration is then dropped at the next clean-up.
        /// </summary>
        private class Listener
        {
            public object target;
            public WeakReference weakTarget;
            public string eventName;
            public EventReference reference;

            public bool Is(object target, string eventName)
            {
                if (this.eventName != eventName)
                {
                    return false;
                }
                return this.weakTarget == null ? Equals(this.target, target) : target != null && Equals(this.weakTarget.Target, target);
            }
        }

        public float weakReferenceGCDelay = 1f;     /**< seconds between clean-ups of collected weak targets */
        public bool LimitQueueProcesing = false;    /**< whether Update stops after QueueProcessTime */
        public float QueueProcessTime = 0.01f;      /**< seconds Update may spend on the queue */

        private List<Listener> _listeners = new List<Listener>();
        private Queue<Event> _queue = new Queue<Event>();
        private Stopwatch _clock = Stopwatch.StartNew();
        private double _lastGC;

        private static EventManager _instance = new EventManager();

        public static EventManager instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Drops every listener and every queued event.
        /// </summary>
        public void Init()
        {
            foreach (Listener it in this._listeners)
            {
                it.reference.listener.Dispose();
            }
            this._listeners.Clear();
            lock (this._queue)
            {
                this._queue.Clear();
            }
            this._lastGC = this._clock.Elapsed.TotalSeconds;
        }

        private int _Find(object target, string eventName, string callbackName)
        {
            return this._listeners.FindIndex(it => it.Is(target, eventName) && it.reference.tag == callbackName);
        }

        public static bool HasListener(object target, string eventName, string callbackName)
        {
            return _instance.HasEventListener(target, eventName, callbackName);
        }

        public bool HasEventListener(object target, string eventName, string callbackName)
        {
            return this._Find(target, eventName, callbackName) >= 0;
        }

        /// <summary>
        /// Adding under a callback name that the target already uses for the event replaces that
        /// callback. Lua tables and functions as targets are always held strongly.
        /// </summary>
        public static bool AddListener(object target, string eventName, string callbackName, LuaFunction callback, bool weakReference = false)
        {
            if (callback == null)
            {
                return false;
            }
            RemoveListener(target, eventName, callbackName);
            Listener it = new Listener();
            it.eventName = eventName;
            it.reference = new EventReference(callback, callbackName, false);
            if (weakReference && target != null && !(target is LuaBaseRef))
            {
                it.weakTarget = new WeakReference(target);
            }
            else
            {
                it.target = target;
            }
            _instance._listeners.Add(it);
            return true;
        }

        public static bool RemoveListener(object target, string eventName, string callbackName)
        {
            int index = _instance._Find(target, eventName, callbackName);
            if (index < 0)
            {
                return false;
            }
            _instance._listeners[index].reference.listener.Dispose();
            _instance._listeners.RemoveAt(index);
            return true;
        }

        /// <summary>
        /// Calls the target's listeners of the event now, each with the data as its arguments.
        /// Returns whether there was any.
        /// </summary>
        public static bool Trigger(object target, string eventName, params object[] data)
        {
            List<EventReference> calls = new List<EventReference>();
            foreach (Listener it in _instance._listeners)
            {
                if (it.Is(target, eventName))
                {
                    calls.Add(it.reference);
                }
            }
            foreach (EventReference it in calls)
            {
                it.listener.Call(data);
            }
            return calls.Count > 0;
        }

        /// <summary>
        /// Queues the event for the next Update; safe from any thread.
        /// </summary>
        public static bool Dispatch(object target, string eventName, params object[] data)
        {
            lock (_instance._queue)
            {
                _instance._queue.Enqueue(new Event(target, eventName, data));
            }
            return true;
        }

        /// <summary>
        /// Delivers the events queued before this call, on the calling (main) thread.
        /// </summary>
        public void Update()
        {
            double now = this._clock.Elapsed.TotalSeconds;
            if (now - this._lastGC >= this.weakReferenceGCDelay)
            {
                this._lastGC = now;
                foreach (Listener it in this._listeners.FindAll(it => it.weakTarget != null && !it.weakTarget.IsAlive))
                {
                    it.reference.listener.Dispose();
                    this._listeners.Remove(it);
                }
            }

            int count;
            lock (this._queue)
            {
                count = this._queue.Count;
            }
            for (int i = 0; i < count; i++)
            {
                Event e;
                lock (this._queue)
                {
                    if (!this._queue.TryDequeue(out e))
                    {
                        break;
                    }
                }
                Trigger(e.context, e.name, e.data);
                if (this.LimitQueueProcesing && this._clock.Elapsed.TotalSeconds - now >= this.QueueProcessTime)
                {
                    break;
                }
            }
        }
    }
}
