/*
 * Runs external or online checkers over a declaration file and maps the anomalies they report back
 * onto the tree of groups and rubriques built from that file. Alloc picks the concrete handler
 * from the tool's type. A caller runs Run to produce a CSV report (bilan), then passes that report
 * to Analyze with a map from file line numbers to rubriques. The DADSUCtl handler writes a
 * parameter file and starts a local executable; the FPOC cloud handler inherits from it but
 * uploads the file and the folder's FPOC files to a web API instead. Update status, version and
 * writable-directory checks are cached per handler until ResetPropertiesCaches clears them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;
using Privivan.Cloud.Proxy.Contracts.BudgetInsight.OL;
using Privivan.Cloud.Proxy.Contracts.Payroll;
using Privivan.Cloud.Proxy.OLClient;
using N4DS.Database;
using N4DS.Database.Errors;
using N4DS.Norme;
using Rubrique = N4DS.Database.Rubrique;
using SousGroupe = N4DS.Database.SousGroupe;
using Architecture = Tools.Platform.Architecture;

namespace N4DS.ControlTool
{
    public abstract class ControlToolHandler : IControlToolHandler
    {
        /// <summary>
        /// Factory keyed only on tool.Type. Only the two cloud handlers use appVersion, licence,
        /// webKey, salesrange and dbID; DSNVAL uses norme and the two FPOC handlers use
        /// folderPathFPOC. Any type not listed throws NotImplementedException.
        /// </summary>
        public static IControlToolHandler Alloc(ControlToolDescription tool, string appVersion, Norme.Norme norme,
                                                int? licence, string webKey, int? salesrange, Guid? dbID, string folderPathFPOC)
        {
            switch (tool.Type)
            {
                case ControlToolType.DADSU:
                    return new ControlToolHandlerDADSUCtl(tool);
                case ControlToolType.DSN:
                    return new ControlToolHandlerDSNCtl(tool);
                case ControlToolType.AED:
                    return new ControlToolHandlerAED(tool);
                case ControlToolType.DSNVAL:
                    return new ControlToolHandlerDSNVAL(tool, norme);
                case ControlToolType.DSNCloud:
                    return new ControlToolHandlerDSNCloud(tool, appVersion, norme, licence, webKey, salesrange, dbID);
                case ControlToolType.DSNFPOC:
                    return new ControlToolHandlerDSNFPOC(tool, folderPathFPOC);
                case ControlToolType.DSNFPOCCloud:
                    return new ControlToolHandlerDSNFPOCCloud(tool, appVersion, norme, licence, webKey, salesrange, dbID, folderPathFPOC);
                default:
                    throw new NotImplementedException("Outil de contrôle non supporté");
            }
        }
        protected ControlToolHandler(ControlToolDescription tool)
        {
            Description = tool;
        }
        public ControlToolDescription Description { get; private set; }
        /// <summary>
        /// Set by the FPOC cloud constructor and read by that handler when it collects the FPOC
        /// files to upload.
        /// </summary>
        public string FolderFPOCPath { get; set; }
        #region Configuration de l'outil de contrôle
        /// <summary>
        /// With exited null the DADSUCtl handler waits for the tool to finish; with a handler it
        /// returns once the process starts and exited fires later. The FPOC cloud handler always
        /// works synchronously and calls exited itself before returning.
        /// </summary>
        public abstract bool Run(string txtfile, string filebilan, string nature, string type, EventHandler exited);
        /// <summary>
        /// lineToRub maps a line number of the checked text file to the rubrique read from that
        /// line; anomalies on lines missing from it are dropped.
        /// </summary>
        public abstract ControlToolsErrors Analyze(string filebilan, Dictionary<int, Rubrique> lineToRub);
        /// <summary>
        /// Returns false when no writable directory is required or the tool file is absent.
        /// Otherwise it probes the tool's directory by creating and deleting an empty file; any
        /// exception means the directory counts as not writable.
        /// </summary>
        public bool HasBadWritableDir
        {
            get
            {
                if (!NeedWritableInstallationDir)
                    return false;
                if (!File.Exists(Description.Path))
                    return false;
                // The probe file sits next to the tool executable, because that directory is the
                // one that must accept writes.
                string writeTest = Path.Combine(Path.GetDirectoryName(Description.Path), "privivan.test");
                try
                {
                    File.WriteAllBytes(writeTest, new byte[] {});
                    File.Delete(writeTest);
                    _hasBadWritableDir = false;
                }
                catch (Exception)
                {
                    _hasBadWritableDir = true;
                }
                return _hasBadWritableDir.Value;
            }
        }
        private bool? _hasBadWritableDir;
        /// <summary>
        /// Clears the writable-directory result only for tools that need a writable directory;
        /// others are pinned to false.
        /// </summary>
        public virtual void ResetPropertiesCaches()
        {
            if (NeedWritableInstallationDir)
                _hasBadWritableDir = null;
            else
                _hasBadWritableDir = false;
        }
        #endregion Configuration de l'outil de contrôle
        #region Exécution de l'outil de contrôle
        /// <summary>
        /// Example: txtfile "C:\work\decl.txt" gives "&lt;temp&gt;\decl_BILAN.csv".
        /// </summary>
        public virtual string GetDefaultBilanPath(string txtfile)
        {
            return Path.Combine(Path.GetTempPath(), Path.GetFileNameWithoutExtension(txtfile) + "_BILAN.csv");
        }
        /// <summary>
        /// Synchronous shortcut: passing no exited handler makes the DADSUCtl handler wait for the
        /// process.
        /// </summary>
        public bool Run(string txtfile, string filebilan, string nature, string type)
        {
            return Run(txtfile, filebilan, nature, type, null);
        }
        #endregion Exécution de l'outil de contrôle
        #region Gestion des téléchargements
        /// <summary>
        /// Opens the download URL with the shell's default handler rather than downloading it here;
        /// does nothing when the tool cannot be downloaded.
        /// </summary>
        public void Download()
        {
            if (Description.CanBeDownloaded)
            {
                Process pi = new Process
                                        {
                                            StartInfo =
                                                {
                                                    FileName = Description.URLs.Download,
                                                    UseShellExecute = true
                                                }
                                        };
                // Mono's shell execute gives up before it reaches xdg-open, so there xdg-open is named.
                if (Type.GetType("Mono.Runtime") != null)
                {
                    pi.StartInfo.FileName = "xdg-open";
                    pi.StartInfo.Arguments = "\"" + Description.URLs.Download + "\"";
                }
                pi.Start();
            }
        }
        #endregion Gestion des téléchargements
        #region Propriétés dynamiques
        public virtual bool NeedJava
        {
            get { return false; }
        }
        public virtual bool DistinctVersionByArchitecture
        {
            get { return false; }
        }
        /// <summary>
        /// A blank path means the user never configured the tool, which is reported as NotSet
        /// rather than NotFound.
        /// </summary>
        public virtual InstallationStatus Installation
        {
            get
            {
                if (string.IsNullOrWhiteSpace(Description.Path))
                    return InstallationStatus.NotSet;
                if (Description.IsFound)
                    return InstallationStatus.Installed;
                return InstallationStatus.NotFound;
            }
        }
        public virtual Architecture InstalledArchitecture
        {
            get { return Architecture.MSIL; }
        }
        public virtual bool NeedWritableInstallationDir
        {
            get { return false; }
        }
        public virtual UpToDateStatus NeedUpdate
        {
            get { return UpToDateStatus.NotKnown; }
        }
        public virtual bool CanAutoUpdate
        {
            get { return false; }
        }
        /// <summary>
        /// True only when a download exists and the version check positively reported an older
        /// install; NotKnown never counts as an update.
        /// </summary>
        public virtual bool HasDownloadableUpdate
        {
            get { return Description.CanBeDownloaded && NeedUpdate == UpToDateStatus.No; }
        }
        /// <summary>
        /// Reads ProductVersion from the file's version resource. An empty path gives null, and a
        /// missing file gives a display string instead of an exception.
        /// </summary>
        public virtual string Version
        {
            get
            {
                try
                {
                    if (!string.IsNullOrEmpty(Description.Path))
                    {
                        FileVersionInfo info = FileVersionInfo.GetVersionInfo(Description.Path);
                        return info.ProductVersion;
                    }
                    return null;
                }
                catch (FileNotFoundException)
                {
                    return "<Fichier non trouvé>";
                }
            }
        }
        public virtual void Update()
        {
        }
        #endregion Propriétés dynamiques
    }

    /// <summary>
    /// Drives a local checker executable through a parameter file, compares its installed version
    /// with one scraped from a web page, and maps its CSV anomalies onto rubriques.
    /// </summary>
    class ControlToolHandlerDADSUCtl : ControlToolHandler
    {
        /// <summary>
        /// Null means not fetched yet; 0 means no usable downloadable version, and is cached so the
        /// web page is not requested again until the caches are reset.
        /// </summary>
        private int? _DownloadableVersion = null;
        internal ControlToolHandlerDADSUCtl(ControlToolDescription tool)
            : base(tool)
        {
        }

        private UpToDateStatus _upToDate { get; set; }
        /// <summary>
        /// Caches Yes or No once decided. Example: installed "1.2.3" becomes 123; downloadable 124
        /// gives No, downloadable 123 gives Yes. When the downloadable version is 0 the status
        /// stays NotKnown.
        /// </summary>
        public override UpToDateStatus NeedUpdate
        {
            get
            {
                if (_upToDate == UpToDateStatus.NotKnown)
                {
                    // No configured path means nothing to update, so it reports up to date.
                    if (string.IsNullOrWhiteSpace(Description.Path))
                    {
                        _upToDate = UpToDateStatus.Yes; 
                        return _upToDate;
                    }

                    var downloadableVersion = this.DownloadableVersion;
                    if (downloadableVersion != 0)
                    {
                        var installedVersion = this.InstalledVersion;
                        // An unreadable or missing installed version is treated as up to date
                        // rather than prompting a download.
                        if (installedVersion == 0)
                        {
                            _upToDate = UpToDateStatus.Yes; 
                            return _upToDate;
                        }
                        else if (installedVersion < downloadableVersion)
                        {
                            _upToDate = UpToDateStatus.No; 
                            return _upToDate;
                        }
                        else
                        {
                            _upToDate = UpToDateStatus.Yes;
                            return _upToDate;
                        }
                    }
                }
                return _upToDate;
            }
        }
        private int InstalledVersion
        {
            get
            {
                if (!Description.IsFound)
                    return 0;
                string str = Tools.AppVersion.Get(Description.Path);
                if (string.IsNullOrEmpty(str))
                    return 0;
                // Dots are removed and the digits read as one integer, so "2.10.1" gives 2101; a
                // version string with other characters makes int.Parse throw.
                str = str.Replace(".", string.Empty);
                return int.Parse(str);
            }
        }
        private int DownloadableVersion
        {
            get
            {
                if (_DownloadableVersion.HasValue)
                    return _DownloadableVersion.Value;
                // Missing URL or pattern returns 0 without caching, so later calls check the
                // configuration again.
                if (Description.URLs == null || Description.URLs.Version == null || string.IsNullOrEmpty(Description.URLs.Version.URL) || string.IsNullOrEmpty(Description.URLs.Version.RegExp))
                    return 0;
                try
                {
                    WebRequest req = WebRequest.Create(Description.URLs.Version.URL);
                    // The request gives up after 3000 ms, uses the default credentials on the
                    // proxy and bypasses HTTP caches so a fresh page is read.
                    req.Timeout = 3000;
                    req.Proxy.Credentials = CredentialCache.DefaultCredentials;
                    req.CachePolicy = new System.Net.Cache.RequestCachePolicy(System.Net.Cache.RequestCacheLevel.NoCacheNoStore);
                    using (HttpWebResponse httpResponse = (HttpWebResponse)req.GetResponse())
                    {
                        if (httpResponse.StatusCode != HttpStatusCode.OK)
                        {
                            return (_DownloadableVersion = 0).Value;
                        }
                        using (Stream responseStream = httpResponse.GetResponseStream())
                        {
                            using (StreamReader reader = new StreamReader(responseStream))
                            {
                                string content = reader.ReadToEnd();
                                // The pattern's first capture group must hold the version as plain
                                // digits; it is read with int.Parse.
                                var m = Regex.Match(content, Description.URLs.Version.RegExp);
                                if (m.Success)
                                {
                                    _DownloadableVersion = int.Parse(m.Groups[1].Value);
                                    return _DownloadableVersion.Value;
                                }
                                else
                                {
                                    return (_DownloadableVersion = 0).Value;
                                }
                            }
                        }
                    }
                }
                catch (SecurityException)
                {
                    return (_DownloadableVersion= 0).Value;
                }
                catch (WebException)
                {
                    return (_DownloadableVersion= 0).Value;
                }
                catch (IOException)
                {
                    return (_DownloadableVersion = 0).Value;
                }
            }
        }
        /// <summary>
        /// Clearing both caches makes the next NeedUpdate read re-fetch the web page and re-read
        /// the installed version.
        /// </summary>
        public override void ResetPropertiesCaches()
        {
            base.ResetPropertiesCaches();
            _upToDate = UpToDateStatus.NotKnown;
            _DownloadableVersion = null;
        }

        /// <summary>
        /// Writes a key=value parameter file in Windows-1252 and passes it to the executable. Only
        /// the directory of filebilan reaches the tool, as REP_BILAN, with CSV output on and XML
        /// off.
        /// </summary>
        public override bool Run(string txtfile, string filebilan, string nature, string type, EventHandler exited)
        {
            // Same default as GetDefaultBilanPath: the input's file name plus "_BILAN.csv" in the
            // temp folder.
            if (string.IsNullOrEmpty(filebilan))
            {
                filebilan = Path.Combine(Path.GetTempPath(), Path.GetFileNameWithoutExtension(txtfile)) + "_BILAN.csv";
            }
            string paramfile = Path.GetTempFileName();
            using (TextWriter writer = new StreamWriter(paramfile, false, Encoding.GetEncoding("Windows-1252")))
            {
                if (!string.IsNullOrEmpty(txtfile))
                {
                    writer.WriteLine(string.Format("{0}={1}", ParamPathHeader, txtfile));
                }
                // A trailing backslash is trimmed, so "C:\out\" is written as "C:\out".
                writer.WriteLine(string.Format("REP_BILAN={0}", Path.GetDirectoryName(filebilan).TrimEnd(new[] { '\\' })));
                writer.WriteLine(string.Format("BILAN_CSV={0}", 1));
                writer.WriteLine(string.Format("BILAN_XML={0}", 0));
                // Each key line is written only when the description holds a non-empty value.
                if (!string.IsNullOrEmpty(Description.CleSiren))
                    writer.WriteLine(string.Format("CTL_CLE_SIREN={0}", Description.CleSiren));
                if (!string.IsNullOrEmpty(Description.CleRaison))
                    writer.WriteLine(string.Format("CTL_CLE_RAISON={0}", Description.CleRaison));
                if (!string.IsNullOrEmpty(Description.CleID))
                    writer.WriteLine(string.Format("CTL_CLE_ID={0}", Description.CleID));
                // Hook for subclasses to append extra parameter lines before the file is closed.
                AddMoreParam(writer);
            }

            {
                var running = RunDADSUCTL(paramfile, exited);
                // When running asynchronously the process may still be reading the parameter file,
                // so it is deleted only after a synchronous run.
                if (exited == null)
                {
                    File.Delete(paramfile);
                }
                return running;
            }
            
        }

        /// <summary>
        /// Returns null when the CSV yields no anomaly list, and an empty collection when the list
        /// is empty. Each anomaly is attached to the most specific node that can be matched, trying
        /// the reported line, then the line before it, then a chain of fallback groups.
        /// </summary>
        public override ControlToolsErrors Analyze(string filebilan, Dictionary<int, Rubrique> lineToRub)
        {
            CSVDADSUCTL csv = new CSVDADSUCTL(filebilan);
            var pAnomalies = csv.Anomalies;
            ControlToolsErrors errors = null;
            if (pAnomalies != null)
            {
                errors = new ControlToolsErrors();
                foreach (var anomalie in pAnomalies)
                {
                    var line = anomalie.LineNumber;
                    // An anomaly on a line with no rubrique has nowhere to be shown and is
                    // skipped.
                    if (!lineToRub.ContainsKey(line))
                    {
                        // Impossible à montrer cette erreur...
                        continue;
                    }
                    var rub = lineToRub[line];

                    // Exact match: the anomaly names exactly one code and it is the code of the
                    // rubrique on its line. An anomaly with no codes fails this, never enters the
                    // loop below and fails the prefix test, so it is not added.
                    if (anomalie.HeadingCodes.Length <= 1 && Array.Exists(anomalie.HeadingCodes, code => code == rub.Code))
                    {
                        errors.Add(Description, rub, Convert(anomalie));
                        continue;
                    }
                    bool found = false;
                    foreach (string code in anomalie.HeadingCodes)
                    {
                        // With several codes the anomaly concerns a block, so it is attached to a
                        // group instead of a single rubrique.
                        bool forceGroupe = anomalie.HeadingCodes.Length > 1;
                        // Searches upward from the rubrique's group; stops at the first code that
                        // can be placed.
                        if (ProcessGroupe(errors, rub.Parent, code, Convert(anomalie), forceGroupe))
                        {
                            found = true;
                            break;
                        }

                        // Nous n'avons pas réussi à mapper la rubrique originelle à la ou les rubrique(s)
                        // en anomalie. Il se peut que le mapping ait raté d'une ligne, ce qui arrive pour les messages
                        // de contrôle à fil de l'eau (bug spécifique du contrôle DSN pour CYGNE V1), ou si la ou les
                        // rubrique(s) en anomalie n'existe(nt) pas.
                        
                        if (lineToRub.ContainsKey(line - 1))
                        {
                            // Nous tentons avec la rubrique avant...
                            var previousRub = lineToRub[line - 1];
                            // Same search started from the group of the rubrique on the previous
                            // line.
                            if (ProcessGroupe(errors, previousRub.Parent, code, Convert(anomalie), forceGroupe))
                            {
                                found = true;
                                break;
                            }

                            // Si ça n'a pas marché non plus, c'est qu'il y a une incohérence dans la liste des anomalies tierce somewhere…
                            SousGroupe grp = null;
                            // Matricule takes precedence over NIR; either picks the employee group
                            // of whichever of the two rubriques carries the same identifier.
                            if (!string.IsNullOrEmpty(anomalie.Matricule))
                            {
                                if (anomalie.Matricule == rub.Matricule)
                                    grp = rub.Employe;
                                else if (anomalie.Matricule == previousRub.Matricule)
                                    grp = previousRub.Employe;
                            }
                            else if (!string.IsNullOrEmpty(anomalie.NIR))
                            {
                                if (anomalie.NIR == rub.NIR)
                                    grp = rub.Employe;
                                else if (anomalie.NIR == previousRub.NIR)
                                    grp = previousRub.Employe;
                            }
                            // Fallback order: current then previous employee, current then
                            // previous enterprise, and finally the file's first subgroup.
                            if (grp == null)
                                grp = rub.Employe;
                            if (grp == null)
                                grp = previousRub.Employe;
                            if (grp == null)
                                grp = rub.Entreprise;
                            if (grp == null)
                                grp = previousRub.Entreprise;
                            if (grp == null)
                                grp = rub.Fichier.SousGroupes[0];
                            if (grp != null)
                            {
                                errors.Add(Description, grp, Convert(anomalie));
                                found = true;
                            }
                        }
                    }
                    // Last resort for a single code that is a prefix of the line's code, e.g. code
                    // "A.01" against rubrique "A.01.003".
                    if (!found && anomalie.HeadingCodes.Length <= 1 && Array.Exists(anomalie.HeadingCodes, code => rub.Code.StartsWith(code)))
                    {
                        errors.Add(Description, rub, Convert(anomalie));
                    }
                }
            }
            return errors;
        }

        /// <summary>
        /// Maps the checker's three levels to message severities; any other level throws
        /// NotImplementedException.
        /// </summary>
        ControlToolError Convert(CSVDADSUCTL.Anomalie anomalie)
        {
            var error = new ControlToolError();
            switch (anomalie.Level)
            {
                case CSVDADSUCTL.Anomalie.LevelType.Error:
                    error.Severity = MessageType.Error;
                    break;
                case CSVDADSUCTL.Anomalie.LevelType.Warning:
                    error.Severity = MessageType.Warning;
                    break;
                case CSVDADSUCTL.Anomalie.LevelType.Information:
                    error.Severity = MessageType.Information;
                    break;
                default:
                    throw new NotImplementedException();
            }
            error.Message = anomalie.Message;
            return error;
        }
        /// <summary>
        /// Climbs from grp toward the root. Example: G2 (NIR X) under G1 (NIR X) under root R (NIR
        /// null), code absent everywhere: G2 fails, G1 has the same NIR so the climb goes on, R's
        /// NIR differs so the anomaly goes on G1. Returns false only after climbing past the root.
        /// </summary>
        bool ProcessGroupe(ControlToolsErrors errors, SousGroupe grp, string code, ControlToolError anomalie, bool forceGroupe)
        {
            // grp must be non-null here, since its NIR is read before the loop's null check. This
            // NIR marks the person the search must stay within.
            string currentNIR = grp.NIR;
            while (grp != null && grp.Code != code)
            {
                Rubrique pRub = grp.GetRubriqueRecursive(code);
                if (pRub != null)
                {
                    if (forceGroupe)
                        errors.Add(Description, grp, anomalie);
                    else
                        errors.Add(Description, pRub, anomalie);
                    return true;
                }
                // Reaching a parent with another NIR would leave the current person's subtree, so
                // the anomaly stays on the current group.
                if (grp.Parent != null && !string.Equals(grp.Parent.NIR, currentNIR))
                {
                    errors.Add(Description, grp, anomalie);
                    return true;
                }
                grp = grp.Parent;
            }
            // The loop also ends on a group whose own code matches, and that group takes the
            // anomaly.
            if (grp != null && grp.Code == code)
            {
                errors.Add(Description, grp, anomalie);
                return true;
            }

            return false;
        }


        #region Gestion du contrôle par l'outil DADSUCtl

        /// <summary>
        /// Returns false if the process cannot be started or anything throws. Synchronous runs
        /// succeed when the exit code is below 30; asynchronous runs report success as soon as the
        /// process starts.
        /// </summary>
        bool RunDADSUCTL(string paramfile, EventHandler exited)
        {
            try
            {
                Process p = new Process();
                p.StartInfo.FileName = Description.Path;
                // The parameter file path is quoted so paths with spaces reach the tool as one
                // argument.
                p.StartInfo.Arguments = "/CTLP \"" + paramfile + '"';
                p.StartInfo.WorkingDirectory = Path.GetDirectoryName(p.StartInfo.FileName);
                // Exited only fires when EnableRaisingEvents is set, so both are set together.
                if (exited != null)
                {
                    p.EnableRaisingEvents = true;
                    p.Exited += exited;
                }
                if (!p.Start())
                    return false;
                if (exited == null)
                {
                    p.WaitForExit();
                    return p.ExitCode < 30;
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Key naming the input file in the parameter file; subclasses can change it.
        /// </summary>
        protected virtual string ParamPathHeader
        {
            get { return "DADSU"; }
        } 
        protected virtual void AddMoreParam(TextWriter writer)
        { }
        #endregion Gestion du contrôle par l'outil DADSUCtl
    }

    /// <summary>
    /// Sends a declaration and the FPOC files of a folder to a remote payroll API and maps the
    /// returned CSV report. Update checks come from the DADSUCtl base; running and analysis are
    /// replaced.
    /// </summary>
    class ControlToolHandlerDSNFPOCCloud : ControlToolHandlerDADSUCtl
    {
        private Uri _APIURL = null;
        private string _Norme = null;
        private int? _Licence = null;
        private string _WebKey = null;
        private int? _SalesRange = null;
        private Guid? _DBID = null;
        /// <summary>
        /// Indexed by the salesrange number from 0 to 7; a value outside this range leaves the
        /// credential's software identifier unset.
        /// </summary>
        private Guid[] SalesRanges = new Guid[] {
            new Guid("{00000000-0000-0000-0000-000000000001}"),
            new Guid("{00000000-0000-0000-0000-000000000002}"),
            new Guid("{00000000-0000-0000-0000-000000000003}"),
            new Guid("{00000000-0000-0000-0000-000000000004}"),
            new Guid("{00000000-0000-0000-0000-000000000005}"),
            new Guid("{00000000-0000-0000-0000-000000000006}"),
            new Guid("{00000000-0000-0000-0000-000000000007}"),
            new Guid("{00000000-0000-0000-0000-000000000008}")
        };
        private string _AppVersion = null;

        /// <summary>
        /// Only the four DSN members are used here, and they are sent by member name through
        /// ToString, e.g. "DSN_Mensuelle", not by numeric value.
        /// </summary>
        public enum DeclarationMessage : byte
        {
            #region declaration_DADSU
            DADSU_Complete = 1,
            DADSU_TDS = 2,
            DADSU_Honoraires = 12,
            DADSU_IRC = 7,
            DADSU_IPMutuellesAssurances = 8,
            DADSU_BTP = 4,
            DADSU_MSA = 13,
            #endregion declaration_DADSU

            #region declaration_DNAC
            DNAC_Legacy = 10,
            DNAC_AEDemat = 15,
            #endregion declaration_DNAC

            #region declaration_DSN
            DSN_Reprise = 250,
            Signalement_Reprise = 251,
            Signalement_Arret = 252,
            Signalement_FinContrat = 253,
            DSN_Mensuelle = 254,
            #endregion declaration_DSN

            #region declaration_mixte
            DS_MSA = 255
            #endregion declaration_mixte
        }

        /// <summary>
        /// The cloud URL is parsed here, so an invalid URL fails at construction. norme must be
        /// non-null because its name is read.
        /// </summary>
        internal ControlToolHandlerDSNFPOCCloud(ControlToolDescription tool, string appVersion, Norme.Norme norme, int? licence, string webKey, int? salesrange, Guid? dbid, string folderFPOCPath)
            : base(tool)
        {
            _APIURL = new Uri(tool.URLs.Cloud);
            _Norme = norme.Nom;
            _WebKey = webKey;
            _SalesRange = salesrange;
            _Licence = licence;
            _DBID = dbid;
            _AppVersion = appVersion;
            FolderFPOCPath = folderFPOCPath;
        }

        public override string GetDefaultBilanPath(string txtfile)
        {
            return Path.Combine(Path.GetTempPath(), Path.GetFileNameWithoutExtension(txtfile) + "_BILAN.csv");
        }
        
        /// <summary>
        /// All failures before the API answers end in errorMessage. That message is written as the
        /// report and true is returned, so Analyze shows it; a report with status other than Ok
        /// returns false and writes nothing.
        /// </summary>
        public override bool Run(string txtfile, string filebilan, string nature, string type, EventHandler exited)
        {
            string errorMessage = null;
            // Licence, web key and folder id are all needed for the credentials; without them no
            // request is made.
            if (!_Licence.HasValue || string.IsNullOrWhiteSpace(_WebKey) || !_DBID.HasValue)
            {
                errorMessage = "Les informations de licence et de dossier doivent être renseignées";
            }
            else
            {
                try
                {
                    // The whole declaration is read into memory and uploaded from a MemoryStream.
                    byte[] data = File.ReadAllBytes(txtfile);
                    using (MemoryStream stream = new MemoryStream(data))
                    {
                        OLCredentials credential = new OLCredentials
                        {
                            Licence = (ulong)_Licence.Value,
                            WebKey = _WebKey,
                            Version = _AppVersion,
                            FolderGuid = _DBID.Value
                        };
                        if (_SalesRange.HasValue && _SalesRange.Value >= 0 && _SalesRange.Value < SalesRanges.Length)
                        {
                            credential.SoftwareGuid = SalesRanges[_SalesRange.Value];
                        }
                        var apiClient = new ProxiedPayrollApiClient(credential, _APIURL.AbsoluteUri);
                        // A failed or throwing ping stops here before any validation request is
                        // sent.
                        if (!ServerConnected(apiClient))
                        {
                            errorMessage = "Le serveur de contrôle n'a pas pu être contacté !";
                        }
                        else
                        {
                            // Natures "01", "02", "04" and "05" become enum names; any other
                            // value, e.g. "03", is sent unchanged.
                            string natureDSN = nature;
                            switch (nature)
                            {
                                case "01":
                                    natureDSN = DeclarationMessage.DSN_Mensuelle.ToString();
                                    break;
                                case "02":
                                    natureDSN = DeclarationMessage.Signalement_FinContrat.ToString();
                                    break;
                                case "04":
                                    natureDSN = DeclarationMessage.Signalement_Arret.ToString();
                                    break;
                                case "05":
                                    natureDSN = DeclarationMessage.Signalement_Reprise.ToString();
                                    break;
                            }
                            // The FPOC files are read from FolderFPOCPath during this call; a null
                            // or missing folder throws and ends in the caught message.
                            FpocDsnReportDto result = apiClient.ValidateFpocDsn(stream, GetAllFPOCfile(), Path.GetFileName(txtfile), natureDSN, type, _Norme);
                            if (result.Status == DsnReportStatus.Ok)
                            {
                                // The report bytes overwrite filebilan. exited runs on the calling
                                // thread before Run returns.
                                File.WriteAllBytes(filebilan, result.ReportCsvContent.GetData());
                                if (exited != null)
                                    exited(this, new EventArgs());
                                return true;
                            }
                            else
                            {
                                if (exited != null)
                                    exited(this, new EventArgs());
                                return false;
                            }
                        }
                    }
                }
                catch (Exception exc)
                {
                    errorMessage = exc.Message;
                }
            }
            // An existing report is left intact; the error text is written only when no report
            // file exists yet, in Windows-1252 like the DADSUCtl parameter file.
            if (!string.IsNullOrEmpty(errorMessage) && !File.Exists(filebilan))
            {
                File.WriteAllText(filebilan, errorMessage, Encoding.GetEncoding("Windows-1252"));
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns null unless both the anomaly list and the run-error list are read. Otherwise
        /// follows the same matching as the DADSUCtl handler, using this class's Convert and
        /// ProcessGroupe, since the base class's are private.
        /// </summary>
        public override ControlToolsErrors Analyze(string filebilan, Dictionary<int, Rubrique> lineToRub)
        {
            CSVDSNFPOC csv = new CSVDSNFPOC(filebilan);
            var pAnomalies = csv.Anomalies;
            var pRunErrors = csv.RunErrors;
            ControlToolsErrors errors = null;
            if (pAnomalies != null && pRunErrors != null)
            {
                errors = new ControlToolsErrors();
                if (lineToRub.ContainsKey(1))
                { //run errors are always at the root of the XCad tree
                    foreach (var runerror in pRunErrors)
                    {
                        errors.Add(Description, lineToRub[1].Parent, runerror.Message);
                    }
                }
                    
                foreach (var anomalie in pAnomalies)
                {
                    var line = anomalie.LineNumber;
                    if (!lineToRub.ContainsKey(line))
                    {
                        // Impossible à montrer cette erreur...
                        continue;
                    }
                    var rub = lineToRub[line];

                    // Exact match on a single code, as in the base handler; an anomaly with no
                    // codes is never added.
                    if (anomalie.HeadingCodes.Length <= 1 && Array.Exists(anomalie.HeadingCodes, code => code == rub.Code))
                    {
                        errors.Add(Description, rub, Convert(anomalie));
                        continue;
                    }
                    bool found = false;
                    // Several codes make the anomaly attach to a group rather than a rubrique.
                    foreach (string code in anomalie.HeadingCodes)
                    {
                        bool forceGroupe = anomalie.HeadingCodes.Length > 1;
                        if (ProcessGroupe(errors, rub.Parent, code, Convert(anomalie), forceGroupe))
                        {
                            found = true;
                            break;
                        }

                        // Nous n'avons pas réussi à mapper la rubrique originelle à la ou les rubrique(s)
                        // en anomalie. Il se peut que le mapping ait raté d'une ligne, ce qui arrive pour les messages
                        // de contrôle à fil de l'eau (bug spécifique du contrôle DSN pour CYGNE V1), ou si la ou les
                        // rubrique(s) en anomalie n'existe(nt) pas.

                        if (lineToRub.ContainsKey(line - 1))
                        {
                            // Nous tentons avec la rubrique avant...
                            var previousRub = lineToRub[line - 1];
                            // Retry from the previous line's group when the reported line could
                            // not be matched.
                            if (ProcessGroupe(errors, previousRub.Parent, code, Convert(anomalie), forceGroupe))
                            {
                                found = true;
                                break;
                            }

                            // Si ça n'a pas marché non plus, c'est qu'il y a une incohérence dans la liste des anomalies tierce somewhere…
                            SousGroupe grp = null;
                            // Matricule, then NIR, choose which of the two employees gets the
                            // anomaly before the generic fallback chain.
                            if (!string.IsNullOrEmpty(anomalie.Matricule))
                            {
                                if (anomalie.Matricule == rub.Matricule)
                                    grp = rub.Employe;
                                else if (anomalie.Matricule == previousRub.Matricule)
                                    grp = previousRub.Employe;
                            }
                            else if (!string.IsNullOrEmpty(anomalie.NIR))
                            {
                                if (anomalie.NIR == rub.NIR)
                                    grp = rub.Employe;
                                else if (anomalie.NIR == previousRub.NIR)
                                    grp = previousRub.Employe;
                            }
                            if (grp == null)
                                grp = rub.Employe;
                            if (grp == null)
                                grp = previousRub.Employe;
                            if (grp == null)
                                grp = rub.Entreprise;
                            if (grp == null)
                                grp = previousRub.Entreprise;
                            if (grp == null)
                                grp = rub.Fichier.SousGroupes[0];
                            if (grp != null)
                            {
                                errors.Add(Description, grp, Convert(anomalie));
                                found = true;
                            }
                        }
                    }
                    // Prefix match kept for a single code that starts the line's rubrique code.
                    if (!found && anomalie.HeadingCodes.Length <= 1 && Array.Exists(anomalie.HeadingCodes, code => rub.Code.StartsWith(code)))
                    {
                        errors.Add(Description, rub, Convert(anomalie));
                    }
                }
            }
            return errors;
        }
        /// <summary>
        /// Reads each file directly in FolderFPOCPath, without subfolders, fully into memory in the
        /// order GetFiles returns them.
        /// </summary>
        private List<MemoryStream> GetAllFPOCfile()
        {
            List<MemoryStream> listeFpoc = new List<MemoryStream>();
            DirectoryInfo dossier = new DirectoryInfo(FolderFPOCPath);
            
            foreach (var fichier in dossier.GetFiles())
            {
                var data = File.ReadAllBytes(fichier.FullName);
                MemoryStream donnees = new MemoryStream(data);
                listeFpoc.Add(donnees);
            }

            return listeFpoc;
        }
        #region Propriétés dynamiques
        /// <summary>
        /// These overrides keep the base defaults: no Java, one version for all architectures, no
        /// writable directory, no auto-update.
        /// </summary>
        public override bool NeedJava
        {
            get { return false; }
        }
        public override bool DistinctVersionByArchitecture
        {
            get { return false; }
        }
        public override bool NeedWritableInstallationDir
        {
            get { return false; }
        }
        public override bool CanAutoUpdate
        {
            get { return false; }
        }
        #endregion Propriétés dynamiques

        /// <summary>
        /// FPOC levels map to their own severities and DSN levels to the usual error and warning;
        /// any other level throws NotImplementedException.
        /// </summary>
        ControlToolError Convert(CSVDSNFPOC.Anomalie anomalie)
        {
            var error = new ControlToolError();
            switch (anomalie.Level)
            {
                case CSVDSNFPOC.Anomalie.LevelType.ErrorFPOC:
                    error.Severity = MessageType.ErrorFPOC;
                    break;
                case CSVDSNFPOC.Anomalie.LevelType.WarningFPOC:
                    error.Severity = MessageType.WarningFPOC;
                    break;
                case CSVDSNFPOC.Anomalie.LevelType.ErrorDSN:
                    error.Severity = MessageType.Error;
                    break;
                case CSVDSNFPOC.Anomalie.LevelType.WarningDSN:
                    error.Severity = MessageType.Warning;
                    break;
                default:
                    throw new NotImplementedException();
            }
            error.Message = anomalie.Message;
            return error;
        }
        
        /// <summary>
        /// Same upward search as the DADSUCtl handler: stops at a matching rubrique, at a change of
        /// NIR, or at a group with the code. grp must be non-null.
        /// </summary>
        bool ProcessGroupe(ControlToolsErrors errors, SousGroupe grp, string code, ControlToolError anomalie, bool forceGroupe)
        {
            string currentNIR = grp.NIR;
            while (grp != null && grp.Code != code)
            {
                Rubrique pRub = grp.GetRubriqueRecursive(code);
                if (pRub != null)
                {
                    if (forceGroupe)
                        errors.Add(Description, grp, anomalie);
                    else
                        errors.Add(Description, pRub, anomalie);
                    return true;
                }
                // A parent with a different NIR ends the climb, leaving the anomaly on the current
                // group.
                if (grp.Parent != null && !string.Equals(grp.Parent.NIR, currentNIR))
                {
                    errors.Add(Description, grp, anomalie);
                    return true;
                }
                grp = grp.Parent;
            }
            if (grp != null && grp.Code == code)
            {
                errors.Add(Description, grp, anomalie);
                return true;
            }

            return false;
        }
        /// <summary>
        /// Null clients and exceptions from Ping both count as not connected, so callers only test
        /// the boolean.
        /// </summary>
        public static bool ServerConnected(PayrollApiClient apiClient)
        {
            try
            {
                return apiClient == null ? false : apiClient.Ping();
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
