/*
 * Wraps a DateTime to hold a time of day. Instances are created only through TryParse and print as
 * 24-hour hours and minutes.
 */
using System;

namespace Tools
{
	public class Time
	{
		public override string ToString()
		{
			// Seconds are dropped from the output, so 9:05:30 prints as "09:05".
			return _time.ToString("HH':'mm");
		}


		/// <summary>
		/// Tries six exact invariant-culture patterns in order and stops at the first match. "0930"
		/// fails the four patterns with seconds, then matches "HHmm", giving 09:30. Input that
		/// matches none, null included, returns false with result null. The date part is whatever
		/// TryParseExact supplies, and ToString() never uses it.
		/// </summary>
		public static bool TryParse(string input, out Time result)
		{
			DateTime time;
			System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.InvariantCulture;
			if (DateTime.TryParseExact(input, "H':'mm':'ss", culture, System.Globalization.DateTimeStyles.None, out time) ||
				DateTime.TryParseExact(input, "HH':'mm':'ss", culture, System.Globalization.DateTimeStyles.None, out time) ||
				DateTime.TryParseExact(input, "HHmmss", culture, System.Globalization.DateTimeStyles.None, out time) ||
				DateTime.TryParseExact(input, "Hmmss", culture, System.Globalization.DateTimeStyles.None, out time) ||
				DateTime.TryParseExact(input, "HHmm", culture, System.Globalization.DateTimeStyles.None, out time) ||
				DateTime.TryParseExact(input, "HH':'mm", culture, System.Globalization.DateTimeStyles.None, out time))
			{
				result = new Time();
				result._time = time;
				return true;
			}

			result = null;
			return false;

		}

		private DateTime _time;
		public string ToString(string format)
		{
			return _time.ToString(format);
		}
	}
}
