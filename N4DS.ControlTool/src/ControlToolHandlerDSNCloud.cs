/*
 * Sends a DSN file to a remote payroll validation service instead of running a local program, and
 * saves the returned XML report for the inherited XML analysis. The constructor captures the
 * service URL, norm name and licence data. Run checks those credentials, pings the server and maps
 * the declaration nature to a message name. It then writes either the report or an error text to
 * the report path. Error texts written this way fail XML parsing, so the base Analyze reports them
 * as a single message.
 */
using System;
using System.IO;
using N4DS.Norme;
using N4DS.Database;
using Privivan.Cloud.Proxy.Contracts.Payroll;
using Privivan.Cloud.Proxy.Contracts.BudgetInsight.OL;
using Privivan.Cloud.Proxy.Contracts.Exceptions;
using Privivan.Cloud.Proxy.OLClient;

namespace N4DS.ControlTool
{
    class ControlToolHandlerDSNCloud : ControlToolHandlerDSNBase
    {
        private Uri _APIURL;

        /// <summary>
        /// Name of the norm, sent with every validation request.
        /// </summary>
        private string _Norme;
        private int? _Licence;
        private string _WebKey;
        private int? _SalesRange;
        private System.Guid? _DBID;
        private string _AppVersion;

        /// <summary>
        /// Nature de la déclaration issue d'un fichier de type DSN
        /// </summary>
        public enum DeclarationMessage : byte
        {
            DADSU_Complete = 1,
            DADSU_TDS = 2,
            DADSU_Honoraires = 12,
            DADSU_IRC = 7,
            DADSU_IPMutuellesAssurances = 8,
            DADSU_BTP = 4,
            DADSU_MSA = 13,
            DNAC_Legacy = 10,
            DNAC_AEDemat = 15,
            DSN_Reprise = 250,
            Signalement_Reprise = 251,
            Signalement_Arret = 252,
            Signalement_FinContrat = 253,
            DSN_Mensuelle = 254,
            DS_MSA = 255
        }

        /// <summary>
        /// Takes the service address from the tool's cloud URL. Licence, web key and folder id may
        /// be null here, and Run then refuses to call the service.
        /// </summary>
        internal ControlToolHandlerDSNCloud(ControlToolDescription tool, string appVersion, N4DS.Norme.Norme norme, int? licence, string webKey, int? salesrange, System.Guid? dbid)
            : base(tool) {
            _APIURL = new Uri(tool.URLs.Cloud);

            _Norme = norme.Nom;
            _WebKey = webKey;
            _SalesRange = salesrange;
            _Licence = licence;
            _DBID = dbid;
            _AppVersion = appVersion;
        }

        /// <summary>
        /// The report is XML here, so a file "decl.txt" gives "%TEMP%\decl_BILAN.xml".
        /// </summary>
        public override string GetDefaultBilanPath(string txtfile)
        {
            return Path.Combine(Path.GetTempPath(), Path.GetFileNameWithoutExtension(txtfile) + "_BILAN.xml");
        }

        /// <summary>
        /// Software identifiers picked by _SalesRange as a zero-based index into this array.
        /// </summary>
        private System.Guid[] SalesRanges = new System.Guid[]
        {
            new System.Guid("{00000000-0000-0000-0000-000000000001}"),
            new System.Guid("{00000000-0000-0000-0000-000000000002}"),
            new System.Guid("{00000000-0000-0000-0000-000000000003}"),
            new System.Guid("{00000000-0000-0000-0000-000000000004}"),
            new System.Guid("{00000000-0000-0000-0000-000000000005}"),
            new System.Guid("{00000000-0000-0000-0000-000000000006}"),
            new System.Guid("{00000000-0000-0000-0000-000000000007}"),
            new System.Guid("{00000000-0000-0000-0000-000000000008}")
        };

        /// <summary>
        /// Returns true when a report was written, or when an error text was written to a report
        /// path that did not exist yet. Returns false on an unexpected service status or when an
        /// error could not be recorded because the report file already exists.
        /// </summary>
        public override bool Run(string txtfile, string filebilan, string nature, string type, EventHandler exited)
        {
            string error = null;

            // Les informations permettant d'établir une connexion avec API Cloud
            // doit être renseignée sponibible en amont
            if (!_Licence.HasValue || string.IsNullOrWhiteSpace(_WebKey) || !_DBID.HasValue)
            {
                // Licence, web key and folder id are all required. When one is missing, the
                // service is never contacted and this text becomes the report.
                error = "Les informations de licence et de dossier doivent être renseignées";
            }
            else
            {
                try
                {

                    // The whole input file is loaded into memory and sent as a stream.
                    byte[] filebytes = File.ReadAllBytes(txtfile);

                    using (MemoryStream filemem = new MemoryStream(filebytes))
                    {

                        var credentials = new OLCredentials()
                        {
                            Licence = (ulong)_Licence.Value,
                            WebKey = _WebKey,
                            Version = _AppVersion,
                            FolderGuid = _DBID.Value 
                        };
                        // Only a range from 0 to 7 sets SoftwareGuid. Null or out-of-range values
                        // leave it unset.
                        if (_SalesRange.HasValue && _SalesRange.Value >= 0 && _SalesRange.Value < SalesRanges.Length) {
                            credentials.SoftwareGuid = SalesRanges[_SalesRange.Value];
                        }
                        
                        var apiClient = new ProxiedPayrollApiClient(credentials, _APIURL.AbsoluteUri);

                        // Ping failures and exceptions both count as unreachable, because
                        // ServerConnected returns false for them.
                        if (!ServerConnected(apiClient))
                        {
                            error = "Le serveur de contrôle n'a pas pu être contacté !";
                        }
                        else
                        {
                            // Nature codes 01, 02, 04 and 05 are sent as enum member names, such
                            // as "DSN_Mensuelle" for "01", not as numbers. Other codes are passed
                            // through unchanged.
                            var declaration = nature;
                            switch (nature) {
                                case "01":
                                    declaration = DeclarationMessage.DSN_Mensuelle.ToString();
                                    break;
                                case "02":
                                    declaration = DeclarationMessage.Signalement_FinContrat.ToString();
                                    break;
                                case "04":
                                   declaration =  DeclarationMessage.Signalement_Arret.ToString();
                                    break;
                                case "05":
                                    declaration = DeclarationMessage.Signalement_Reprise.ToString();
                                    break;
                                default:
                                    break;
                            }

                            var response = apiClient.ValidateDsn(
                                filemem,
                                Path.GetFileName(txtfile),
                                declaration,
                                type,
                                _Norme);

                            // On success the raw XML report is saved to filebilan, and exited is
                            // raised synchronously on this thread before returning.
                            if (response.Status == DsnReportStatus.Success)
                            {
                                File.WriteAllBytes(filebilan, response.ReportXmlContent.GetData());
                                if (exited != null) exited(this, new EventArgs());
                                return true;
                            }
                            else if (response.Status == DsnReportStatus.ServiceOff)
                            {
                                // A stopped service is recorded as a message in the report, not as
                                // a failure of Run.
                                error = "Service indisponible !";
                            }
                            else
                            {
                                // Any other status ends the run with no report, so the caller
                                // treats it as cancelled.
                                if (exited != null) exited(this, new EventArgs());
                                return false;
                            }
                        }
                    }
                }
                catch (PrivivanProxyException)
                {
                    // Failures of the service client are reported with a fixed text, while other
                    // exceptions keep their own message.
                    error = "Service ou proxy indisponible !";
                }
                catch (Exception e)
                {
                    error = e.Message;
                }
            }
            // The error text is written only when no report exists yet, and true is returned so
            // that Analyze shows it as the result.
            if (!string.IsNullOrEmpty(error) && !File.Exists(filebilan))
            {
                File.WriteAllText(filebilan, error);
                return true;
            }
            return false;
        }

        /// <summary>
        /// No Java runtime, no separate builds per architecture, no writable installation folder
        /// and no auto-update, since the control runs remotely.
        /// </summary>
        public override bool NeedJava
        {
            get
            {
                return false;
            }
        }

        public override bool DistinctVersionByArchitecture
        {
            get
            {
                return false;
            }
        }

        public override bool NeedWritableInstallationDir
        {
            get
            {
                return false;
            }
        }

        public override bool CanAutoUpdate
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Returns false for a null client, a failed ping or any exception, so callers only need to
        /// check the boolean.
        /// </summary>
        public static bool ServerConnected(PayrollApiClient apiClient) 
        {
            try
            {
                return (apiClient != null) && apiClient.Ping();
            }
            catch (Exception)
            {
                return false;
            }
        }


    }


}
