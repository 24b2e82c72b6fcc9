/*
 * Tracks time from a server-supplied millisecond timestamp. SetStartupTime stores that timestamp
 * together with Unity's real time at that moment, and every "now" value adds the real time elapsed
 * since then. Until SetStartupTime is called, both stored values are zero, so "now" is simply the
 * real time since the game started. Date conversions count the timestamp from the Unix epoch kept
 * in _gmt.
 */
namespace Core.Manager
{
    using System;
    using UnityEngine;

    public class TimeManager
    {
        private long _startupTime;
        private float _startupRunTime;
        /// <summary>
        /// The Unix epoch with unspecified Kind; ToLocalTime treats such a value as UTC before
        /// converting it.
        /// </summary>
        private DateTime _gmt = new DateTime(1970, 1, 1);

        /// <summary>
        /// The static initializer is the only caller, and it runs while _instance is still null, so
        /// the error is logged only if another instance is created.
        /// </summary>
        private TimeManager()
        {
            if (_instance != null)
            {
                Debug.LogError("Error: Please use instance to get TimeManager.");
            }
        }

        private static TimeManager _instance = new TimeManager();

        /// <summary>
        /// 启动时间戳
        /// </summary>
        public long startupTime
        {
            get { return this._startupTime; }
        }

        /// <summary>
        /// 当前毫秒数
        /// </summary>
        public long nowMillisecond
        {
            // Example: SetStartupTime(1,000,000) called at real time 10.0 s; at real time 12.5 s
            // this gives 2.5 × 1000 + 1,000,000 = 1,002,500.
            get { return (long)((Time.realtimeSinceStartup - this._startupRunTime) * 1000) + this._startupTime; }
        }

        /// <summary>
        /// 当前秒数
        /// </summary>
        public long nowSecond
        {
            // The current millisecond truncated to seconds. For example, 2.5 s and 1,000,900 ms
            // give 1,003,400 / 1000 = 1003.
            get { return this.nowMillisecond / 1000; }
        }

        /// <summary>
        /// 获取 TimeManager 实例
        /// </summary>
        public static TimeManager instance
        {
            get
            {
                return _instance;
            }
        }

        /// <summary>
        /// Call this when the server time arrives, so that later readings extend from it.
        /// </summary>
        public void SetStartupTime(long time)
        {
            this._startupRunTime = Time.realtimeSinceStartup;
            this._startupTime = time;
        }

        /// <summary>
        /// 获取启动后的毫秒数
        /// </summary>
        /// <param name="time">毫秒数</param>
        public long GetMillisecondSinceStartup(long time)
        {
            // This measures against the stored startup timestamp, not the current time;
            // GetNowMillisecondSince measures from now.
            return time - this._startupTime;
        }

        /// <summary>
        /// 获取启动后的秒数
        /// </summary>
        /// <param name="time">当前时间戳</param>
        public long GetSecondSinceStartup(long time)
        {
            return (time - this._startupTime) / 1000;
        }

        /// <summary>
        /// 获取当前经过的秒数
        /// </summary>
        /// <param name="time">毫秒数</param>
        public long GetNowSecondSince(long time)
        {
            return GetNowMillisecondSince(time) / 1000;
        }

        /// <summary>
        /// 获取当前经过的毫秒数
        /// </summary>
        /// <param name="time">毫秒数</param>
        public long GetNowMillisecondSince(long time)
        {
            return this.nowMillisecond - time;
        }

        /// <summary>
        /// 获取服务器当前时间
        /// </summary>
        /// <returns></returns>
        public DateTime GetServerDateTime()
        {
            // A tick is 100 ns, so elapsed real seconds are multiplied by 10,000,000 and timestamp
            // milliseconds by 10,000.
            DateTime dateTime = new DateTime(_gmt.Ticks + (long)((Time.realtimeSinceStartup - this._startupRunTime) * 10000000) + this._startupTime * 10000);
            return dateTime.ToLocalTime();
        }

        /// <summary>
        /// 获取时间
        /// </summary>
        /// <param name="time">时间戳</param>
        public DateTime GetDateTime(long time)
        {
            // Converts a millisecond timestamp on the same base as the server time.
            return new DateTime(_gmt.Ticks + time * 10000).ToLocalTime();
        }
    }
}
