namespace N4DS.File
{
    #region using
    #endregion // using


    /// <summary>
    /// txt file.
    /// </summary>
    public class FileFormatN4DSText : FileFormatBase
    {

#region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="gen">The n4ds generator.</param>
        public FileFormatN4DSText(N4DS.Norme.Generator gen) : base(gen) { }
#endregion // Constructor


#region protected override ProcessImport
        /// <summary>
        /// Does the import processing.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <returns>The resulting file data.</returns>
        protected override N4DS.Database.Fichier ProcessImport(string filePath)
        {
            this.RefreshProgression(N4DS.File.Properties.Resources.ImportLines, -1);
            try
            {
                N4DS.Database.Fichier fichier = N4DS.Database.Fichier.CreateEmpty(this.Norme);
                N4DS.Database.SousGroupe currentGrp = null;
                N4DS.Database.Rubrique previousRub = null;
                string text;
                string[] values;
                System.IO.StreamReader reader = new System.IO.StreamReader(filePath, System.Text.Encoding.GetEncoding("ISO-8859-1"));
                int line = 0;
                while ((text = reader.ReadLine()) != null)
                {
                    line++;
                    if (string.IsNullOrEmpty(text))
                        continue;
                    values = text.Split(new char[] { ',' }, 2);
                    if (currentGrp != null)
                    {
                        // try to pass to better sub group.
                        string previousRubCode = previousRub.Code;
                        while (currentGrp != null && string.Compare(values[0], previousRubCode) <= 0)
                        {
                            // Past the root, the line opens a new root group.
                            currentGrp = currentGrp.Parent;
                            if (currentGrp != null && currentGrp.Rubriques != null && currentGrp.Rubriques.Count > 0)
                            {
                                previousRubCode = currentGrp.Rubriques[currentGrp.Rubriques.Count - 1].Code;
                            }
                            else
                            {
                                previousRubCode = string.Empty;
                            }
                        }
                    }

                    // find the rub, sub grp, grp of the rub by its code.
                    N4DS.Norme.SousGroupe sousGrp; N4DS.Norme.Rubrique rub;
                    if (!this.Norme.Norme.GetRubrique(values[0], out sousGrp, out rub))
                    {
                        // if rub unknown, go next.
                        Tools.Error error = new Tools.Error();
                        error.Type = Tools.Error.ErrorType.C1;
                        error.Title = string.Format(N4DS.File.Properties.Resources.ShowRubrique, values[0]);
                        error.Message = string.Format(N4DS.File.Properties.Resources.ErrorUnknownRubrique, values[0]);
                        this.Errors.Add(error);
                        continue;
                    }

                    // create declaration grp hierarchy.
                    while (currentGrp != null && currentGrp.Structure != sousGrp && !currentGrp.Structure.ContainsSousGroupeRecurse(sousGrp))
                    {
                        // if the current grp is not parent, take the parent and try again.
                        currentGrp = currentGrp.Parent;
                    }
                    if (currentGrp == null)
                    {
                        // if no parent found, search from declaration root.
                        foreach (N4DS.Norme.RootNode node in this.Norme.Norme.References.RootNodes)
                        {
                            N4DS.Norme.SousGroupe nodeGrp = this.Norme.Norme.GetSousGroupe(node.Code);
                            if (nodeGrp != null && (nodeGrp == sousGrp || nodeGrp.ContainsSousGroupeRecurse(sousGrp)))
                            {
                                // create the declaration structure grp.
                                currentGrp = N4DS.Database.SousGroupe.Create(fichier, nodeGrp, false);
                                fichier.SousGroupes.Add(currentGrp); // as root.
                                break;
                            }
                        }
                    }
                    if (currentGrp.Structure != sousGrp)
                    {
                        // create declaration structure sub grp hierarchy.
                        N4DS.Norme.SousGroupe difference = null;
                        System.Collections.Generic.IEnumerable<N4DS.Norme.SousGroupe> hierarchy = null;
                        currentGrp.Structure.GetSousGroupe(sousGrp.Code, out hierarchy, out difference);
                        System.Collections.Generic.List<N4DS.Norme.SousGroupe> hierarchyList = new System.Collections.Generic.List<N4DS.Norme.SousGroupe>(hierarchy);
                        hierarchyList.Remove(currentGrp.Structure);
                        hierarchyList.Add(difference);
                        foreach (N4DS.Norme.SousGroupe normSousGrp in hierarchyList)
                        {
                            // create sub grp.
                            N4DS.Database.SousGroupe newSousGrp = N4DS.Database.SousGroupe.Create(currentGrp, normSousGrp, false);
                            if (currentGrp.SousGroupes == null)
                                currentGrp.SousGroupes = new System.Collections.Generic.List<N4DS.Database.SousGroupe>();
                            currentGrp.SousGroupes.Add(newSousGrp);
                            currentGrp = newSousGrp;
                        }
                    }

                    // create rubrique.
                    previousRub = N4DS.Database.Rubrique.Create(currentGrp, rub);
                    if (currentGrp.Rubriques == null)
                        currentGrp.Rubriques = new System.Collections.Generic.List<N4DS.Database.Rubrique>();
                    currentGrp.Rubriques.Add(previousRub);

                    string sValue = values.Length > 1 ? values[1].Trim(new char[] { '\'' }) : string.Empty;
                    previousRub.RuledValue = sValue;
                    switch (rub.Nature.Value)
                    {
                        case N4DS.Norme.NatureType.Date: // date.
                            if (previousRub.Structure.N4DS != null && !string.IsNullOrEmpty(previousRub.Structure.N4DS.Format))
                            {
                                // use format to set value.
                                string format = previousRub.Structure.N4DS.Format;
                                System.DateTime ruleDateValue; // as year to add at the end if parsing has no year.
                                if (System.DateTime.TryParseExact(sValue, format, System.Globalization.CultureInfo.CurrentCulture,
                                    System.Globalization.DateTimeStyles.AllowLeadingWhite
                                    | System.Globalization.DateTimeStyles.AllowTrailingWhite
                                    | System.Globalization.DateTimeStyles.AllowInnerWhite
                                    | System.Globalization.DateTimeStyles.NoCurrentDateDefault
                                    | System.Globalization.DateTimeStyles.AssumeLocal, out ruleDateValue))
                                {
                                    if (!format.Contains("yy"))
                                    {
                                        // set as year the year of the file.
                                        ruleDateValue = ruleDateValue.AddYears(this.Norme.Norme.Annee - ruleDateValue.Year);
                                    }
                                    previousRub.TypedValue = ruleDateValue;
                                }
                            }
                            break;
                    }
                }
                reader.Close();

                return fichier;
            }
            catch (System.IO.FileNotFoundException fnfEx)
            {
                Tools.Error error = new Tools.Error();
                error.Type = Tools.Error.ErrorType.E;
                error.Title = N4DS.File.Properties.Resources.LoadErrorTitle;
                error.Message = string.Format("{0} ({1}).", N4DS.File.Properties.Resources.FileNotFound, fnfEx.Message);
                this.Errors.Add(error);
                return null;
            }
            catch (System.IO.DirectoryNotFoundException dnfEx)
            {
                Tools.Error error = new Tools.Error();
                error.Type = Tools.Error.ErrorType.E;
                error.Title = N4DS.File.Properties.Resources.LoadErrorTitle;
                error.Message = string.Format("{0} ({1}).", N4DS.File.Properties.Resources.FileNotFound, dnfEx.Message);
                this.Errors.Add(error);
                return null;
            }
            catch (System.IO.IOException ioEx)
            {
                Tools.Error error = new Tools.Error();
                error.Type = Tools.Error.ErrorType.E;
                error.Title = N4DS.File.Properties.Resources.LoadErrorTitle;
                error.Message = string.Format("{0} ({1}).", N4DS.File.Properties.Resources.FileReadError, ioEx.Message);
                this.Errors.Add(error);
                return null;
            }
        }
#endregion // protected override ProcessImport

#region protected override ProcessImportNEODeSCRMs
        /// <summary>
        /// Does the CRM imports processing.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <returns>The resulting reports (objets API).</returns>
        protected override System.Collections.Generic.IDictionary<string, NEODeS.CRM.rapport> ProcessImportNEODeSCRMs(string filePath)
        {
            return null;
        }
#endregion // protected override ProcessImportNEODeSCRMs

#region protected override ProcessExport
        /// <summary>
        /// Does the export processing.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <param name="declarationLog">Dictionary of declaration log with variable id as key (not null).</param>
        /// <param name="includeDelayed">if set to <c>true</c> includes delayed groups.</param>
        /// <returns>True if export is a success.</returns>
        protected override bool ProcessExport(string filePath, 
            System.Collections.Generic.IDictionary<string,string> declarationLog,
            bool includeDelayed)
        {
            if (this.Progress != null)
                this.Progress.RefreshProgression(N4DS.File.Properties.Resources.WriteLines, 0);
            
            try
            {
                using (System.IO.StreamWriter tw = new System.IO.StreamWriter(filePath, false, System.Text.Encoding.GetEncoding("ISO-8859-1")))
                {
                    this.WriteFile(this.Database, tw, declarationLog, includeDelayed);
                }
            }
            catch (System.IO.FileNotFoundException fnfEx)
            {
                Tools.Error error = new Tools.Error();
                error.Type = Tools.Error.ErrorType.E;
                error.Title = N4DS.File.Properties.Resources.WriteErrorTitle;
                error.Message = string.Format("{0} ({1}).", N4DS.File.Properties.Resources.FileNotFound, fnfEx.Message);
                this.Errors.Add(error);
                return false;
            }
            catch (System.IO.DirectoryNotFoundException dnfEx)
            {
                Tools.Error error = new Tools.Error();
                error.Type = Tools.Error.ErrorType.E;
                error.Title = N4DS.File.Properties.Resources.WriteErrorTitle;
                error.Message = string.Format("{0} ({1}).", N4DS.File.Properties.Resources.FileNotFound, dnfEx.Message);
                this.Errors.Add(error);
                return false;
            }
            catch (System.IO.IOException ioEx)
            {
                Tools.Error error = new Tools.Error();
                error.Type = Tools.Error.ErrorType.E;
                error.Title = N4DS.File.Properties.Resources.WriteErrorTitle;
                error.Message = string.Format("{0} ({1}).", N4DS.File.Properties.Resources.FileWriteError, ioEx.Message);
                this.Errors.Add(error);
                return false;
            }

            return true;
        }
#endregion // protected override ProcessExport

#region public LineToRub
        /// <summary>
        /// Gets or sets the dictionary of a file line to its below rubrique.
        /// Null avoid the filling up.
        /// </summary>
        public System.Collections.Generic.Dictionary<int, N4DS.Database.Rubrique> LineToRub { get; set; }
#endregion // public LineToRub

#region public ExportAsDemo
        /// <summary>
        /// Gets or sets a value indicating whether to export empty reference numeric rubriques with 9s.
        /// </summary>
        public bool ExportAsDemo { get; set; }
#endregion // public ExportAsDemo

#region private WriteFile(N4DS.Database.Fichier, path, delayed)
        /// <summary>
        /// Writes the declaration file.
        /// </summary>
        /// <param name="fichier">The document.</param>
        /// <param name="path">The full path.</param>
        /// <param name="declarationLog">To store the declaration values as <variable id, rub value>.</param>
        /// <param name="includeDelayed">if set to <c>true</c> include delayed groups in file.</param>
        /// <returns>True if no error.</returns>
        private bool WriteFile(N4DS.Database.Fichier fichier, string path,
            System.Collections.Generic.IDictionary<string, string> declarationLog,
            bool includeDelayed)
        {
            using (System.IO.StreamWriter tw = new System.IO.StreamWriter(path, false, System.Text.Encoding.GetEncoding("ISO-8859-1")))
            {
                this.WriteFile(fichier, tw, declarationLog, includeDelayed);
            }
            return true;
        }
#endregion // private WriteFile(N4DS.Database.Fichier, path, delayed)

#region private WriteFile(N4DS.Database.Fichier, StreamWriter, delayed)
        /// <summary>
        /// Writes the declaration file.
        /// </summary>
        /// <param name="fichier">The document.</param>
        /// <param name="writer">The stream writer to write in.</param>
        /// <param name="declarationLog">To store the declaration values as <variable id, rub value>.</param>
        /// <param name="includeDelayed">if set to <c>true</c> include delayed groups in file.</param>
        private void WriteFile(N4DS.Database.Fichier fichier, System.IO.StreamWriter writer,
            System.Collections.Generic.IDictionary<string, string> declarationLog,
            bool includeDelayed)
        {
            if (this.Progress != null)
            {
                // count all rubriques.
                int rubCount = fichier.GetRubriquesOccurencesCount(true, true);
                this.Progress.MaxValue = rubCount;
            }
            int line = 0;
            foreach (N4DS.Database.SousGroupe sousGrp in fichier.SafeSousGroupes)
            {
                // write a line for each declared rub from root grp to sub grp.
                if (includeDelayed || !sousGrp.IsDelayed)
                    this.WriteValues(sousGrp, writer, this.Progress, ref line, declarationLog, includeDelayed);
            }
        }
#endregion // private WriteFile(N4DS.Database.Fichier, StreamWriter, delayed)

#region private WriteValues
        /// <summary>
        /// Writes the values.
        /// </summary>
        /// <param name="grp">The group.</param>
        /// <param name="writer">The writer.</param>
        /// <param name="progress">Progress managment class.</param>
        /// <param name="line">The line (increased for each line write).</param>
        /// <param name="declarationLog">To store the declaration values as <variable id, rub value>.</param>
        /// <param name="includeDelayed">if set to <c>true</c> include delayed groups in file.</param>
        private void WriteValues(N4DS.Database.SousGroupe grp, System.IO.StreamWriter writer, 
            Tools.IProgression progress, ref int line,
            System.Collections.Generic.IDictionary<string, string> declarationLog,
            bool includeDelayed)
        {
            System.Collections.Generic.IList<N4DS.Database.Rubrique> rubs = grp.SafeRubriques;
            foreach (N4DS.Database.Rubrique rub in rubs)
            {
                this.WriteValue(rub, writer, ref line, declarationLog);
            }
            if (this.Progress != null)
            {
                this.Progress.CurrentValue += rubs.Count;
            }
            foreach (N4DS.Database.SousGroupe grpin in grp.SafeSousGroupes)
            {
                if (includeDelayed || !grpin.IsDelayed)
                    this.WriteValues(grpin, writer, progress, ref line, declarationLog, includeDelayed);
            }
        }
#endregion // private WriteValues

#region internal WriteValue
        /// <summary>
        /// Writes linked value according to the rubrique text.
        /// </summary>
        /// <param name="rub">The rubrique</param>
        /// <param name="writer">The TextWriter</param>
        /// <param name="declarationLog">To store the declaration values as <variable id, rub value>. Must be not null.</param>
        /// <param name="line">The line (increased for each line write).</param>
        internal void WriteValue(N4DS.Database.Rubrique rub, System.IO.StreamWriter writer, ref int line, System.Collections.Generic.IDictionary<string, string> declarationLog)
        {
            string value = string.Empty;
            if (rub.IsDeclared)
            {
                line++;
                // add rub as Key to line number as Value for the error report reference.
                if (this.LineToRub != null)
                    this.LineToRub.Add(line, rub);

                value = FileFormatN4DSText.DeclarationValue(rub);
                if (this.ExportAsDemo && string.IsNullOrEmpty(value) && rub.IsReferenceNum)
                {
                    value = new System.Text.StringBuilder().Append('9', rub.Length.Max).ToString(); // example.
                }
                writer.WriteLine(string.Format("{0},'{1}'", rub.Code, value));
            }
            // add variable for the log edition.
            if (!string.IsNullOrEmpty(rub.Structure.DeclarationLogID) && !declarationLog.ContainsKey(rub.Structure.DeclarationLogID))
            {
                declarationLog.Add(rub.Structure.DeclarationLogID, value);
            }
        }
#endregion // internal WriteValue

#region private static DeclarationValue
        /// <summary>
        /// Gets the declaration value of the rubrique.
        /// </summary>
        /// <param name="rub">The rubrique.</param>
        /// <returns>The declaration value.</returns>
        private static string DeclarationValue(N4DS.Database.Rubrique rub)
        {
            object ruled = rub.RuledValue;
            // the nature define the tested type to declare.
            switch (rub.Structure.Nature.Value)
            {
                case N4DS.Norme.NatureType.Alphanumerique: // a string.
                    return ruled == null || !(ruled is string) ? string.Empty : (string)ruled;
                case N4DS.Norme.NatureType.FixedCodeList: // a string.
                    return ruled == null ? string.Empty : (ruled is string[] ? string.Concat((string[])ruled) : rub.SafeValue);
                case N4DS.Norme.NatureType.Decimal: // a decimal.
                    ruled = ruled == null ? (object)0.0M : ruled; // null means 0.0m too.
                    return ruled is decimal ? (rub.Structure.N4DS != null && !string.IsNullOrEmpty(rub.Structure.N4DS.Format) ? ((decimal)ruled).ToString(rub.Structure.N4DS.Format, System.Globalization.CultureInfo.InvariantCulture) :
                        ((decimal)ruled).ToString("#0.00;-#0.00;0.00", System.Globalization.CultureInfo.InvariantCulture)) : rub.SafeValue;
                case N4DS.Norme.NatureType.Integer: // an integer.
                    ruled = ruled == null ? (object)0 : ruled; // null means 0 too.
                    if (!(ruled is int)) return rub.SafeValue;
                    if (rub.Structure.N4DS != null && !string.IsNullOrEmpty(rub.Structure.N4DS.Format))
                        return ((int)ruled).ToString(rub.Structure.N4DS.Format, System.Globalization.CultureInfo.InvariantCulture);

                    System.Text.StringBuilder sb = new System.Text.StringBuilder(((int)ruled).ToString("#0;-#0;0", System.Globalization.CultureInfo.InvariantCulture));
                    if (rub.Length.MinSpecified)
                        while (sb.Length < rub.Length.Min)
                            sb.Insert(0, '0');
                    return sb.ToString();
                case N4DS.Norme.NatureType.Date: // a date.
                    return ruled == null || string.IsNullOrEmpty(rub.SafeValue) || !(ruled is System.DateTime) ? rub.SafeValue :
                        (rub.Structure.N4DS != null && !string.IsNullOrEmpty(rub.Structure.N4DS.Format) ? ((System.DateTime)ruled).ToString(rub.Structure.N4DS.Format, System.Globalization.CultureInfo.InvariantCulture) :
                        ((System.DateTime)ruled).ToString("ddMMyyyy", System.Globalization.CultureInfo.InvariantCulture));
                case N4DS.Norme.NatureType.Time: // a time.
                    return ruled == null || string.IsNullOrEmpty(rub.SafeValue) || !(ruled is Tools.Time) ? rub.SafeValue : ((Tools.Time)ruled).ToString();
                default: throw new System.NotImplementedException();
            }
        }
#endregion // private static DeclarationValue
    }
    // class
}
// namespace
