/*
 * Parses a semicolon-separated control report, read as Windows-1252, into rows typed by a
 * one-letter code in their first column: F for the file summary, D for a declaration and A for an
 * anomaly. A line whose second character is not ';' is kept whole as a RunError, so free text
 * mixed into the report stays reachable through RunErrors. Typed lines with any other letter, and
 * empty lines, are dropped. Lines, Anomalies and RunErrors all read the one list the constructor
 * builds, and the last two filter it into a new list on each call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace N4DS.ControlTool
{
	public class CSVDSNCTL
	{
		private List<CSVDSNCTL.Line> _Lines;

		/// <summary>
		/// Only IOException is caught, so a missing file leaves the report empty and other
		/// exceptions propagate.
		/// </summary>
		public CSVDSNCTL(string path)
		{
			_Lines = new List<Line>();
			try
			{
				using (TextReader reader = new StreamReader(path, Encoding.GetEncoding("Windows-1252")))
				{
					string data;

					while ((data = reader.ReadLine()) != null)
					{
						Line line = Line.Get(data);

						if (line != null)
							_Lines.Add(line);
					}
				}
			}
			catch (IOException)
			{
				//Empty file
			}
		}

		public IEnumerable<CSVDSNCTL.Line> Lines
		{
			get { return _Lines; }
		}

		public IEnumerable<CSVDSNCTL.Anomalie> Anomalies
		{
			get
			{
				List<CSVDSNCTL.Anomalie> anomalies = new List<CSVDSNCTL.Anomalie>();

				foreach (CSVDSNCTL.Line line in _Lines)
					if (line is CSVDSNCTL.Anomalie)
						anomalies.Add( (CSVDSNCTL.Anomalie) line );

				return anomalies;
			}
		}

		public IEnumerable<CSVDSNCTL.RunError> RunErrors
		{
			get
			{
				List<CSVDSNCTL.RunError> anomalies = new List<CSVDSNCTL.RunError>();

				foreach (CSVDSNCTL.Line line in _Lines)
					if (line is CSVDSNCTL.RunError)
						anomalies.Add( (CSVDSNCTL.RunError) line );

				return anomalies;
			}
		}

		public class Line
		{
			/// <summary>
			/// The field is protected so that RunError can rebuild the raw line from its items.
			/// </summary>
			protected string[] _items;

			protected Line(string data)
			{
				_items = data.Split(';');
			}

			public static CSVDSNCTL.Line Get(string data)
			{
				if (String.IsNullOrEmpty(data))
					return null;

				// A typed row must start with exactly one character followed by ';', as in
				// 'A;3;...'. A line such as 'Erreur: ...' or 'AB;...' fails this test and becomes
				// a RunError, while 'X;...' passes it and is then discarded by the default case.
				if (data.Length > 1 && data[1] == ';')
				{
					switch (data[0])
					{
						case 'F': return new File(data);
						case 'D': return new Declaration(data);
						case 'A': return new Anomalie(data);
						default: return null;
					}
				}
				else
					return new RunError(data);
			}

			public static string Unquotify(string val)
			{
				if (String.IsNullOrEmpty(val) || val.Length < 2)
					return val;

				if (val[0] == '"' && val[val.Length - 1] == '"')
					val = val.Substring(1, val.Length - 2);

				return val;
			}

			public string this[int index]
			{
				get
				{
					// Columns past the end of the row read as an empty string, so short rows give
					// empty text properties but make int properties throw.
					if (_items != null && _items.Length > index)
						return Unquotify(_items[index]);

					return String.Empty;
				}
			}

			public string this[char pos]
			{
				get { return this[Char.ToUpper(pos) - 'A']; }
			}

			public char Nature
			{
				get
				{
					if (_items != null && _items.Length > 0 && this['A'].Length > 0)
						return this['A'][0];

					return Char.MinValue;
				}
			}
		}

		public class File : CSVDSNCTL.Line
		{
			internal File(string data)
				: base(data)
			{
			}

			public string Filename { get { return this['B']; } }
			public string VersionDSNCtl { get { return this['D']; } }
			public DateTime Date { get { return DateTime.Parse(this['E']); } }
			public bool OK { get { return this['F'] == "OK"; } }
			public int EmployeeCount { get { return int.Parse( this['G'] ); } }
			public int FileSize { get { return int.Parse( this['H'] ); } }
			public int DeclarationsCount { get { return int.Parse( this['I'] ); } }
			public int DeclarationsOKCount { get { return int.Parse( this['J'] ); } }
			public int DeclarationsKOCount { get { return int.Parse( this['K'] ); } }
			public int ErrorsCount { get { return int.Parse( this['L'] ); } }
			public int GroupedErrorsCount { get { return int.Parse( this['M'] ); } }
			public int GeneralErrorsCount { get { return int.Parse( this['N'] ); } }
			public int GroupedGeneralErrorsCount { get { return int.Parse( this['O'] ); } }
			public int DeclarationsErrorsCount { get { return int.Parse( this['P'] ); } }
			public int GroupedDeclarationsErrorsCount { get { return int.Parse( this['Q'] ); } }
			public int MaxAnno { get { return int.Parse( this['R'] ); } }
			public string CodeEnvoi { get { return this['S']; } }
		}

		public class Declaration : CSVDSNCTL.Line
		{
			internal Declaration(string data)
				: base(data)
			{
			}

			public int DeclarationNumber { get { return int.Parse( this['B'] ); } }
			public bool OK { get { return this['C'] == "OK"; } }
			public int EmployeeCount { get { return int.Parse( this['D'] ); } }
			public string SIREN { get { return this['E']; } }
			public string NIC { get { return this['F']; } }
			public string TypeNature { get { return this['G']; } }
			public string Fraction { get { return this['H']; } }
			public string CumulRemunerations { get { return this['I']; } }
			public int ErrorsCount { get { return int.Parse( this['J'] ); } }
			public int GroupedErrorsCount { get { return int.Parse( this['K'] ); } }
		}

		public class Anomalie : CSVDSNCTL.Line
		{
			internal Anomalie(string data)
				: base(data)
			{
			}

			public int GroupedErrorsCount { get { return int.Parse( this['B'] ); } }
			public int DeclarationNumber { get { return int.Parse( this['C'] ); } }
			public int ErrorNumber { get { return int.Parse( this['D'] ); } }
			public string ErrorCode { get { return this['E']; } }
			public int LineNumber { get { return int.Parse( this['F'] ); } }
			/// <summary>
			/// Works the same way as in CSVDADSUCTL: a '/'-separated list of trimmed codes. The
			/// handler treats more than one code as an anomaly that belongs at group level.
			/// </summary>
			public string[] HeadingCodes
			{
				get
				{
					string[] codes = this['G'].Split( '/' );

					for ( int i = 0 ; i < codes.Length ; ++i )
						codes[ i ] = codes[ i ].Trim();

					return codes;
				}
			}
			public string HeadingDescription { get { return this['H']; } }
			public string Value { get { return this['I']; } }
			public string LastName { get { return this['J']; } }
			public string FirstName { get { return this['K']; } }
			public string CommonName { get { return this['L']; } }
			public string Ident { get { return this['M']; } }
			/// <summary>
			/// Split always yields at least one element, so this returns the text before the first
			/// '/', or the whole Ident.
			/// </summary>
			public string NIR
			{
				get
				{
					string[] item = Ident.Split( '/' );

					return item.Length > 0 ? item[0] : string.Empty;
				}
			}
			public string Matricule
			{
				get
				{
					string[] item = Ident.Split( '/' );

					return item.Length > 1 ? item[1] : string.Empty;
				}
			}
			public string Contrat { get { return this['N']; } }
			public string Description { get { return this['O']; } }
			/// <summary>
			/// Limited to three parts so that a '/' inside the message survives. For example, 'C /
			/// Attention / x/y' yields C, Attention and x/y.
			/// </summary>
			public string[] DescriptionItems
			{
				get
				{
					string[] items = Description.Split( new char[] { '/' }, 3 );

					for ( int i = 0 ; i < items.Length ; ++i )
						items[ i ] = items[ i ].Trim();

					return items;
				}
			}

			public string Code
			{
				get
				{
					string[] items = DescriptionItems;

					return items.Length > 0 ? items[ 0 ] : string.Empty;
				}
			}
			public string Type
			{
				get
				{
					string[] items = DescriptionItems;

					return items.Length > 1 ? items[ 1 ] : string.Empty;
				}
			}
			/// <summary>
			/// Matches the trimmed type exactly. 'Attention non bloquant' gives Information, while
			/// an unlisted or empty type falls through to Error.
			/// </summary>
			public LevelType Level
			{
				get
				{
					switch ( Type )
					{
						case "Avertissement":
						case "Avertissement non bloquant": return LevelType.Warning;
						case "Attention":
						case "Attention non bloquant": return LevelType.Information;
						default: return LevelType.Error;
					}
				}
			}
			public string Message
			{
				get
				{
					string[] items = DescriptionItems;

					return items.Length > 2 ? items[ 2 ] : string.Empty;
				}
			}

			/// <summary>
			/// Column P follows the description, so Libelle does not depend on the three parts
			/// split from column O.
			/// </summary>
			public string Libelle { get { return this['P']; } }

			public enum LevelType { Error, Warning, Information }
		}

		public class RunError : CSVDSNCTL.Line
		{
			internal RunError(string data)
				: base(data)
			{
			}

			/// <summary>
			/// Joining the split items with ';' gives back the original line text, with its quotes
			/// left as read because Unquotify is not applied.
			/// </summary>
			public string Message
			{
				get { return string.Join( ";" , _items ); }
			}
		}
	}
}
