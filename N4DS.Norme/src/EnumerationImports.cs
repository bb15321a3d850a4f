/*
 * Reads an enumeration's values from a ';'-separated UTF-8 text file found relative to the norme
 * file, turning each non-blank line into a ListValue. The base constructor does all the reading
 * and calls the virtual Fill once per line, so each subclass only chooses which cells it copies;
 * the trigramme variant adds the fourth cell.
 */
namespace N4DS.Norme {
    using System.Collections.Generic;

    /// <summary>
    /// Values of an enumeration read from a file beside the norme (path relative to the norme
    /// file): one value a line, "code;description;short name", ';' separated, in UTF-8.
    /// </summary>
    public abstract class EnumerationExternalFile {
        /// <summary>
        /// A missing file is not an error: Path and IgnoreRedondant are still set and ListValues
        /// stays null, so callers must tell that apart from an empty file, which gives an empty
        /// list.
        /// </summary>
        protected EnumerationExternalFile(string normeFilePath, string relativePath, bool firstLineIsTitle, bool forceDeleted, bool ignoreRedondant) {
            Path = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(normeFilePath), relativePath);
            IgnoreRedondant = ignoreRedondant;
            if (!System.IO.File.Exists(Path))
                return;
            var values = new List<ListValue>();
            // The title flag is spent on the first line skipped, so with firstLineIsTitle a blank
            // first line takes the place of the title.
            bool title = firstLineIsTitle;
            foreach (string line in System.IO.File.ReadAllLines(Path, System.Text.Encoding.UTF8)) {
                if (title || string.IsNullOrWhiteSpace(line)) {
                    title = false;
                    continue;
                }
                string[] cells = line.Split(';');
                // The code is trimmed but kept even when empty, and forceDeleted marks every value
                // of the file as deleted.
                ListValue value = new ListValue { Value = cells[0].Trim(), Deleted = forceDeleted };
                // Fill runs while the base constructor is still running, so an override must not
                // depend on state set by a subclass constructor.
                Fill(value, cells);
                values.Add(value);
            }
            ListValues = values;
        }

        /// <summary>Sets the value's texts from the line's cells.</summary>
        protected virtual void Fill(ListValue value, string[] cells) {
            value.DisplayName = Cell(cells, 1);
            value.ShortName = Cell(cells, 2);
        }

        protected static string Cell(string[] cells, int index) {
            // Missing or blank cells give null and others are trimmed: for "A1; Label ;" cell 1 is
            // "Label" and cell 2 is null.
            return index < cells.Length && cells[index].Trim().Length > 0 ? cells[index].Trim() : null;
        }

        /// <summary>The values read, or null when the file is missing.</summary>
        public IEnumerable<ListValue> ListValues { get; private set; }

        public bool IgnoreRedondant { get; private set; }

        public string Path { get; private set; }
    }

    /// <summary>code;description;short name</summary>
    public class EnumerationCSV : EnumerationExternalFile {
        public EnumerationCSV(string normeFilePath, string relativePath, bool firstLineIsTitle, bool forceDeleted, bool ignoreRedondant)
            : base(normeFilePath, relativePath, firstLineIsTitle, forceDeleted, ignoreRedondant) {
        }
    }

    /// <summary>code;description;short name;trigramme</summary>
    public class EnumerationCSVTrigramme : EnumerationCSV {
        public EnumerationCSVTrigramme(string normeFilePath, string relativePath, bool firstLineIsTitle, bool forceDeleted, bool ignoreRedondant)
            : base(normeFilePath, relativePath, firstLineIsTitle, forceDeleted, ignoreRedondant) {
        }

        protected override void Fill(ListValue value, string[] cells) {
            base.Fill(value, cells);
            value.Trigramme = Cell(cells, 3);
        }
    }

    /// <summary>code;description;short name;parameters (the parameters are not read)</summary>
    public class EnumerationCSVParams : EnumerationCSV {
        public EnumerationCSVParams(string normeFilePath, string relativePath, bool firstLineIsTitle, bool forceDeleted, bool ignoreRedondant)
            : base(normeFilePath, relativePath, firstLineIsTitle, forceDeleted, ignoreRedondant) {
        }
    }

    /// <summary>The payroll program's contribution codes (CTP): code;description, no title line.</summary>
    public class EnumerationEBPCTP : EnumerationExternalFile {
        /// <summary>
        /// Passes false for firstLineIsTitle, so every non-blank line is a value.
        /// </summary>
        public EnumerationEBPCTP(string normeFilePath, string relativePath, bool forceDeleted, bool ignoreRedondant)
            : base(normeFilePath, relativePath, false, forceDeleted, ignoreRedondant) {
        }
    }
}
