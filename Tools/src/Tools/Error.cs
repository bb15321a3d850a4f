/*
 * A plain holder for an error's title, message and severity, filled either through the properties
 * or through the three-argument constructor.
 */
namespace Tools
{
	public class Error
	{
		private string title;
		private string message;
		private ErrorType type;

		/// <summary>Warning or fatal; the other names are the ones the declaration parts give them.</summary>
		public enum ErrorType
		{
			/// <summary>
			/// Each alias below shares the value of Warning (0) or Fatal (1), so Enum.ToString on a
			/// value may print any of its names.
			/// </summary>
			Warning,
			Fatal,
			Application = Warning,
			NotExist = Warning,
			C1 = Warning,
			FATAL = Fatal,
			E = Fatal,
			Error = Fatal
		}

		public ErrorType Type
		{
			get { return type; }
			set { type = value; }
		}
		public string Title
		{
			get { return title; }
			set { title = value; }
		}
		public string Message
		{
			get { return message; }
			set { message = value; }
		}

		/// <summary>
		/// Leaves Type at Warning, the zero value, and leaves Title and Message null.
		/// </summary>
		public Error() { }
		public Error(string source, string msg, ErrorType type)
		{
			this.title = source;
			this.message = msg;
			this.type = type;
		}
	}
}
