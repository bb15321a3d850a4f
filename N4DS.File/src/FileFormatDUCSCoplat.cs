/*
 * Exports a database file as fixed-width text records for the DUCS Coplat layout; importing is not
 * supported. ProcessExport opens the target file and turns write failures into Error entries.
 * WriteValues then walks the sub-group tree, ordering sibling groups by Coplat sequence and
 * bucketing each group's declared rubriques by record key and offset. Each record becomes one line
 * of RecordLength characters: undeclared positions hold blanks or zeros, and declared rubriques
 * are formatted and placed at their offsets. The text written for each rubrique that has a log
 * identifier is also collected into the caller's declaration log map.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Tools;

namespace N4DS.File
{
    class FileFormatDUCSCoplat : FileFormatBase
    {
        public FileFormatDUCSCoplat(Norme.Generator gen) : base(gen) { }

        /// <summary>
        /// Updates the progress label, then always throws NotSupportedException.
        /// </summary>
        protected override Database.Fichier ProcessImport(string filePath)
        {
            RefreshProgression(Properties.Resources.ImportLines, -1);
            throw new NotSupportedException();
        }

        /// <summary>
        /// There is no CRM import for this format; callers receive null rather than an empty map.
        /// </summary>
        protected override IDictionary<string, NEODeS.CRM.rapport> ProcessImportNEODeSCRMs(string filePath)
        {
            return null;
        }

        protected override bool ProcessExport(string filePath, IDictionary<string, string> declarationLog, bool includeDelayed)
        {
            if (Progress != null) Progress.RefreshProgression(Properties.Resources.WriteLines, 0);

            // FileNotFoundException and DirectoryNotFoundException derive from IOException, so
            // their catches must stay before it. Both report the file-not-found message, while any
            // other I/O failure reports the write-error message; each case adds one Error and
            // returns false.
            try
            {
                WriteFile(Database, filePath, declarationLog);
            }
            catch (FileNotFoundException fnfe)
            {
                Error error = new Error();
                error.Type = Error.ErrorType.Error;
                error.Title = Properties.Resources.WriteErrorTitle;
                error.Message = string.Format("{0} ({1}).", Properties.Resources.FileNotFound, fnfe.Message);
                Errors.Add(error);
                return false;
            }
            catch (DirectoryNotFoundException dnfe)
            {
                Error error = new Error();
                error.Type = Error.ErrorType.Error;
                error.Title = Properties.Resources.WriteErrorTitle;
                error.Message = string.Format("{0} ({1}).", Properties.Resources.FileNotFound, dnfe.Message);
                Errors.Add(error);
                return false;
            }
            catch (IOException ioe)
            {
                Error error = new Error();
                error.Type = Error.ErrorType.Error;
                error.Title = Properties.Resources.WriteErrorTitle;
                error.Message = string.Format("{0} ({1}).", Properties.Resources.FileWriteError, ioe.Message);
                Errors.Add(error);
                return false;
            }

            return true;
        }

        private bool WriteFile(Database.Fichier fichier, string path, IDictionary<string, string> declarationLog)
        {
            // The file is overwritten, not appended to, and encoded as ISO-8859-1, so every
            // character takes one byte and a record's character width equals its byte width.
            using (StreamWriter writer = new StreamWriter(path, false, Encoding.GetEncoding("ISO-8859-1")))
            {
                WriteFile(fichier, writer, declarationLog);
            }

            return true;
        }

        private void WriteFile(Database.Fichier fichier, StreamWriter writer, IDictionary<string, string> declarationLog)
        {
            if (Progress != null)
            {
                int count = fichier.GetRubriquesOccurencesCount(true, true);
                // Each rubrique can advance CurrentValue up to three times below: once when
                // scanned, once when its record is checked and once when written, which matches
                // the factor of three.
                Progress.MaxValue = count * 3;
            }

            int line = 0;
            WriteValues(fichier.SafeSousGroupes, writer, ref line, declarationLog);
        }

        /// <summary>
        /// Only sub-groups whose structure has a Coplat mapping are written; the others are skipped
        /// with all their descendants. Groups are emitted by ascending sequence, and groups sharing
        /// a sequence keep their original relative order, e.g. sequences 3, 1, 3 are written as 1,
        /// 3, 3.
        /// </summary>
        private void WriteValues(IEnumerable<Database.SousGroupe> grps, StreamWriter writer, ref int line, IDictionary<string, string> declarationLog)
        {
            IDictionary<uint, List<Database.SousGroupe>> dic = new Dictionary<uint, List<Database.SousGroupe>>();

            foreach (Database.SousGroupe grp in grps)
            {
                if ((grp.Structure.DUCS != null) && (grp.Structure.DUCS.Coplat != null))
                {
                    if (dic.ContainsKey(grp.Structure.DUCS.Coplat.Sequence))
                        dic[grp.Structure.DUCS.Coplat.Sequence].Add(grp);
                    else
                        dic.Add(grp.Structure.DUCS.Coplat.Sequence, new List<Database.SousGroupe>(new Database.SousGroupe[] { grp }));
                }
            }

            {
                List<uint> coplatSequences = new List<uint>(dic.Keys);
                coplatSequences.Sort();
                foreach (uint coplatSequence in coplatSequences)
                {
                    foreach (Database.SousGroupe grp in dic[coplatSequence])
                    {
                        WriteValues(grp, writer, ref line, declarationLog);
                    }
                }
            }
        }

        /// <summary>
        /// Writes the records of one group and then recurses into its sub-groups, so a parent's
        /// lines precede its children's.
        /// </summary>
        private void WriteValues(Database.SousGroupe grp, StreamWriter writer, ref int line, IDictionary<string, string> declarationLog)
        {
            IDictionary<string, IDictionary<uint, Database.Rubrique>> dic = new Dictionary<string, IDictionary<uint, Database.Rubrique>>();
            IList<string> rubsToNeg = new List<string>();

            // First pass: index declared rubriques by record key and offset, and note which
            // sign-reference rubriques must be written with their opposite list value.
            foreach (Database.Rubrique rub in grp.SafeRubriques)
            {
                if ((rub.Structure.DUCS != null) && (rub.Structure.DUCS.Coplat != null) && IsDeclared(rub))
                {
                    if (!dic.ContainsKey(rub.Structure.DUCS.Coplat.Record))
                        dic.Add(rub.Structure.DUCS.Coplat.Record, new Dictionary<uint, Database.Rubrique>());

                    // Dictionary.Add throws ArgumentException if two declared rubriques of the
                    // group map to the same record and offset.
                    dic[rub.Structure.DUCS.Coplat.Record].Add(rub.Structure.DUCS.Coplat.Offset, rub);
                }

                // Format writes numeric amounts as magnitudes, and the rubrique named by SignRef
                // holds a sign code. That code is flipped when it disagrees with the value: a
                // negative amount whose sign rubrique is not the negative code, or a zero amount
                // whose sign rubrique is. For example, -12.50 with a non-negative sign rubrique is
                // written as the digits of 12.50, and the sign rubrique gets its opposite code.
                if (!string.IsNullOrEmpty(rub.Structure.Nature.SignRef))
                {
                    // A decimal is tried first, then an int; a value of any other type never flips
                    // the sign rubrique.
                    decimal? val = rub.TypedValue as decimal?;
                    if (val.HasValue)
                    {
                        Database.Rubrique signRefRub = grp.GetRubriqueDirect(rub.Structure.Nature.SignRef);
                        if ((((val < 0) && !signRefRub.IsNegativeSignRef)) || ((val == 0) && signRefRub.IsNegativeSignRef))
                            rubsToNeg.Add(signRefRub.Code);
                    }
                    else
                    {
                        int? ival = rub.TypedValue as int?;
                        if (ival.HasValue)
                        {
                            Database.Rubrique signRefRub = grp.GetRubriqueDirect(rub.Structure.Nature.SignRef);
                            if ((((ival < 0) && !signRefRub.IsNegativeSignRef)) || ((ival == 0) && signRefRub.IsNegativeSignRef))
                                rubsToNeg.Add(signRefRub.Code);
                        }
                    }
                }

                if (Progress != null) Progress.CurrentValue++;
            }

            // Record keys are compared as strings, so a key of 10 sorts before 9.
            List<string> keys = new List<string>(dic.Keys);
            keys.Sort();

            foreach (string key in keys)
            {
                // A record is written only when at least one of its declared rubriques lacks the
                // ExcludeIfEmpty trigger; a record holding only such rubriques produces no line.
                bool hasAtLeastOneValue = false;

                var values = dic[key];
                List<uint> offsets = new List<uint>(values.Keys);
                foreach (uint offset in offsets)
                {
                    Database.Rubrique rub = values[offset];
                    if (!rub.Structure.DUCS.Coplat.TriggerSpecified || (rub.Structure.DUCS.Coplat.Trigger != N4DS.Norme.CoplatTrigger.ExcludeIfEmpty))
                        hasAtLeastOneValue = true;

                    if (Progress != null) Progress.CurrentValue++;
                }

                if (hasAtLeastOneValue)
                {
                    // The line starts as RecordLength blanks, and each Remove/Insert pair below
                    // replaces one field in place. The line keeps its length only when the
                    // inserted text is exactly as long as the removed span. Remove throws
                    // ArgumentOutOfRangeException if an offset plus a length runs past the record.
                    StringBuilder sb = new StringBuilder(new string(' ', (int)Generator.Coplat.RecordLength), (int)Generator.Coplat.RecordLength);

                    // Generate unused rubriques in group
                    foreach (Norme.Rubrique rub in grp.Structure.Rubriques)
                    {
                        // Norme rubriques mapped to this record but not declared get a filler of
                        // their CommonLength: blanks for text-like natures and zeros for numbers.
                        if ((rub.DUCS != null) && (rub.DUCS.Coplat != null) && key == rub.DUCS.Coplat.Record)
                        {
                            uint offset = rub.DUCS.Coplat.Offset;
                            if (!offsets.Contains(offset))
                            {
                                sb.Remove((int)offset, (int)rub.CommonLength.Max);
                                sb.Insert((int)offset, Format(rub));
                            }
                        }
                    }

                    foreach (uint offset in offsets)
                    {
                        Database.Rubrique rub = values[offset];
                        // GenQualif names a qualifier rubrique in the same group whose list value
                        // can supply the date pattern used by Format.
                        Database.Rubrique genRub = !string.IsNullOrEmpty(rub.Structure.DUCS.GenQualif)
                            ? grp.GetRubriqueDirect(rub.Structure.DUCS.GenQualif)
                            : null;

                        string text = Format(rub, genRub, rubsToNeg.Contains(rub.Code));
                        sb.Remove((int)offset, (int)rub.Length.Max);
                        sb.Insert((int)offset, text);

                        // Only the first text seen for a log identifier is kept; later rubriques
                        // with the same identifier are skipped.
                        if (!string.IsNullOrEmpty(rub.Structure.DeclarationLogID) && !declarationLog.ContainsKey(rub.Structure.DeclarationLogID))
                            declarationLog.Add(rub.Structure.DeclarationLogID, text);

                        if (Progress != null) Progress.CurrentValue++;
                    }

                    writer.WriteLine(sb);
                }
            }

            WriteValues(grp.SafeSousGroupes, writer, ref line, declarationLog);
        }

        /// <summary>
        /// A rubrique counts as declared when it exists, is used and is not a ghost. Its
        /// OnlyIfRubValid dependency, looked up in the same parent, must also be declared (checked
        /// recursively), and its value must be present. Numeric values must also be non-zero unless
        /// the constraint accepts zero; any other nature throws NotSupportedException.
        /// </summary>
        private bool IsDeclared(Database.Rubrique rub)
        {
            if (rub == null || rub.IsUnused || rub.Structure.IsGhost)
                return false;

            if (!string.IsNullOrEmpty(rub.Structure.DUCS.OnlyIfRubValid))
            {
                if (!IsDeclared(rub.Parent.GetRubriqueDirect(rub.Structure.DUCS.OnlyIfRubValid)))
                    return false;
            }

            switch (rub.Structure.Nature.Value)
            {
                case N4DS.Norme.NatureType.Alphanumerique:
                case N4DS.Norme.NatureType.Date:
                case N4DS.Norme.NatureType.Time:
                case N4DS.Norme.NatureType.FixedCodeList:
                    return !string.IsNullOrEmpty(rub.SafeValue);

                case N4DS.Norme.NatureType.Decimal:
                    if (!string.IsNullOrEmpty(rub.SafeValue))
                    {
                        // These casts unbox TypedValue, so it must hold a boxed decimal (or int
                        // below) whenever SafeValue is non-empty, or an InvalidCastException is
                        // thrown.
                        decimal val = (decimal)rub.TypedValue;
                        return ((val != 0) || ((rub.Constraint != null) && rub.Constraint.ZeroAccepted));
                    }
                    else
                        return false;

                case N4DS.Norme.NatureType.Integer:
                    if (!string.IsNullOrEmpty(rub.SafeValue))
                    {
                        int val = (int)rub.TypedValue;
                        return ((val != 0) || ((rub.Constraint != null) && rub.Constraint.ZeroAccepted));
                    }
                    else
                        return false;

                default:
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Builds the filler for an undeclared position: CommonLength blanks for text, date, time
        /// and code-list natures, and CommonLength zeros for numbers, e.g. a 6-digit amount becomes
        /// 000000.
        /// </summary>
        private string Format(Norme.Rubrique rub)
        {
            int length = (int)rub.CommonLength.Max;

            switch (rub.Nature.Value)
            {
                case N4DS.Norme.NatureType.Alphanumerique:
                case N4DS.Norme.NatureType.Date:
                case N4DS.Norme.NatureType.Time:
                case N4DS.Norme.NatureType.FixedCodeList:
                    return new string(' ', length);

                case N4DS.Norme.NatureType.Decimal:
                case N4DS.Norme.NatureType.Integer:
                    return new string('0', length);

                default:
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Renders a declared value for a field of Length.Max characters. useOpposite selects the
        /// opposite list code for flipped sign rubriques, and qualif may carry the date pattern.
        /// </summary>
        private string Format(Database.Rubrique rub, Database.Rubrique qualif, bool useOpposite)
        {
            int length = (int)rub.Length.Max;

            switch (rub.Structure.Nature.Value)
            {
                case N4DS.Norme.NatureType.Alphanumerique:
                case N4DS.Norme.NatureType.FixedCodeList:
                    {
                        string val;

                        if (rub.HasValuesList)
                        {
                            Norme.ListValue value;
                            if (useOpposite)
                            {
                                value = rub.OppositeListValue;
                            }
                            else
                            {
                                value = rub.ListValue;
                            }
                            // A list value's GenCode, when set, is written in preference to its
                            // Value; without a list value the raw SafeValue is used.
                            if (value != null)
                            {
                                if (value.GenCode != null)
                                    val = value.GenCode;
                                else
                                    val = value.Value;
                            }
                            else
                            {
                                val = rub.SafeValue;
                            }
                        }
                        else
                        {
                            val = rub.SafeValue;
                        }

                        if (rub.Rules != null)
                        {
                            foreach (Norme.Rule rule in rub.Rules)
                            {
                                switch (rule.RuleType)
                                {
                                    case N4DS.Norme.RuleType.UPPER:
                                        val = val.ToUpper();
                                        break;
                                }
                            }
                        }

                        // Text is cut or right-padded with blanks to the field length, e.g. abc in
                        // a 5-character field becomes abc followed by two spaces.
                        return val.Substring(0, Math.Min(length, val.Length)).PadRight(length, ' ');
                    }

                case N4DS.Norme.NatureType.Time:
                    {
                        string val;

                        // Time values use the HHmm pattern; otherwise the stored text is cut to
                        // the field length.
                        if (!rub.IsUnused && rub.TypedValue is Time)
                        {
                            Time time = (Time)rub.TypedValue;
                            val = time.ToString("HHmm");
                        }
                        else
                        {
                            val = rub.SafeValue;
                            val = val.Substring(0, Math.Min(length, val.Length));
                        }

                        return val.PadRight(length, ' ');
                    }

                case N4DS.Norme.NatureType.Date:
                    {
                        string val;
                        if (!rub.IsUnused && rub.TypedValue is DateTime)
                        {
                            DateTime date = (DateTime)rub.TypedValue;
                            string fmt;
                            if ((qualif != null) && (qualif.ListValue != null) && !string.IsNullOrEmpty(qualif.ListValue.DUCS_Format))
                                fmt = qualif.ListValue.DUCS_Format;
                            else
                                fmt = "yyyyMMdd";

                            // TM becomes the quarter followed by the month within that quarter,
                            // and T alone becomes the quarter. TM must be replaced first, or its T
                            // would be consumed and the leftover M would format as the month. For
                            // August, qTri = 7 / 3 + 1 = 3 and qTrim = 7 % 3 + 1 = 2, so the
                            // pattern yyyyTM yields the year followed by 32.
                            int qTri = ((date.Month - 1) / 3) + 1;
                            int qTrim = ((date.Month - 1) % 3) + 1;
                            fmt = fmt.Replace("TM", string.Format("{0}{1}", qTri, qTrim));
                            fmt = fmt.Replace("T", string.Format("{0}", qTri));

                            val = date.ToString(fmt);
                        }
                        else
                        {
                            val = rub.SafeValue;
                            val = val.Substring(0, Math.Min(length, val.Length));
                        }

                        return val.PadRight(length, ' ');
                    }

                case N4DS.Norme.NatureType.Decimal:
                    {
                        if (!rub.IsUnused && !string.IsNullOrEmpty(rub.SafeValue))
                        {
                            // Only the magnitude is written. Rules apply in their listed order:
                            // ROUND then PERCENT turns 0.055 into 0, while PERCENT then ROUND
                            // gives 5.5 and then 6, because decimal.Round rounds halves to even.
                            // NODEC truncates, so 2.9 becomes 2.
                            decimal val = Math.Abs((decimal)rub.TypedValue);

                            if (rub.Rules != null)
                            {
                                foreach (Norme.Rule rule in rub.Rules)
                                {
                                    Norme.RuleType ruleType = rule.RuleType;
                                    switch (ruleType)
                                    {
                                        case N4DS.Norme.RuleType.ROUND:
                                            val = decimal.Round(val);
                                            break;

                                        case N4DS.Norme.RuleType.NODEC:
                                            val = decimal.Truncate(val);
                                            break;

                                        case N4DS.Norme.RuleType.PERCENT:
                                            val *= 100;
                                            break;

                                        case N4DS.Norme.RuleType.TENTHOUSAND:
                                            val *= 10000;
                                            break;
                                    }
                                }
                            }

                            // A pattern of length zeros left-pads the number to the field width
                            // and drops any remaining fraction by rounding, e.g. 1234.4 in a width
                            // of 8 gives 00001234.
                            return string.Format("{0:" + new string('0', length) + "}", val);
                        }

                        // Unused or empty numeric rubriques are written as zeros of the field
                        // width.
                        return new string('0', length);
                    }

                case N4DS.Norme.NatureType.Integer:
                    {
                        if (!rub.IsUnused && !string.IsNullOrEmpty(rub.SafeValue))
                        {
                            // Integer fields support only the PERCENT and TENTHOUSAND multipliers;
                            // rounding rules have no effect here.
                            int val = Math.Abs((int)rub.TypedValue);

                            if (rub.Rules != null)
                            {
                                foreach (Norme.Rule rule in rub.Rules)
                                {
                                    switch (rule.RuleType)
                                    {
                                        case N4DS.Norme.RuleType.PERCENT:
                                            val *= 100;
                                            break;

                                        case N4DS.Norme.RuleType.TENTHOUSAND:
                                            val *= 10000;
                                            break;
                                    }
                                }
                            }

                            return string.Format("{0:" + new string('0', length) + "}", val);
                        }

                        return new string('0', length);
                    }

                default:
                    throw new NotSupportedException();
            }
        }
    }
}
