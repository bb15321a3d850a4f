/*
 * Collects ListValue entries, each tied to the file it came from, and records three kinds of
 * inconsistency while they are added: one code with differing descriptions, one code with
 * differing short names, and one description shared by different codes. Each kind goes into its
 * own DiagnosticFamily. A family groups its findings by key, then by offending text, then by
 * source file. GetDiagnostics later turns the three families into compiler-style lines that point
 * at this enumeration's line in the norm XML file. Every value must go through Add before
 * GetDiagnostics is called.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Globalization;
using N4DS.Norme.ControlTools;


namespace N4DS.Norme
{
    public class DiagnosedListValues
    {
        /// <summary>
        /// Treats strings as equal when they differ only by case or accents, so descriptions such
        /// as "Eté" and "ete" share one key in _Descs.
        /// </summary>
        private class InsensitiveComparer : IEqualityComparer<string>
        {
            public bool Equals(string x, string y)
            {
                return string.Compare(x, y, CultureInfo.InvariantCulture, CompareOptions.IgnoreCase | CompareOptions.IgnoreNonSpace) == 0;
            }

            // Equal strings must hash alike: the hash ignores case and accents as Equals does.
            public int GetHashCode(string obj)
            {
                var plain = new System.Text.StringBuilder();
                // FormD splits an accented letter into its base letter and a combining mark;
                // dropping the marks turns "é" into "e", and upper-casing then gives "E".
                foreach (char c in obj.Normalize(System.Text.NormalizationForm.FormD))
                    if (CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark)
                        plain.Append(c);
                return plain.ToString().ToUpperInvariant().GetHashCode();
            }
        }

        /// <summary>
        /// Keys _Paths by instance identity, so two ListValue objects that compare equal still keep
        /// their own source files.
        /// </summary>
        private class ReferenceComparer : IEqualityComparer<ListValue>
        {
            public bool Equals(ListValue x, ListValue y)
            {
                return Object.ReferenceEquals(x, y);
            }

            public int GetHashCode(ListValue obj)
            {
                return obj.GetHashCode();
            }
        }

        /// <summary>
        /// A source file reference inside a diagnostic; CompareTo ignores case, and the SortedSet
        /// in DiagnosticDetail relies on it for both order and membership.
        /// </summary>
        private class DiagnosticPath : IComparable<DiagnosticPath>, IEquatable<DiagnosticPath>
        {
            public string Path {get;private set;}
            public DiagnosticPath(string path)
            {
                Path = path;
            }
            public string GetDisplay(string xmlPathName)
            {
                // Only the file name of the norm XML replaces the token: "%XMLPATH%" with
                // "dir/norme.xml" displays as "norme.xml".
                return Path.Replace("%XMLPATH%", System.IO.Path.GetFileName(xmlPathName));
            }
            
            public int CompareTo(DiagnosticPath other)
            {
                return String.Compare(Path, other.Path, StringComparison.InvariantCultureIgnoreCase);
            }

            public bool Equals(DiagnosticPath other)
            {
                return String.Equals(Path, other.Path, StringComparison.InvariantCultureIgnoreCase);
            }
            
            public override int GetHashCode()
            {
                return Path.GetHashCode();
            }
        }

        // 6 - Même code avec deux ou plusieurs descriptions
        // Code xx, description "yy" (valeur : Codification\xml\toto.xml), "yy2" (valeur : ..)
        private class DiagnosticDetail
        {
            /// <summary>
            /// Sorted by DiagnosticPath.CompareTo, so files are listed alphabetically and two paths
            /// that differ only by case count once.
            /// </summary>
            public ISet<DiagnosticPath> Files { get; private set; }
            public string Message { get; private set; }
            public DiagnosticDetail(string msg)
            {
                Files = new SortedSet<DiagnosticPath>();
                Message = msg;
            }

            public void AddFile(string file)
            {


                DiagnosticPath path = new DiagnosticPath(file);
                if (!Files.Contains(path))
                {
                    Files.Add(new DiagnosticPath(file));
                }
            }

            public string[] GetDisplay(string xmlPathName, int enumLine)
            {
                List<string> diags = new List<string>();

                List<string> modules = new List<string>();
                foreach (DiagnosticPath path in Files)
                {
                    modules.Add(string.Format("'{0}'", path.GetDisplay(xmlPathName)));
                }
                // Produces one line holding the offending text and every file it appeared in, e.g.
                // "n.xml(12):          ->'Paris' dans 'a.xml', 'b.xml'".
                diags.Add(string.Format("{2}({3}):          ->'{0}' dans {1}", Message, string.Join(", ", modules.ToArray()), xmlPathName, enumLine));

                return diags.ToArray();
            }
        }

        /// <summary>
        /// Findings for one key of a family, keyed by offending text; texts that differ only by
        /// case merge, and they are listed in sorted order.
        /// </summary>
        private class DiagnosticDetails
        {
            public IDictionary<string, DiagnosticDetail> Details { get; private set; }
            public string Code { get; private set; }
            public DiagnosticDetails(string code)
            {
                Details = new SortedDictionary<string, DiagnosticDetail>(StringComparer.InvariantCultureIgnoreCase);
                Code = code;
            }

            public void AddDiag(string text, string file)
            {
                DiagnosticDetail details;
                // Creates the entry for a text the first time it is seen, so later files reporting
                // the same text accumulate under it.
                if (!Details.TryGetValue(text, out details))
                {
                    details = new DiagnosticDetail(text);
                    Details.Add(text, details);
                }

                // Repeated reports collapse here because the files form a set, for example when
                // the first value for a code is reported again at each later clash.
                details.AddFile(file);
            }

            public string[] GetDiagnostics(string xmlPathName, int enumLine)
            {
                List<string> diags = new List<string>();

                foreach (DiagnosticDetail disp in Details.Values)
                {
                    diags.AddRange(disp.GetDisplay(xmlPathName, enumLine));
                }

                return diags.ToArray();
            }

        }

        /// <summary>
        /// One kind of inconsistency. Message is a format string with {0} for the key, and each key
        /// produces a header line followed by its detail lines.
        /// </summary>
        private class DiagnosticFamily
        {
            public IDictionary<string, DiagnosticDetails> Diagnostics { get; private set; }
            public bool HasDiagnostics { get { return Diagnostics.Count > 0; } }
            public string DiagName { get; private set; }
            public string Message { get; private set; }

            public DiagnosticFamily(string name, string msg)
            {
                DiagName = name;
                Message = msg;
                Diagnostics = new Dictionary<string, DiagnosticDetails>(StringComparer.InvariantCultureIgnoreCase);
            }

            public void AddDiag(string code, string text, string file)
            {
                DiagnosticDetails diag;
                if (!Diagnostics.TryGetValue(code, out diag))
                {
                    diag = new DiagnosticDetails(code);
                    Diagnostics.Add(code, diag);
                }

                diag.AddDiag(text, file);
            }

            public string[] GetDiagnostics(string xmlPathName, int enumLine)
            {
                List<string> diags = new List<string>();
                if (HasDiagnostics)
                {
                    foreach (DiagnosticDetails diagDetail in Diagnostics.Values)
                    {
                        // For the multi-description family and code "01", this gives "Plusieurs
                        // descriptions différentes pour le code '01'"; in the shared-description
                        // family the key is the description itself.
                        string msg = string.Format(Message, diagDetail.Code);
                        // Header line in compiler error form, e.g. "n.xml(12): error: <E> ...",
                        // where E is the enumeration name given to the constructor.
                        diags.Add(string.Format("{2}({3}): error: <{1}> {0}", msg, DiagName, xmlPathName, enumLine));
                        diags.AddRange(diagDetail.GetDiagnostics(xmlPathName, enumLine));
                    }
                }
                return diags.ToArray();
            }
        }

        /// <summary>
        /// First ListValue seen for each code; later values with that code are only compared
        /// against it and never stored here.
        /// </summary>
        private IDictionary<string, ListValue> _Values;
        /// <summary>
        /// First non-deleted ListValue for each description, with keys matched regardless of case
        /// and accents.
        /// </summary>
        private IDictionary<string, ListValue> _Descs;
        /// <summary>
        /// Source file of every added instance; the diagnostic calls read it to name the files
        /// involved.
        /// </summary>
        private IDictionary<ListValue, string> _Paths;

        private string DiagName { get; set; }

        private DiagnosticFamily DiagnosticsMultiDesc { get; set; }
        private DiagnosticFamily DiagnosticsMultiShort { get; set; }
        private DiagnosticFamily DiagnosticsMultiCode { get; set; }

        public bool HasDiagnostics
        {
            get
            {
                return DiagnosticsMultiDesc.HasDiagnostics
                    || DiagnosticsMultiShort.HasDiagnostics
                    || DiagnosticsMultiCode.HasDiagnostics;
            }
        }

        public System.Collections.Generic.ICollection<ListValue> Values
        {
            get
            {
                return _Values.Values;
            }
        }
        public int Count
        {
            get
            {
                return _Values.Count;
            }
        }

        private void AddDiag(DiagnosticFamily diag, string code, string text, ListValue lv)
        {
            // Looks up the file by instance, so lv must already have gone through Add, or the
            // indexer throws KeyNotFoundException.
            diag.AddDiag(code, text, _Paths[lv]);
        }

        // 1 Même code avec deux ou plusieurs descriptions différentes
        private void AddDiagDesc(string code, string text, ListValue lv)
        {
            AddDiag(DiagnosticsMultiDesc, code, text, lv);
        }

        // 2 Même code avec deux ou plusieurs noms courts différents
        private void AddDiagShort(string code, string text, ListValue lv)
        {
            AddDiag(DiagnosticsMultiShort, code, text, lv);
        }

        // 4 Plusieurs codes associés à la même descriptions
        private void AddDiagCode(string code, string text, ListValue lv)
        {
            AddDiag(DiagnosticsMultiCode, code, text, lv);
        }

        /// <summary>
        /// Reloads the norm file through PositionXmlDocument, whose elements carry a LineNumber, so
        /// that every diagnostic can point at where this enumeration is declared.
        /// </summary>
        private int GetEnumLine(string xmlPathName)
        {
            PositionXmlDocument doc = new PositionXmlDocument();
            // A null resolver keeps the load from fetching external DTDs or entities.
            doc.XmlResolver = null;
            XmlNamespaceManager namespaces = new XmlNamespaceManager(doc.NameTable);
            // The elements live in the namespace "N4DSNorme", so the XPath query needs a prefix
            // bound to that namespace to match them.
            namespaces.AddNamespace("N4DSNorme", "N4DSNorme");
            doc.Load(xmlPathName);

            return GetEnumLine(doc, namespaces, DiagName);
        }

        private static int GetEnumLine(PositionXmlDocument doc, XmlNamespaceManager namespaces, string id)
        {
            // The enumeration is found by an ID attribute equal to DiagName, the name given to the
            // constructor.
            XmlNode enumNode = doc.SelectSingleNode(string.Format("/N4DSNorme:Norme/N4DSNorme:Enumerations/N4DSNorme:Enumeration[@ID=\"{0}\"]", id), namespaces);
            return ((PositionXmlElement)enumNode).LineNumber;
        }

        public DiagnosedListValues(string diagName)
        {
            DiagName = diagName;

            DiagnosticsMultiDesc = new DiagnosticFamily(diagName, "Plusieurs descriptions différentes pour le code '{0}'");
            DiagnosticsMultiShort = new DiagnosticFamily(diagName, "Plusieurs noms courts différents pour le code '{0}'");
            DiagnosticsMultiCode = new DiagnosticFamily(diagName, "Plusieurs codes ont pour description '{0}'");

            _Values = new Dictionary<string, ListValue>();
            _Paths = new Dictionary<ListValue, string>(new ReferenceComparer());
            _Descs = new Dictionary<string, ListValue>(new InsensitiveComparer());

        }

        /// <summary>
        /// Merges another list value by value, converted through
        /// ListValue.ListValueWithCodeInDescription with codeInDesc, and records sourceName as
        /// their file. ignoreRedondant is passed as false, so every repeated code gets compared.
        /// </summary>
        public void Add(DiagnosedListValues l, bool codeInDesc, string sourceName)
        {
            foreach (ListValue lv in l.Values)
            {
                Add(ListValue.ListValueWithCodeInDescription(lv, codeInDesc), false, sourceName);
            }
        }

        public void Add(ListValue lv, bool ignoreRedondant, string file)
        {
            // Registers the source before the checks below, which read it back; adding the same
            // instance twice throws ArgumentException.
            _Paths.Add(lv, file);

            // The first value for a code wins, and later values never replace it.
            if (!_Values.ContainsKey(lv.Value))
            {
                _Values.Add(lv.Value, lv);
            }
            else if (!ignoreRedondant)
            {
                // Reached only when ignoreRedondant is false. Both sides of a clash are recorded
                // under the code, each with its own text and file; code "01" with "Paris" in a.xml
                // and "Lyon" in b.xml yields two detail lines.
                if (string.Compare(_Values[lv.Value].DisplayName, lv.DisplayName, CultureInfo.InvariantCulture, CompareOptions.IgnoreCase | CompareOptions.IgnoreNonSpace) != 0)
                {
                    AddDiagDesc(lv.Value, lv.DisplayName, lv);
                    AddDiagDesc(lv.Value, _Values[lv.Value].DisplayName, _Values[lv.Value]);
                }

                // Short names clash when exactly one side is empty, or when both are set and
                // differ beyond case and accents; null against "PA" is reported as "" and "PA".
                if (    (string.IsNullOrEmpty(_Values[lv.Value].ShortName) != string.IsNullOrEmpty(lv.ShortName))
                    ||  (!string.IsNullOrEmpty(lv.ShortName) && string.Compare(_Values[lv.Value].ShortName, lv.ShortName, CultureInfo.InvariantCulture, CompareOptions.IgnoreCase | CompareOptions.IgnoreNonSpace) != 0))
                {
                    AddDiagShort(lv.Value, !string.IsNullOrEmpty(lv.ShortName) ? lv.ShortName : "", lv);
                    AddDiagShort(lv.Value, !string.IsNullOrEmpty(_Values[lv.Value].ShortName) ? _Values[lv.Value].ShortName : "", _Values[lv.Value]);
                }
            }

            // Deleted values take no part in the shared-description check, though they still count
            // in the code checks above.
            if (!lv.Deleted)
            {
                if (!_Descs.ContainsKey(lv.DisplayName))
                {
                    _Descs.Add(lv.DisplayName, lv);
                }
                else if (_Descs[lv.DisplayName].Value != lv.Value)
                {
                    // Here the description is the key and the codes are the texts. The same code
                    // repeated under one description is not reported. This check runs even when
                    // ignoreRedondant is true.
                    AddDiagCode(lv.DisplayName, lv.Value, lv);
                    AddDiagCode(lv.DisplayName, _Descs[lv.DisplayName].Value, _Descs[lv.DisplayName]);
                }
            }
        }

        public System.Collections.Generic.IList<string> GetDiagnostics(string xmlPathName)
        {
            // The norm file is parsed on every call, even when no family has findings.
            int enumLine = GetEnumLine(xmlPathName);

            List<string> diags = new List<string>();
            // Families are emitted in a fixed order: descriptions, then short names, then shared
            // descriptions.
            diags.AddRange(DiagnosticsMultiDesc.GetDiagnostics(xmlPathName, enumLine));
            diags.AddRange(DiagnosticsMultiShort.GetDiagnostics(xmlPathName, enumLine));
            diags.AddRange(DiagnosticsMultiCode.GetDiagnostics(xmlPathName, enumLine));

            return diags;
        }

        public string GetPath(ListValue lv)
        {
            // Throws KeyNotFoundException for an instance that was never passed to Add.
            return _Paths[lv];
        }

    }
}
