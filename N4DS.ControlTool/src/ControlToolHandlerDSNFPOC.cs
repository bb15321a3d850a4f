/*
 * Reads an anomaly report from a validation tool and turns each anomaly into an error attached to
 * the data it concerns. Analyze parses the report file, uses each anomaly's line number to find
 * the rubric written on that line, and converts the anomaly with Convert. It then attaches the
 * error to the rubric itself, to an enclosing group found by ProcessGroupe, or to a fallback group
 * chosen by employee identifier. The handler also writes an extra REP_FPOC parameter holding the
 * folder it was built with.
 */
using System;
using System.Collections.Generic;
using N4DS.Norme;
using Rubrique = N4DS.Database.Rubrique;
using SousGroupe = N4DS.Database.SousGroupe;
using N4DS.Database;
using System.IO;
using N4DS.Database.Errors;

namespace N4DS.ControlTool
{
    class ControlToolHandlerDSNFPOC : ControlToolHandlerDADSUCtl
    {
        internal ControlToolHandlerDSNFPOC(ControlToolDescription tool, string folderFPOCPath) : base(tool) { FolderFPOCPath = folderFPOCPath; }

        /// <summary>
        /// Returns null, not an empty collection, when the parsed report exposes no anomaly list.
        /// Anomalies whose line number has no entry in lineToRub are dropped.
        /// </summary>
        public override ControlToolsErrors Analyze(string filebilan, Dictionary<int, Rubrique> lineToRub)
        {
            CSVDSNFPOC rapport = new CSVDSNFPOC(filebilan);
            IEnumerable<CSVDSNFPOC.Anomalie> anomalies = rapport.Anomalies;
            ControlToolsErrors errors = null;
            if (anomalies != null)
            {
                errors = new ControlToolsErrors();
                foreach (CSVDSNFPOC.Anomalie anomalie in anomalies)
                {
                    int key = anomalie.LineNumber;
                    if (lineToRub.ContainsKey(key))
                    {
                        // Length <= 1 together with Array.Exists means exactly one heading code,
                        // equal to the code of the rubric on that line, so the error goes straight
                        // onto that rubric.
                        if (anomalie.HeadingCodes.Length <= 1 && Array.Exists(anomalie.HeadingCodes, code => code == lineToRub[key].Code))
                            errors.Add(Description, lineToRub[key], Convert(anomalie));
                        else
                        {
                            bool _new_errors_ = false;
                            // Each heading code is tried in turn, first from the group of the
                            // anomaly's line and then from the group of the previous line, and the
                            // loop stops at the first code that gets an error attached.
                            foreach (string code in anomalie.HeadingCodes)
                            {
                                // With more than one heading code, a match is attached to the
                                // group rather than to the rubric found inside it.
                                if (ProcessGroupe(errors, lineToRub[key].Parent, code, Convert(anomalie), anomalie.HeadingCodes.Length > 1))
                                {
                                    _new_errors_ = true;
                                    break;
                                }
                                else if (lineToRub.ContainsKey(key - 1))
                                {
                                    if (ProcessGroupe(errors, lineToRub[key - 1].Parent, code, Convert(anomalie), anomalie.HeadingCodes.Length > 1))
                                    {
                                        _new_errors_ = true;
                                        break;
                                    }
                                    // Runs only when neither line's group matched this code and
                                    // the previous line exists. It picks the employee group whose
                                    // Matricule or, failing that, NIR matches the anomaly, then
                                    // falls back through both lines' employee and company groups
                                    // to the file's first subgroup.
                                    SousGroupe grp = null;
                                    if (!string.IsNullOrEmpty(anomalie.Matricule))
                                    {
                                        if (anomalie.Matricule == lineToRub[key].Matricule) grp = lineToRub[key].Employe;
                                        else if (anomalie.Matricule == lineToRub[key - 1].Matricule) grp = lineToRub[key - 1].Employe;
                                    }
                                    else if (!string.IsNullOrEmpty(anomalie.NIR))
                                    {
                                        if (anomalie.NIR == lineToRub[key].NIR) grp = lineToRub[key].Employe;
                                        else if (anomalie.NIR == lineToRub[key - 1].NIR) grp = lineToRub[key - 1].Employe;
                                    }
                                    if (grp == null) grp = lineToRub[key].Employe;
                                    if (grp == null) grp = lineToRub[key - 1].Employe;
                                    if (grp == null) grp = lineToRub[key].Entreprise;
                                    if (grp == null) grp = lineToRub[key - 1].Entreprise;
                                    if (grp == null) grp = lineToRub[key].Fichier.SousGroupes[0];
                                    if (grp != null)
                                    {
                                        errors.Add(Description, grp, Convert(anomalie));
                                        _new_errors_ = true;
                                        break;
                                    }
                                }
                            }
                            // Used only when nothing was attached. A single heading code that is a
                            // prefix of the rubric's code still lands on the rubric, so a code
                            // "AB" with rubric "ABC" attaches to "ABC".
                            if (!_new_errors_ && anomalie.HeadingCodes.Length <= 1 && Array.Exists(anomalie.HeadingCodes, (code) => lineToRub[key].Code.StartsWith(code)))
                            {
                                errors.Add(Description, lineToRub[key], Convert(anomalie));
                            }
                        }
                    }
                }
            }
            return errors;
        }
        private ControlToolError Convert(CSVDSNFPOC.Anomalie anomalie)
        {
            // Any level outside the four handled cases throws NotImplementedException, which
            // aborts the whole Analyze call.
            ControlToolError err = new ControlToolError();
            switch (anomalie.Level)
            {
                case CSVDSNFPOC.Anomalie.LevelType.ErrorFPOC: err.Severity = MessageType.ErrorFPOC; break;
                case CSVDSNFPOC.Anomalie.LevelType.WarningFPOC: err.Severity = MessageType.WarningFPOC; break;
                case CSVDSNFPOC.Anomalie.LevelType.ErrorDSN: err.Severity = MessageType.Error; break;
                case CSVDSNFPOC.Anomalie.LevelType.WarningDSN: err.Severity = MessageType.Warning; break;
                default: throw new NotImplementedException();
            }
            err.Message = anomalie.Message;
            return err;
        }
        /// <summary>
        /// Walks from grp up through its ancestors until it reaches a group whose Code equals code.
        /// At each level it searches the group's subtree for a rubric with that code. It stops when
        /// the parent's NIR differs from the starting group's NIR, so an anomaly is never attached
        /// to a different person's data. It returns true only when an error was added.
        /// </summary>
        private bool ProcessGroupe(ControlToolsErrors errors, SousGroupe grp, string code, ControlToolError anomalie, bool forceGroupe)
        {
            string nir = grp.NIR;
            while (grp != null && grp.Code != code)
            {
                Rubrique rub = grp.GetRubriqueRecursive(code);
                if (rub != null)
                {
                    if (forceGroupe) errors.Add(Description, grp, anomalie);
                    else errors.Add(Description, rub, anomalie);
                    return true;
                }
                else if (grp.Parent != null && !string.Equals(grp.Parent.NIR, nir))
                {
                    errors.Add(Description, grp, anomalie);
                    return true;
                }
                else grp = grp.Parent;
            }
            if (grp != null && grp.Code == code)
            {
                errors.Add(Description, grp, anomalie);
                return true;
            }
            else return false;
        }

        protected override string ParamPathHeader
        {
            get
            {
                return "DSN";
            }
        }
        /// <summary>
        /// Writes the base parameters first and appends the FPOC folder as its own line after them.
        /// </summary>
        protected override void AddMoreParam(TextWriter writer)
        {
            base.AddMoreParam(writer);
            writer.WriteLine(string.Format("REP_FPOC={0}", FolderFPOCPath));
        }
    }
}
