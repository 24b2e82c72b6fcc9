/*
 * Filters Unity log output by a static level and, once a Logger's Awake has run, captures
 * warnings, errors, exceptions and asserts into pooled records that OnGUI writes to one file per
 * log type under the persistent data path. HandleLog only buffers records; OnGUI drains the
 * buffer, writes each record and returns it to the pool. Separately, SetTimeGap and GetTimes build
 * a text trace of millisecond gaps between checkpoints.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using Core;


public class Logger : MonoBehaviour
{
	/// <summary>
	/// Debug builds log everything up to DEBUG; other builds stop at INFO, so Log calls print
	/// nothing there.
	/// </summary>
	public static LogLevel level = Debug.isDebugBuild ? LogLevel.DEBUG : LogLevel.INFO;

	class LogData : IClear
	{
		public LogType type;
		public string msg;
		public string stackTrace;
		public string time;

		public void Clear()
		{
			msg = stackTrace = time = null;
		}
	}

	static string _logPath = Path.Combine(Application.persistentDataPath, "log");

	static List<LogData> _logs = new List<LogData>();

	static List<LogType> _enableLogs = new List<LogType> { LogType.Warning, LogType.Error, LogType.Exception, LogType.Assert };

	static bool _initLoged = false;

	static int _sendErrror = 0;

	static long _lastTime = 0;

	static long _startTime = 0;

	static StringBuilder times = new StringBuilder();

	public enum LogLevel
	{
		OFF = 1,
		FATAL = 2,
		ERROR = 3,
		INFO = 4,
		DEBUG = 5
	}

	public static bool isDebugBuild
	{
		get
		{
			return Debug.isDebugBuild;
		}
	}

	public static void LogFatal(object obj)
	{
		if (level >= LogLevel.FATAL)
		{
			Debug.LogError(obj);
		}
	}

	public static void LogFatal(string format, params object[] obj)
	{
		if (level >= LogLevel.FATAL)
		{
			Debug.LogError(obj.Length == 0 ? format : string.Format(format, obj));
		}
	}

	public static void LogError(object obj)
	{
		if (level >= LogLevel.ERROR)
		{
			Debug.LogError(obj);
		}
	}

	public static void LogError(string format, params object[] obj)
	{
		if (level >= LogLevel.ERROR)
		{
			Debug.LogError(obj.Length == 0 ? format : string.Format(format, obj));
		}
	}

	public static void LogWarning(object obj)
	{
		// Warnings share the INFO threshold, so they appear in both kinds of build unless level is
		// lowered.
		if (level >= LogLevel.INFO)
		{
			Debug.LogWarning(obj);
		}
	}

	public static void LogWarning(string format, params object[] obj)
	{
		if (level >= LogLevel.INFO)
		{
			Debug.LogWarning(obj.Length == 0 ? format : string.Format(format, obj));
		}
	}

	public static void Log(object obj)
	{
		if (level >= LogLevel.DEBUG)
		{
			Debug.Log(obj);
		}
	}

	public static void Log(string str)
	{
		if (level >= LogLevel.DEBUG)
		{
			Debug.Log(str);
		}
	}

	public static void Log(string format, params object[] obj)
	{
		if (level >= LogLevel.DEBUG)
		{
			Debug.Log(string.Format(format, obj));
		}
	}

	public static void InitLog()
	{
		// Only the first call does the cleanup; later calls return at once.
		if (_initLoged)
		{
			return;
		}
		_initLoged = true;
		foreach (var v in _enableLogs)
		{
			string path = Path.Combine(_logPath, v.ToString());
			// A type's file is deleted once it exceeds 500 * 1024 = 512000 bytes, so it starts
			// over rather than growing without limit.
			if (FileTool.GetFileSize(path) > 500 * 1024)
			{
				FileTool.DeleteFile(path);
			}
		}
	}

	private static void HandleLog(string msg, string stackTrace, LogType type)
	{
		if (!_enableLogs.Contains(type))
		{
			return;
		}
		LogData data = ObjectPool.GetInstance<LogData>();
		data.type = type;
		// Concatenating with an empty string turns a null message into an empty one.
		data.msg = msg + string.Empty;
		data.stackTrace = stackTrace;
		data.time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
		_logs.Add(data);
	}

	void Awake()
	{
		InitLog();
		Application.logMessageReceived += HandleLog;
	}

	private StringBuilder _ts = new StringBuilder();

	void OnGUI()
	{
		bool showTs = true;
		showTs = false;
		if (showTs)
		{
			GUIStyle style = new GUIStyle();
			style.normal.textColor = new Color(0, 0, 0.5F);
			style.normal.textColor = new Color(1, 1, 0);
			style.fontSize = 22;
			GUI.Label(new Rect(0, 0, Screen.width, Screen.height), _ts.ToString(), style);
		}

		int count = _logs.Count;

		if (count < 1)
		{
			return;
		}

		for (int i = 0; i < count; i++)
		{
			LogData data = _logs[i];
			//记录所有日志
			try
			{
				// Each record goes to a file named after its type, such as log/Error, as time,
				// message and stack trace on separate lines; exceptions are swallowed so the
				// remaining records are still written and returned to the pool.
				FileTool.WriteAllText(_logPath + "/" + data.type, data.time + "\n" + data.msg + "\n" + data.stackTrace, null, true);
			}
			catch (Exception)
			{
			}
			if (showTs)
			{
				_ts.Insert(0, data.type + ":" + data.msg);
				if (_ts.Length > 2000)
				{
					_ts = _ts.Remove(2000, _ts.Length - 2000);
				}
			}
			ObjectPool.ReturnInstance(data);
		}
		_logs.Clear();
	}

	public static long SetTimeGap(string dec = null)
	{
		long now = (long)(Time.realtimeSinceStartup * 1000);
		long gap = now - _lastTime;

		// The first call after a reset only records the start time; later calls append "dec:gap,"
		// in milliseconds, so checkpoints at 1000 ms and 1250 ms add "load:250," for dec "load".
		if (_lastTime == 0)
		{
			_startTime = now;
		}
		else
		{
			times.Append(string.Format("{0}:{1},", dec, gap));
		}
		_lastTime = now;
		return gap;
	}

	public static string GetTimes()
	{
		long now = (long)(Time.realtimeSinceStartup * 1000);
		string ts = string.Format("{0},startTime={1},endTime={2},useSumTime:{3}", times.ToString(), _startTime, now, now - _startTime);
		times.Length = 0;
		_lastTime = 0;
		_startTime = 0;
		return ts;
	}

	public static void TimesShow()
	{
		LogWarning(GetTimes());
	}
}
