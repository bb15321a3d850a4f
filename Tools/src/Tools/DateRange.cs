/*
 * Holds a start/end pair of DateTimes, with formatting helpers and an ordering. Nothing ties End
 * to Start, so End may fall before Start.
 */
using System;

namespace Tools
{
	public class DateRange : IComparable<DateRange>
	{
		private DateTime _Start;
		public DateTime Start
		{
			get { return _Start; }
			set { _Start = value; }
		}

		private DateTime _End;
		public DateTime End
		{
			get { return _End; }
			set { _End = value; }
		}

		public override string ToString()
		{
			// "d" is the current culture's short-date pattern, so a range prints as both short
			// dates joined by " -> ".
			return ToString("d");
		}

		public string ToString(IFormatProvider provider)
		{
			return this.Start.ToString(provider) + " -> " + this.End.ToString(provider);
		}

		public string ToString(string format)
		{
			return this.Start.ToString(format) + " -> " + this.End.ToString(format);
		}

		public string ToString(string format, IFormatProvider provider)
		{
			return this.Start.ToString(format, provider) + " -> " + this.End.ToString(format, provider);
		}


		/// <summary>
		/// Orders by Start and uses End only to break ties on equal starts. A null other throws
		/// NullReferenceException.
		/// </summary>
		public int CompareTo(DateRange other)
		{
			if (this._Start.Equals(other._Start))

			{

				return this._End.CompareTo(other._End);

			}

			return this._Start.CompareTo(other._Start);

		}
	}
}
