using System;
using System.Globalization;

namespace Core.Utilities {

	/// <summary>
	/// Time conversions and formats for Lua. Times as numbers are milliseconds since 1970-01-01
	/// UTC; as text they are in local time.
	/// </summary>
	public class TimeUtil {
		public const int MILLISECOND = 1000;   /**< ms per second */
		public const int minute = 60;
		public const int hour = 3600;

		/// <summary>
		/// "hh:mm", e.g. (9, 5) gives "09:05".
		/// </summary>
		public static string GetTimeShort(int hours, int minutes)
		{
			return string.Format("{0:D2}:{1:D2}", hours, minutes);
		}

		/// <summary>
		/// "mm:ss", e.g. 125 gives "02:05".
		/// </summary>
		public static string SecondToMinute(int seconds)
		{
			return string.Format("{0:D2}:{1:D2}", seconds / minute, seconds % minute);
		}

		/// <summary>
		/// "hh:mm" of a span in milliseconds.
		/// </summary>
		public static string MsToHourString(int ms)
		{
			return SecondToHourString(ms / MILLISECOND);
		}

		public static int SecondToHour(int seconds)
		{
			return seconds / hour;
		}

		public static int SecondToMinuteInt(int seconds)
		{
			return seconds / minute;
		}

		/// <summary>
		/// "hh:mm", e.g. 3725 gives "01:02".
		/// </summary>
		public static string SecondToHourString(int seconds)
		{
			return GetTimeShort(seconds / hour, seconds % hour / minute);
		}

		/// <summary>
		/// "hh:mm:ss", e.g. 3725 gives "01:02:05".
		/// </summary>
		public static string SecondToHourMinSecString(int seconds)
		{
			return string.Format("{0}:{1:D2}", SecondToHourString(seconds), seconds % minute);
		}

		/// <summary>
		/// Now, in milliseconds since 1970-01-01 UTC.
		/// </summary>
		public static long GetTime()
		{
			return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
		}

		/// <summary>
		/// Now as "yyyy-MM-dd HH:mm:ss".
		/// </summary>
		public static string GetTimeStr()
		{
			return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// The time written in str with the .NET date format, as milliseconds.
		/// </summary>
		public static string GetTimeForStr(string str, string format)
		{
			DateTime time = DateTime.ParseExact(str, format, CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal);
			return new DateTimeOffset(time).ToUnixTimeMilliseconds().ToString(CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// The time given in milliseconds, written with the .NET date format.
		/// </summary>
		public static string GetStrForTime(string time, string format)
		{
			long ms = long.Parse(time, CultureInfo.InvariantCulture);
			return DateTimeOffset.FromUnixTimeMilliseconds(ms).LocalDateTime.ToString(format, CultureInfo.InvariantCulture);
		}
	}
}
