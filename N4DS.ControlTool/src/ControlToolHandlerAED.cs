using System;
using System.Diagnostics;
using System.IO;
using N4DS.Database;
using N4DS.Database.Errors;
using N4DS.Norme;
using Rubrique = N4DS.Database.Rubrique;
using SousGroupe = N4DS.Database.SousGroupe;

using Path = System.IO.Path;
using Tools;
using System.Collections.Generic;




namespace N4DS.ControlTool
{
    class ControlToolHandlerAED : ControlToolHandler
    {
        internal ControlToolHandlerAED(ControlToolDescription tool)
            : base(tool)
        {
        }

        #region IControlToolHandler Members
        /// <summary>
        /// Returns false when the process cannot start or any exception is thrown. With exited null
        /// it waits for the program to finish. Otherwise it returns right after start, and exited
        /// is raised when the process ends.
        /// </summary>
        public override bool Run(string txtfile, string filebilan, string nature, string type, EventHandler exited)
        {
            if (String.IsNullOrEmpty(filebilan))
            {
                // With no report path given, the report goes to the temp folder:
                // "C:\data\decl.txt" gives "%TEMP%\decl_BILAN.csv".
                filebilan = Path.Combine(Path.GetTempPath(), Path.GetFileNameWithoutExtension(txtfile)) + "_BILAN.csv";
            }
            try
            {
                // Contourne une anomalie de l'AED quand le nom du dossier est composé de caractères nationaux...
                filebilan = Path.Combine(Win32Imports.GetShortPathName(Path.GetDirectoryName(filebilan)), Path.GetFileName(filebilan));

                Process processCtrl = new Process();
                processCtrl.StartInfo.FileName = Description.Path;
                // Builds a command line of the form "<short input path>" -rapport "<report path>"
                // -mode CSV, which asks for the CSV report that Analyze parses.
                processCtrl.StartInfo.Arguments = '"' + Win32Imports.GetShortPathName(txtfile) + "\" -rapport \"" + filebilan + "\" -mode CSV";
                processCtrl.StartInfo.WorkingDirectory = Path.GetTempPath();
                processCtrl.StartInfo.UseShellExecute = false;
                // Standard error is captured only in the waiting mode, because only that mode
                // reads it.
                processCtrl.StartInfo.RedirectStandardError = exited == null;
                processCtrl.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                processCtrl.StartInfo.CreateNoWindow = true;

                if (exited != null)
                {
                    processCtrl.EnableRaisingEvents = true;
                    processCtrl.Exited += exited;
                }

                if (!processCtrl.Start()) return false;

                if (exited == null)
                {
                    // Standard error is read to the end before WaitForExit. The child can then
                    // never block on a full pipe while this side waits for it to exit.
                    String errordetails = processCtrl.StandardError.ReadToEnd();
                    processCtrl.WaitForExit();

                    if (processCtrl.ExitCode < 0) return false;
                    // When the tool printed errors but wrote no report, that text becomes the
                    // report, so Analyze still has something to show.
                    if (!String.IsNullOrEmpty(errordetails) && !File.Exists(filebilan))
                        File.WriteAllText(filebilan, errordetails);

                    return true;
                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Returns null when the report is missing or unreadable. Otherwise it returns a list,
        /// possibly empty, of errors tied to fields from lineToRub.
        /// </summary>
        public override ControlToolsErrors Analyze(String filebilan, Dictionary<int, Rubrique> lineToRub)
        {
            if (!File.Exists(filebilan))
            {
                return null;
            }
            String content;
            try
            {
                content = File.ReadAllText(filebilan, System.Text.Encoding.GetEncoding("Windows-1252"));
            }
            catch (Exception)
            {
                return null;
            }

            IList<SousGroupe> lsousgrp = new List<SousGroupe>();
            // Maps each NIR to the first field found with that NIR, ignoring case. Anomalies
            // without a usable line number can then still be tied to the right employee.
            IDictionary<string, Rubrique> dictrubsal = new Dictionary<string, Rubrique>(StringComparer.CurrentCultureIgnoreCase);

            foreach (Rubrique rub in lineToRub.Values)
            {
                if (!lsousgrp.Contains(rub.Parent))
                {
                    lsousgrp.Add(rub.Parent);
                }

                if (!dictrubsal.ContainsKey(rub.NIR))
                {
                    dictrubsal.Add(rub.NIR, rub);
                }
            }

            {
                ControlToolsErrors list = new ControlToolsErrors();
                System.Text.RegularExpressions.Match match = System.Text.RegularExpressions.Regex.Match(content, "Exception inattendue\\b*(.*)");
                {
                    if (!match.Success)
                    {
                        CSVAED csvAEDData = new CSVAED(filebilan);
                        IEnumerable<CSVAED.Anomalie> anomalies = csvAEDData.Anomalies;

                        foreach (CSVAED.Anomalie anomalie in anomalies)
                        {
                            // The reported line number is the preferred link, because lineToRub
                            // maps file lines to their fields.
                            int line = anomalie.LineNumber;
                            
                            if (lineToRub.ContainsKey(line))
                            {
                                if (lineToRub.ContainsKey(line)) list.Add(Description, lineToRub[line], anomalie.Message);
                            }
                            else
                            {
                                string message = anomalie.Message;
                                #region message équivalant à MS_CODE_RETK du contrôle 8.2.2 fonctionnel
                                // A generic "mandatory field not filled" message is rewritten to
                                // name the field and its description. The period is added only
                                // when both Debut and Fin are present.
                                if(message.Equals("Rubrique obligatoire non renseignée"))
                                {
                                    if(anomalie.Debut != null && anomalie.Fin != null)
                                    {
                                        message = string.Format("Rubrique obligatoire {0} ({1}) non renseignée pour la période du {2} au {3}",
                                                    anomalie.Rubrique,anomalie.RubriqueDescription,
                                                    anomalie.Debut.Value.ToShortDateString(),
                                                    anomalie.Fin.Value.ToShortDateString());
                                    }
                                    else
                                    {
                                        message = string.Format("Rubrique obligatoire {0} ({1}) non renseignée",anomalie.Rubrique,anomalie.RubriqueDescription);
                                    }
                                }
                                #endregion


                                if (dictrubsal.ContainsKey(anomalie.NIR))
                                {
                                    list.Add(Description, dictrubsal[anomalie.NIR], message);
                                }
                                else if (lineToRub.ContainsKey(1))
                                {
                                    list.Add(Description, lineToRub[1], message);
                                }
                            }
                        }
                    }
                    else
                    {
                        if (lineToRub.ContainsKey(1)) list.Add(Description, lineToRub[1], match.Groups[1].ToString());
                    }

                    return list;
                }
            }
        }

        public override bool NeedJava
        {
            get
            {
                return true;
            } 
        }
        #endregion
    }
}
