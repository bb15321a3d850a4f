/*
 * Loads a semicolon-separated report, read as Windows-1252, and types each line by its position
 * alone. The first three lines become a title, a header and an anomaly title, and every later line
 * becomes an Anomalie. The constructor fills the list once. Lines returns that list, and Anomalies
 * copies its Anomalie rows into a new list on each call. Typed properties read fields by column
 * letter through the base Line indexer, so values are parsed only when a property is read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace N4DS.ControlTool
{
    public class CSVAED
    {
        private string _Path;
        private List<CSVAED.Line> _Lines;

        /// <summary>
        /// Any exception while opening or reading is swallowed. A missing or unreadable file gives
        /// an object with no lines, and a failure partway through keeps the lines already added.
        /// </summary>
        public CSVAED(string path)
        {
            _Path = path;
            _Lines = new List<CSVAED.Line>();
            try
            {
                using (TextReader reader = new StreamReader(path, Encoding.GetEncoding("Windows-1252")))
                {
                    int nLine = 0;
                    string data;

                    while ((data = reader.ReadLine()) != null)
                    {
                        CSVAED.Line line = CSVAED.Line.Get(nLine++, data);

                        if (line != null)
                            _Lines.Add(line);
                    }
                }
            }
            catch (Exception)
            {
                //Empty file
            }
        }

        public IEnumerable<CSVAED.Line> Lines
        {
            get { return _Lines; }
        }

        public IEnumerable<CSVAED.Anomalie> Anomalies
        {
            get
            {
                List<CSVAED.Anomalie> anomalies = new List<CSVAED.Anomalie>();

                foreach (CSVAED.Line line in _Lines)
                    if (line is CSVAED.Anomalie)
                        anomalies.Add( (CSVAED.Anomalie) line );

                return anomalies;
            }
        }




        public class Line
        {
            private string[] _items;

            protected Line(string data)
            {
                // Splitting happens on every ';' with no regard for quotes, so a quoted field that
                // holds ';' becomes several items. Quotes are removed later, one field at a time,
                // when the field is read.
                _items = data.Split(';');
            }

            public static CSVAED.Line Get(int nLine, string data)
            {
                switch (nLine)
                {
                    case 0: return new CSVAED.HeaderTitle(data);
                    case 1: return new CSVAED.Header(data);
                    case 2: return new CSVAED.AnomalieTitle(data);
                    default: return new CSVAED.Anomalie(data);
                }
            }

            /// <summary>
            /// Removes one pair of enclosing double quotes only when the first and last characters
            /// are both quotes. For example, "abc" becomes abc and "" becomes an empty string,
            /// while a lone quote or a value quoted on one side only comes back unchanged.
            /// </summary>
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
                    if (_items != null && _items.Length > index)
                        return Unquotify(_items[index]);

                    return String.Empty;
                }
            }

            /// <summary>
            /// Upper-cases the letter and maps it to a zero-based index, so 'a' and 'A' both read
            /// item 0 and 'K' reads item 10. A column past the end of the row reads as an empty
            /// string.
            /// </summary>
            public string this[char pos]
            {
                get { return this[Char.ToUpper(pos) - 'A']; }
            }
        }

        public class HeaderTitle : CSVAED.Line
        {
            internal HeaderTitle(string data)
                : base(data)
            {
            }
        }

        public class Header : CSVAED.Line
        {
            internal Header(string data)
                : base(data)
            {
            }
        }

        public class AnomalieTitle : CSVAED.Line
        {
            internal AnomalieTitle(string data)
                : base(data)
            {
            }
        }

        public class Anomalie : CSVAED.Line
        {
            internal Anomalie(string data)
                : base(data)
            {
            }

            public enum LevelType { Error, Warning, Information }

            /// <summary>
            /// Int32.Parse throws when column A is empty or not numeric, whereas LineNumber falls
            /// back to 0.
            /// </summary>
            public int ErrorNumber { get { return Int32.Parse(this['A']); } }
            public int LineNumber { get { int n; return Int32.TryParse(this['B'], out n) ? n : 0; } }
            public string Rubrique { get { return this['C']; } }
            public string RubriqueDescription { get { return this['D']; } }
            public string Valeur { get { return this['E']; } }
            public string ControlCode { get { return this['F']; } }
            public string ControlType { get { return this['G']; } }
            public string ControlDescription { get { return this['H']; } }
            public string NIR { get { return this['I'].TrimStart('\''); } }
            public string Periode { get { return this['J']; } }
            public DateTime? Debut
            {
                get
                {
                    // Expects text of the form 'du dd/mm/yyyy au dd/mm/yyyy', where groups 1 to 3
                    // hold day, month and year, so they are passed to DateTime in reverse order.
                    // No match gives null, but a matched impossible date, such as day 31 of month
                    // 02, throws.
                    System.Text.RegularExpressions.Match m = System.Text.RegularExpressions.Regex.Match(Periode, @"du (\d{2})/(\d{2})/(\d{4}) au (\d{2})/(\d{2})/(\d{4})");
                    return m.Success ? (DateTime?)new DateTime(Int32.Parse(m.Groups[3].ToString()), Int32.Parse(m.Groups[2].ToString()), Int32.Parse(m.Groups[1].ToString())) : null;
                }
            }
            public DateTime? Fin
            {
                get
                {
                    // Uses the same pattern as Debut, with groups 4 to 6 holding the end date's
                    // day, month and year.
                    System.Text.RegularExpressions.Match m = System.Text.RegularExpressions.Regex.Match(Periode, @"du (\d{2})/(\d{2})/(\d{4}) au (\d{2})/(\d{2})/(\d{4})");
                    return m.Success
                        ? (DateTime?)new DateTime(Int32.Parse(m.Groups[6].ToString()), Int32.Parse(m.Groups[5].ToString()), Int32.Parse(m.Groups[4].ToString()))
                        : null;
                }
            }
            public string Message { get { return this['K']; } }
        }
    }
}
