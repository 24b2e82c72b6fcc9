namespace Core.Manager
{
    using Core.Util;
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
}
