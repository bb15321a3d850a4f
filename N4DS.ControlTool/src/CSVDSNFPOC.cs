/*
 * Reads the semicolon-separated CSV report of a DSN control run and turns each line into a typed
 * record. The constructor reads the file in Windows-1252 and passes each line to Line.Get. Get
 * picks the record type from the first character when the second one is ';'. Lines that do not
 * follow that pattern become RunError records, which hold the tool's raw output. File, Declaration
 * and Anomalie read their columns by spreadsheet-style letters through the char indexer. Lines,
 * Anomalies and RunErrors expose the parsed lines in file order.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;

namespace N4DS.ControlTool
{
    public class CSVDSNFPOC
    {
        /// <summary>
        /// Holds the parsed records in file order. Only lines for which Line.Get returned an object
        /// are kept.
        /// </summary>
        List<Line> _Lines;
        /// <summary>
        /// Parses the whole file at once, so every accessor below works on data already in memory.
        /// </summary>
        public CSVDSNFPOC(string path)
        {
            _Lines = new List<Line>();
            // An IOException, such as a missing file or an error while reading, is swallowed.
            // Lines read before the failure are kept, and a missing file gives an empty list.
            try
            {
                // The report is decoded as Windows-1252, so accented characters in labels and
                // names come through correctly.
                using (TextReader reader = new System.IO.StreamReader(path, Encoding.GetEncoding("Windows-1252")))
                {
                    string data;
                    while ((data = reader.ReadLine()) != null)
                    {
                        Line line = Line.Get(data);
                        // Get returns null for empty lines and for record types that are ignored,
                        // so these never reach _Lines.
                        if (line != null)
                            _Lines.Add(line);
                    }
                }
            }
            catch(IOException) { }
        }

        /// <summary>
        /// Base record: holds the raw line split into columns and gives access to them by index or
        /// by column letter.
        /// </summary>
        public class Line
        {
            protected string[] _items;
            protected Line(string data)
            {
                // The split ignores quotes, so a ';' inside a quoted value also starts a new
                // column.
                _items = data.Split(';');
            }
            /// <summary>
            /// Picks the record type. "F;..." gives a File, "D;..." a Declaration and "A;..." an
            /// Anomalie. "B;", "C;", "E;", "P;" and any other letter followed by ';' give null and
            /// are dropped. Null or empty input gives null.
            /// </summary>
            public static Line Get(string data)
            {
                if (String.IsNullOrEmpty(data)) return null;
                // A line whose second character is not ';' is not a typed record. A one-character
                // line or a free-text message falls through to RunError.
                if (data.Length > 1 && data[1] == ';')
                {
                    switch (data[0])
                    {
                        case 'F': return new File(data);
                        case 'D': return new Declaration(data);
                        case 'A': return new Anomalie(data);
                        case 'B':
                        case 'C':
                        case 'E':
                        case 'P':
                            break;
                    }
                    return null;
                }
                // Any other non-empty line is kept as a RunError, so output from the tool that is
                // not CSV still reaches the caller.
                return new RunError(data);
            }

            /// <summary>
            /// Removes one pair of surrounding double quotes, so "\"12\"" becomes "12" and quotes
            /// inside the value stay. Values shorter than two characters, null and empty are
            /// returned unchanged.
            /// </summary>
            public static string Unquotify(string val)
            {
                if (String.IsNullOrEmpty(val) || val.Length < 2) return val;
                if (val[0] == '"' && val[val.Length - 1] == '"') val = val.Substring(1, val.Length-2);
                return val;
            }
            /// <summary>
            /// Returns the unquoted column at a zero-based index. An index past the last column
            /// gives String.Empty, so short lines read as empty fields.
            /// </summary>
            public string this[int index]
            {
                get
                {
                    if (_items != null && _items.Length > index)
                    {
                        return Unquotify(_items[index]);
                    }
                    return String.Empty;
                }
            }

            /// <summary>
            /// Maps a column letter to its index, case-insensitively: 'A' is 0, 'b' is 1 and 'S' is
            /// 18.
            /// </summary>
            public string this[char pos]
            {
                get
                {
                    return this[Char.ToUpper(pos) - 'A'];
                }
            }

            /// <summary>
            /// Record kind: the first character of column A once unquoted, or '\0' when there is no
            /// column A or it is empty.
            /// </summary>
            public char Nature
            {
                get
                {
                    if (_items != null && _items.Length > 0 && this['A'].Length > 0)
                        return this['A'][0];
                    return '\0';
                }
            }
        }

        /// <summary>
        /// Summary record for the whole submitted file, columns B to S. The integer properties call
        /// Int32.Parse on every access, so an empty or non-numeric column throws FormatException.
        /// </summary>
        public class File : Line
        {
            internal File(string data)
                : base(data)
            {
            }
            public string Filename
            {
                get
                {
                    return this['B'];
                }
            }
            public string VersionDSNCtl
            {
                get
                {
                    return this['D'];
                }
            }
            public DateTime Date
            {
                get
                {
                    // DateTime.Parse uses the current culture, so the date text must match the
                    // culture of the machine.
                    return DateTime.Parse(this['E']);
                }
            }
            public bool OK
            {
                get
                {
                    // True only when column F is exactly "OK" after unquoting. The comparison is
                    // case-sensitive, so "ok" gives false.
                    return this['F'] == "OK";
                }
            }
            public int EmployeeCount
            {
                get
                {
                    return Int32.Parse(this['G']);
                }
            }
            public int FileSize
            {
                get
                {
                    return Int32.Parse(this['H']);
                }
            }
            public int DeclarationsCount
            {
                get
                {
                    return Int32.Parse(this['I']);
                }
            }
            public int DeclarationsOKCount
            {
                get
                {
                    return Int32.Parse(this['J']);
                }
            }
            public int DeclarationsKOCount
            {
                get
                {
                    return Int32.Parse(this['K']);
                }
            }
            public int ErrorsCount
            {
                get
                {
                    return Int32.Parse(this['L']);
                }
            }
            public int GroupedErrorsCount
            {
                get
                {
                    return Int32.Parse(this['M']);
                }
            }
            public int GeneralErrorsCount
            {
                get
                {
                    return Int32.Parse(this['N']);
                }
            }
            public int GroupedGeneralErrorsCount
            {
                get
                {
                    return Int32.Parse(this['O']);
                }
            }
            public int DeclarationsErrorsCount
            {
                get
                {
                    return Int32.Parse(this['P']);
                }
            }
            public int GroupedDeclarationsErrorsCount
            {
                get
                {
                    return Int32.Parse(this['Q']);
                }
            }
            public int MaxAnno
            {
                get
                {
                    return Int32.Parse(this['R']);
                }
            }
            public string CodeEnvoi
            {
                get
                {
                    return this['S'];
                }
            }
        }
        /// <summary>
        /// One record per declaration inside the file, columns B to K. The integer properties parse
        /// on each access, like those of File.
        /// </summary>
        public class Declaration : Line
        {
            internal Declaration(string data)
                : base(data)
            {
            }
            public int DeclarationNumber
            {
                get
                {
                    return Int32.Parse(this['B']);
                }
            }
            public bool OK
            {
                get
                {
                    return this['C'] == "OK";
                }
            }
            public int EmployeeCount
            {
                get
                {
                    return Int32.Parse(this['D']);
                }
            }
            public string SIREN
            {
                get
                {
                    return this['E'];
                }
            }
            public string NIC
            {
                get
                {
                    return this['F'];
                }
            }
            public string TypeNature
            {
                get
                {
                    return this['G'];
                }
            }
            public string Fraction
            {
                get
                {
                    return this['H'];
                }
            }
            public string CumulRemunerations
            {
                get
                {
                    return this['I'];
                }
            }
            public int ErrorsCount
            {
                get
                {
                    return Int32.Parse(this['J']);
                }
            }
            public int GroupedErrorsCount
            {
                get
                {
                    return Int32.Parse(this['K']);
                }
            }
        }
        /// <summary>
        /// One record per detected anomaly, columns B to R. The heading, identity and description
        /// columns are split further by the properties below.
        /// </summary>
        public class Anomalie : Line
        {
            internal Anomalie(string data)
                : base(data)
            {
            }
            public int GroupedErrorsCount
            {
                get
                {
                    return Int32.Parse(this['B']);
                }
            }
            public int DeclarationNumber
            {
                get
                {
                    return Int32.Parse(this['C']);
                }
            }
            public int ErrorNumber
            {
                get
                {
                    return Int32.Parse(this['D']);
                }
            }
            public string ErrorCode
            {
                get
                {
                    return this['E'];
                }
            }
            public int LineNumber
            {
                get
                {
                    return Int32.Parse(this['F']);
                }
            }
            public string[] HeadingCodes
            {
                get
                {
                    // Splits column G on '/' and trims each part, so "A / B" gives ["A", "B"]. An
                    // empty column gives one empty string.
                    string[] codes = this['G'].Split('/');
                    for (int i = 0; i < codes.Length; i++)
                        codes[i] = codes[i].Trim();
                    return codes;
                }
            }
            public string HeadingDescription
            {
                get
                {
                    return this['H'];
                }
            }
            public string Value
            {
                get
                {
                    return this['I'];
                }
            }
            public string LastName
            {
                get
                {
                    return this['J'];
                }
            }
            public string FirstName
            {
                get
                {
                    return this['K'];
                }
            }
            public string CommonName
            {
                get
                {
                    return this['L'];
                }
            }
            public string Ident
            {
                get
                {
                    return this['M'];
                }
            }
            public string NIR
            {
                get
                {
                    // The person identifier in column M has the form "first/second". NIR is the
                    // part before the first '/', so "123/M45" gives "123".
                    String[] idents = Ident.Split('/');
                    if (idents.Length > 0) return idents[0];
                    return String.Empty;
                }
            }
            public string Matricule
            {
                get
                {
                    // The part after the first '/' is the second element, so "123/M45" gives
                    // "M45". Without a '/' this gives String.Empty.
                    String[] idents = Ident.Split('/');
                    if (idents.Length > 1) return idents[1];
                    return String.Empty;
                }
            }
            public string Contrat
            {
                get
                {
                    return this['N'];
                }
            }
            public string Description
            {
                get
                {
                    return this['O'];
                }
            }
            public string[] DescriptionItems
            {
                get
                {
                    // Column O is split into at most three parts, so only the first two slashes
                    // separate fields. "F12 / Format / date a/b" gives ["F12", "Format", "date
                    // a/b"]. Code, Type and Message read those three positions.
                    string[] codes = Description.Split(new char[] { '/' }, 3);
                    for (int i = 0; i < codes.Length; i++)
                        codes[i] = codes[i].Trim();
                    return codes;
                }
            }
            public string Code
            {
                get
                {
                    string[] codes = DescriptionItems;
                    if (codes.Length > 0) return codes[0];
                    return String.Empty;
                }
            }
            public string Type
            {
                get
                {
                    string[] codes = DescriptionItems;
                    if (codes.Length > 1) return codes[1];
                    return String.Empty;
                }
            }
            public enum LevelType { ErrorDSN, WarningDSN, ErrorFPOC, WarningFPOC }
            /// <summary>
            /// Reads the severity from the first letter of Code: T gives WarningFPOC, F gives
            /// ErrorFPOC, V gives WarningDSN and M gives ErrorDSN. Any other letter is treated as
            /// ErrorFPOC.
            /// </summary>
            public LevelType Level
            {
                get
                {
                    switch (Code[0])
                    {
                        case 'T': return LevelType.WarningFPOC;
                        case 'F': return LevelType.ErrorFPOC;
                        case 'V': return LevelType.WarningDSN;
                        case 'M': return LevelType.ErrorDSN;
                    }
                    return LevelType.ErrorFPOC;
                }
            }
            public string Message
            {
                get
                {
                    string[] codes = DescriptionItems;
                    if (codes.Length > 2) return codes[2];
                    return String.Empty;
                }
            }
            public string Libelle
            {
                get
                {
                    return this['P'];
                }
            }
            public string CCH
            {
                get
                {
                    return this['Q'];
                }
            }
            public string CCHHeading
            {
                get
                {
                    return this['R'];
                }
            }
        }

        /// <summary>
        /// Holds a line that was not a typed record, such as an error printed by the control tool.
        /// </summary>
        public class RunError : Line
        {
            internal RunError(string data)
                : base(data)
            {
            }
            public string Message
            {
                get
                {
                    // Joins the split columns back with ';'. This rebuilds the original line,
                    // quotes included, because no unquoting is done here.
                    return String.Join(";", _items);
                }
            }
        }

        /// <summary>
        /// Returns the internal list itself, not a copy.
        /// </summary>
        public IEnumerable<Line> Lines
        {
            get
            {
                return _Lines ;
            }
        }

        /// <summary>
        /// Builds a new list of Anomalie records in file order on every call.
        /// </summary>
        public IEnumerable<Anomalie> Anomalies
        {
            get
            {
                List<Anomalie> list = new List<Anomalie>();
                foreach (Line line in _Lines)
                {
                    if (line is Anomalie)
                        list.Add(line as Anomalie);
                }
                return list;
            }
        }

        /// <summary>
        /// Builds a new list of RunError records in file order on every call, in the same way as
        /// Anomalies.
        /// </summary>
        public IEnumerable<RunError> RunErrors
        {
            get
            {
                List<RunError> list = new List<RunError>();
                foreach (Line line in _Lines)
                {
                    if (line is RunError)
                        list.Add(line as RunError);
                }
                return list;
            }
        }
    }
}
