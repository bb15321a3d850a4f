/*
 * Runs an external validator executable as a hidden child process and turns its exit codes and
 * output into a result file and localized messages. Run calls RunCheck in update mode. RunCheck
 * first checks that Java is present and that the installation folder is writable, then launches
 * the tool, either blocking or with an Exited callback. When the first run ends with an
 * update-related exit code, HandleNext starts a second run that adds -nc. Installation,
 * InstalledArchitecture, NeedUpdate and Version are computed lazily and cached, and Update and
 * ResetPropertiesCaches clear those caches. NeedUpdate and Version probe the tool by running it on
 * a small temporary input file that carries VersionNorme.
 */
using System;
using System.Text;
using System.IO;
using System.Diagnostics;
using System.Xml.XPath;
using Tools;
using System.Text.RegularExpressions;
using N4DS.Norme;
using Architecture = Tools.Platform.Architecture;

namespace N4DS.ControlTool
{
    /// <summary>
    /// Handler for the validator tool, built on ControlToolHandlerDSNBase. Its only state is the
    /// norm name given at construction and three lazily filled caches, which ResetPropertiesCaches
    /// clears together.
    /// </summary>
    class ControlToolHandlerDSNVAL : ControlToolHandlerDSNBase
    {
        /// <summary>
        /// Process subclass that sets the executable path and working directory in one assignment
        /// and reads the exit code back as ErrorCodes.
        /// </summary>
        class DSNProcess : Process
        {
            public DSNProcess()
            {
            }

            string _DSNCmdPathName;
            /// <summary>
            /// The setter sets FileName and also fixes WorkingDirectory to the user temp folder,
            /// wherever the executable lives. Callers can set Arguments before or after this
            /// property, because the setter touches only those two fields.
            /// </summary>
            public string DSNCmdPathName
            {
                get { return _DSNCmdPathName; }
                set
                {
                    _DSNCmdPathName = value;
                    StartInfo.WorkingDirectory = Path.GetTempPath();
                    StartInfo.FileName = value;
                }
            }

            /// <summary>
            /// This is a plain cast of ExitCode, so it is only readable after the process has
            /// exited; Process.ExitCode throws InvalidOperationException before that. Values
            /// missing from the enum, such as 19, pass through the cast unchanged.
            /// </summary>
            public ErrorCodes ResultCode
            {
                get { return (ErrorCodes)ExitCode; }
            }

            /// <summary>
            /// Maps each known exit code to its resource string; EC_NO_ERROR gives an empty string.
            /// RunCheck uses this text only when the tool exited with a positive code and printed
            /// nothing on either stream.
            /// </summary>
            public string ErrorMessage
            {
                get
                {
                    switch (ResultCode)
                    {
                        case ErrorCodes.EC_NO_ERROR: return string.Empty;
                        case ErrorCodes.EC_NO_INPUT_FILE: return N4DS.ControlTool.Properties.Resources.DSNVAL_EC_NO_INPUT_FILE;
                        case ErrorCodes.EC_INPUT_FILE_NOT_EXIST: return N4DS.ControlTool.Properties.Resources.DSNVAL_EC_INPUT_FILE_NOT_EXIST;
                        case ErrorCodes.EC_INVALID_OUTPUT_TYPE: return N4DS.ControlTool.Properties.Resources.DSNVAL_EC_INVALID_OUTPUT_TYPE;
                        case ErrorCodes.EC_INVALID_LIMIT_ANOMALIE: return N4DS.ControlTool.Properties.Resources.DSNVAL_EC_INVALID_LIMIT_ANOMALIE;
                        case ErrorCodes.EC_INVALID_OPTION: return N4DS.ControlTool.Properties.Resources.DSNVAL_EC_INVALID_OPTION;
                        case ErrorCodes.EC_INVALID_FACTORIZATION_THRESHOLD: return N4DS.ControlTool.Properties.Resources.DSNVAL_EC_INVALID_FACTORIZATION_THRESHOLD;
                        case ErrorCodes.EC_OUTPUT_DIR_PARMETER_NOT_EXIST: return N4DS.ControlTool.Properties.Resources.DSNVAL_EC_OUTPUT_DIR_PARMETER_NOT_EXIST;
                        case ErrorCodes.EC_OUTPUT_PARMETER_IS_NOT_DIR: return N4DS.ControlTool.Properties.Resources.DSNVAL_EC_OUTPUT_PARMETER_IS_NOT_DIR;
                        case ErrorCodes.EC_MUST_UPDATE_PRODUCT: return N4DS.ControlTool.Properties.Resources.DSNVAL_EC_MUST_UPDATE_PRODUCT;
                        case ErrorCodes.EC_UPDATESITE_NOT_AVAILABLE: return N4DS.ControlTool.Properties.Resources.DSNVAL_EC_UPDATESITE_NOT_AVAILABLE;
                        case ErrorCodes.EC_EMPTY_UPDATESITE: return N4DS.ControlTool.Properties.Resources.DSNVAL_EC_EMPTY_UPDATESITE;
                        case ErrorCodes.EC_NEED_HELP: return N4DS.ControlTool.Properties.Resources.DSNVAL_EC_NEED_HELP;
                        case ErrorCodes.EC_INCORRECT_URI_UPDATESITE: return N4DS.ControlTool.Properties.Resources.DSNVAL_EC_INCORRECT_URI_UPDATESITE;
                        case ErrorCodes.EC_TECHNICAL_ERROR: return N4DS.ControlTool.Properties.Resources.DSNVAL_EC_TECHNICAL_ERROR;
                        case ErrorCodes.EC_UPDATE_PRODUCT_DONE: return N4DS.ControlTool.Properties.Resources.DSNVAL_EC_UPDATE_PRODUCT_DONE;
                        case ErrorCodes.EC_UPDATE_PRODUCT_FAILED: return N4DS.ControlTool.Properties.Resources.DSNVAL_EC_UPDATE_PRODUCT_FAILED;
                        case ErrorCodes.EC_PRODUCT_ALREADY_UP_TO_DATE: return N4DS.ControlTool.Properties.Resources.DSNVAL_EC_PRODUCT_ALREADY_UP_TO_DATE;
                        case ErrorCodes.EC_MSG_INTEGRITY_TEST_FAILED: return N4DS.ControlTool.Properties.Resources.DSNVAL_EC_MSG_INTEGRITY_TEST_FAILED;
                        case ErrorCodes.CANNOT_CREATE_PRJ: return N4DS.ControlTool.Properties.Resources.DSNVAL_CANNOT_CREATE_PRJ;
                        case ErrorCodes.CANNOT_PERPARE_PRJ: return N4DS.ControlTool.Properties.Resources.DSNVAL_CANNOT_PERPARE_PRJ;
                        case ErrorCodes.CANNOT_REFRESH_FOLDER: return N4DS.ControlTool.Properties.Resources.DSNVAL_CANNOT_REFRESH_FOLDER;
                        case ErrorCodes.CANNOT_PROCESS_SYNTACTIC_VALIDATION: return N4DS.ControlTool.Properties.Resources.DSNVAL_CANNOT_PROCESS_SYNTACTIC_VALIDATION;
                        case ErrorCodes.CANNOT_PROCESS_SEMAMTIC_VALIDATION: return N4DS.ControlTool.Properties.Resources.DSNVAL_CANNOT_PROCESS_SEMAMTIC_VALIDATION;
                        case ErrorCodes.CANNOT_LOAD_FILE: return N4DS.ControlTool.Properties.Resources.DSNVAL_CANNOT_LOAD_FILE;
                        case ErrorCodes.CANNOT_CLOSE_FILE: return N4DS.ControlTool.Properties.Resources.DSNVAL_CANNOT_CLOSE_FILE;
                        case ErrorCodes.CANNOT_CREATE_NORME_DESCRIPTOR: return N4DS.ControlTool.Properties.Resources.DSNVAL_CANNOT_CREATE_NORME_DESCRIPTOR;
                        case ErrorCodes.CANNOT_EXPORT_XML: return N4DS.ControlTool.Properties.Resources.DSNVAL_CANNOT_EXPORT_XML;
                        case ErrorCodes.CANNOT_EXPORT_CURRENT_REPORT: return N4DS.ControlTool.Properties.Resources.DSNVAL_CANNOT_EXPORT_CURRENT_REPORT;
                        case ErrorCodes.ERROR_UNSUPPORTED_EXPORT: return N4DS.ControlTool.Properties.Resources.DSNVAL_ERROR_UNSUPPORTED_EXPORT;
                        case ErrorCodes.ERROR_PATH_NOT_FILE: return N4DS.ControlTool.Properties.Resources.DSNVAL_ERROR_PATH_NOT_FILE;
                        case ErrorCodes.ERROR_REPORT_CREATION: return N4DS.ControlTool.Properties.Resources.DSNVAL_ERROR_REPORT_CREATION;
                        case ErrorCodes.ERROR_PROCESS_CONVERTION: return N4DS.ControlTool.Properties.Resources.DSNVAL_ERROR_PROCESS_CONVERTION;
                        case ErrorCodes.ERROR_PROCESS_CONVERTION_FORMAT_NORME: return N4DS.ControlTool.Properties.Resources.DSNVAL_ERROR_PROCESS_CONVERTION_FORMAT_NORME;
                        case ErrorCodes.ERROR_VALIDATE_SEMANTIC: return N4DS.ControlTool.Properties.Resources.DSNVAL_ERROR_VALIDATE_SEMANTIC;
                        case ErrorCodes.ERROR_MERGE_REPORTS: return N4DS.ControlTool.Properties.Resources.DSNVAL_ERROR_MERGE_REPORTS;
                        case ErrorCodes.ERROR_FORMATER_INI_CANNOT_ADD_VALUE: return N4DS.ControlTool.Properties.Resources.DSNVAL_ERROR_FORMATER_INI_CANNOT_ADD_VALUE;
                        case ErrorCodes.ERROR_FORMATER_INI_NOT_EQUAL_LIST_SIZE: return N4DS.ControlTool.Properties.Resources.DSNVAL_ERROR_FORMATER_INI_NOT_EQUAL_LIST_SIZE;
                        case ErrorCodes.ERROR_FORMATER_INI_NOT_PREPARE_METHOD_EXECUTED: return N4DS.ControlTool.Properties.Resources.DSNVAL_ERROR_FORMATER_INI_NOT_PREPARE_METHOD_EXECUTED;
                        case ErrorCodes.ERROR_ZIP_FILE_ACCESS: return N4DS.ControlTool.Properties.Resources.DSNVAL_ERROR_ZIP_FILE_ACCESS;
                        case ErrorCodes.CANNOT_CLOSE_ZIP_FILE: return N4DS.ControlTool.Properties.Resources.DSNVAL_CANNOT_CLOSE_ZIP_FILE;
                        case ErrorCodes.ERROR_EXTRACT_SALARIE_MSG_LIST: return N4DS.ControlTool.Properties.Resources.DSNVAL_ERROR_EXTRACT_SALARIE_MSG_LIST;
                        case ErrorCodes.ERROR_EXPORT_IMPORT_TEMPLATE: return N4DS.ControlTool.Properties.Resources.DSNVAL_ERROR_EXPORT_IMPORT_TEMPLATE;
                        case ErrorCodes.ERROR_PROCESS_ALL_IN_ONE: return N4DS.ControlTool.Properties.Resources.DSNVAL_ERROR_PROCESS_ALL_IN_ONE;
                        case ErrorCodes.ERROR_SERIALISATION_REPORT_HEADLESS: return N4DS.ControlTool.Properties.Resources.DSNVAL_ERROR_SERIALISATION_REPORT_HEADLESS;
                        case ErrorCodes.ERROR_TECHNIC_VALIDATION: return N4DS.ControlTool.Properties.Resources.DSNVAL_ERROR_TECHNIC_VALIDATION;
                        case ErrorCodes.ERROR_TECHNIC_EXPORT: return N4DS.ControlTool.Properties.Resources.DSNVAL_ERROR_TECHNIC_EXPORT;
                        case ErrorCodes.ERROR_OPENING_ERROR_LOG: return N4DS.ControlTool.Properties.Resources.DSNVAL_ERROR_OPENING_ERROR_LOG;
                        case ErrorCodes.ERROR_INDIVIDUAL_VIEW_INITIALIZATION: return N4DS.ControlTool.Properties.Resources.DSNVAL_ERROR_INDIVIDUAL_VIEW_INITIALIZATION;
                        case ErrorCodes.ERROR_INDIVIDUAL_VIEW_REFRESH: return N4DS.ControlTool.Properties.Resources.DSNVAL_ERROR_INDIVIDUAL_VIEW_REFRESH;
                        case ErrorCodes.ERROR_NORME_VIEW_REFRESH: return N4DS.ControlTool.Properties.Resources.DSNVAL_ERROR_NORME_VIEW_REFRESH;
                        case ErrorCodes.ERROR_NORME_VIEW_INITIALIZATION: return N4DS.ControlTool.Properties.Resources.DSNVAL_ERROR_NORME_VIEW_INITIALIZATION;
                        case ErrorCodes.ERROR_PRINCIPAL_VIEW_REFRESH: return N4DS.ControlTool.Properties.Resources.DSNVAL_ERROR_PRINCIPAL_VIEW_REFRESH;
                        case ErrorCodes.ERROR_PRINCIPALVIEW_INITIALIZATION: return N4DS.ControlTool.Properties.Resources.DSNVAL_ERROR_PRINCIPALVIEW_INITIALIZATION;
                        case ErrorCodes.ERROR_NO_VALUE_FOR_INDIVIDUAL_FIELD: return N4DS.ControlTool.Properties.Resources.DSNVAL_ERROR_NO_VALUE_FOR_INDIVIDUAL_FIELD;
                        case ErrorCodes.ERROR_CANNOT_RETRIEVE_BUNDLE: return N4DS.ControlTool.Properties.Resources.DSNVAL_ERROR_CANNOT_RETRIEVE_BUNDLE;
                        case ErrorCodes.CANNOT_SELECT_GIVEN_NORM: return N4DS.ControlTool.Properties.Resources.DSNVAL_CANNOT_SELECT_GIVEN_NORM;
                        case ErrorCodes.ERROR_NO_NORMS_REGISTERED: return N4DS.ControlTool.Properties.Resources.DSNVAL_ERROR_NO_NORMS_REGISTERED;
                        case ErrorCodes.ERROR_INTEGRITY_CHECKING: return N4DS.ControlTool.Properties.Resources.DSNVAL_ERROR_INTEGRITY_CHECKING;
                        case ErrorCodes.ERROR_CANNOT_INSTANCIATE_DESCRIPTOR: return N4DS.ControlTool.Properties.Resources.DSNVAL_ERROR_CANNOT_INSTANCIATE_DESCRIPTOR;
                        case ErrorCodes.ERROR_CLASS_INSTANCIATED_IS_NOT_DESCRIPTOR: return N4DS.ControlTool.Properties.Resources.DSNVAL_ERROR_CLASS_INSTANCIATED_IS_NOT_DESCRIPTOR;
                        case ErrorCodes.ERROR_CANNOT_INSTANCIATE_SERIALIZER: return N4DS.ControlTool.Properties.Resources.DSNVAL_ERROR_CANNOT_INSTANCIATE_SERIALIZER;
                        case ErrorCodes.ERROR_CLASS_INSTANCIATED_IS_NOT_SERIALIZER: return N4DS.ControlTool.Properties.Resources.DSNVAL_ERROR_CLASS_INSTANCIATED_IS_NOT_SERIALIZER;
                        case ErrorCodes.EC_JAVA_VERSION: return N4DS.ControlTool.Properties.Resources.DSNVAL_EC_JAVA_VERSION;
                        case ErrorCodes.EC_JAVA_ARCHI: return N4DS.ControlTool.Properties.Resources.DSNVAL_EC_JAVA_ARCHI;
                        case ErrorCodes.EC_JAVA_ARCHI_64: return N4DS.ControlTool.Properties.Resources.DSNVAL_EC_JAVA_ARCHI_64;
                        // Codes without a case, for example 46 or 19, give the text "Erreur 46"
                        // built from the raw ExitCode.
                        default: return string.Format("Erreur {0}", this.ExitCode);
                    }
                }
            }

            protected override void Dispose(bool disposing)
            {
                base.Dispose(disposing);
            }
        }

        /// <summary>
        /// ArchiNotFound means both "not yet computed" and "not detected", so a failed detection is
        /// retried on every read of InstalledArchitecture.
        /// </summary>
        private Architecture _installedArchitecture = Architecture.ArchiNotFound;
        /// <summary>
        /// Null means not yet probed. Once NeedUpdate runs, it always holds a value, even NotKnown,
        /// until the caches are reset.
        /// </summary>
        private UpToDateStatus? _needUpdate = null;
        /// <summary>
        /// Null means not yet probed, and an empty string means probed with no version found. The
        /// two are kept apart so that a failed probe is not repeated.
        /// </summary>
        private string _version = null;

        /// <summary>
        /// Exit codes returned by the validator executable. The numbering has gaps (19–20, 29, 46,
        /// 48, 64–69, 73), and the last three values run downward from 99. Codes 9 to 17 are the
        /// update-related ones that HandleNext and NeedUpdate act on.
        /// </summary>
        enum ErrorCodes
        {
            /// <summary>
            /// Aucune erreur, tout s'est déroulé correctement.
            /// </summary>
            EC_NO_ERROR = 0,

            /// <summary>
            /// Aucun argument n'a été fourni au programme. - Le programme attend au minimum un fichier en entrée.
            /// </summary>
            EC_NO_INPUT_FILE = 1,

            /// <summary>
            /// Le fichier passé en argument n'est pas accessible par le programme (n'existe pas ou a des restrictions sur le parcours de l'arborescence).
            /// </summary>
            EC_INPUT_FILE_NOT_EXIST = 2,

            /// <summary>
            /// Type de sortie non valide, options valides sont:
            /// -It : Génération du rapport de controle (val-tech)
            /// -IP : export du rapport (format html ou xml)
            /// -PP : export de la liste simplifiée des salariés (format html ou excel)
            /// -N : export de la liste complète des salariés (format html ou texte)
            /// -FI: génération d'un formatage ini
            /// -U : Mise à jour de l'application (option de MAJ automatique) - Une seule option peut être utilisée parmi le jeu d'options reprises ci-dessus.
            /// </summary>
            EC_INVALID_OUTPUT_TYPE = 3,

            /// <summary>
            /// Le seuil de limitation d'anomalies n'est pas un entier valible !
            /// -l 10
            /// </summary>
            EC_INVALID_LIMIT_ANOMALIE = 4,

            /// <summary>
            /// Option non valide. - Type ou valeur incorrecte.
            /// </summary>
            EC_INVALID_OPTION = 5,

            /// <summary>
            /// Le seuil en mode factorisé n'est pas un nombre entier.
            /// </summary>
            EC_INVALID_FACTORIZATION_THRESHOLD = 6,

            /// <summary>
            /// Le répertoire destination des fichiers de sortie n'est pas renseigné.
            /// -o
            /// </summary>
            EC_OUTPUT_DIR_PARMETER_NOT_EXIST = 7,

            /// <summary>
            /// Le chemin renseigné pour le répertoire destination des fichiers de sortie n'est pas un répertoire valide.
            /// -o nonvalid
            /// </summary>
            EC_OUTPUT_PARMETER_IS_NOT_DIR = 8,

            /// <summary>
            /// L'application est déprécié et doit être mise à jour.
            /// </summary>
            EC_MUST_UPDATE_PRODUCT = 9,

            /// <summary>
            /// Le site de téléchargement n'est pas disponible, pour permettre ce téléchargement vérifier votre connexion à internet et les paramétrage de votre proxy.
            /// </summary>
            EC_UPDATESITE_NOT_AVAILABLE = 10,

            /// <summary>
            /// Le site de téléchargement est disponible, mais il ne renvoie aucune données.
            /// </summary>
            EC_EMPTY_UPDATESITE = 11,

            /// <summary>
            /// Nécessite de l'aide, une option spécifiée est incorrecte.
            /// </summary>
            EC_NEED_HELP = 12,

            /// <summary>
            /// L'URI du site de MAJ n'est pas valide !
            /// Non utilisé ligne de commande.
            /// </summary>
            EC_INCORRECT_URI_UPDATESITE = 13,

            /// <summary>
            /// Une erreur technique est survenue.
            /// Ce code d'erreur est envoyé lorsque l'erreur n'à pas été identifié par le système.
            /// </summary>
            EC_TECHNICAL_ERROR = 14,

            /// <summary>
            /// La mise à jour de l'application s'est déroulé sans erreur.
            /// </summary>
            EC_UPDATE_PRODUCT_DONE = 15,

            /// <summary>
            /// La mise à jour de l'application a échoué.
            /// </summary>
            EC_UPDATE_PRODUCT_FAILED = 16,

            /// <summary>
            /// Une vérification des version a conclut que l'application était déjà à jour.
            /// </summary>
            EC_PRODUCT_ALREADY_UP_TO_DATE = 17,

            EC_MSG_INTEGRITY_TEST_FAILED = 18,

            CANNOT_CREATE_PRJ = 21,
            CANNOT_PERPARE_PRJ = 22,
            CANNOT_REFRESH_FOLDER = 23,
            CANNOT_PROCESS_SYNTACTIC_VALIDATION = 24,
            CANNOT_PROCESS_SEMAMTIC_VALIDATION = 25,
            CANNOT_LOAD_FILE = 26,
            CANNOT_CLOSE_FILE = 27,
            CANNOT_CREATE_NORME_DESCRIPTOR = 28,

            CANNOT_EXPORT_XML = 30,
            CANNOT_EXPORT_CURRENT_REPORT = 31,
            ERROR_UNSUPPORTED_EXPORT = 32,
            ERROR_PATH_NOT_FILE = 33,
            ERROR_REPORT_CREATION = 34,
            ERROR_PROCESS_CONVERTION = 35,
            ERROR_PROCESS_CONVERTION_FORMAT_NORME = 36,
            ERROR_VALIDATE_SEMANTIC = 37,
            ERROR_MERGE_REPORTS = 38,
            ERROR_FORMATER_INI_CANNOT_ADD_VALUE = 39,
            ERROR_FORMATER_INI_NOT_EQUAL_LIST_SIZE = 40,
            ERROR_FORMATER_INI_NOT_PREPARE_METHOD_EXECUTED = 41,
            ERROR_ZIP_FILE_ACCESS = 42,
            CANNOT_CLOSE_ZIP_FILE = 43,
            ERROR_EXTRACT_SALARIE_MSG_LIST = 44,
            ERROR_EXPORT_IMPORT_TEMPLATE = 45,

            ERROR_PROCESS_ALL_IN_ONE = 47,

            ERROR_SERIALISATION_REPORT_HEADLESS = 49,
            ERROR_TECHNIC_VALIDATION = 50,
            ERROR_TECHNIC_EXPORT = 51,
            ERROR_OPENING_ERROR_LOG = 52,
            ERROR_INDIVIDUAL_VIEW_INITIALIZATION = 53,
            ERROR_INDIVIDUAL_VIEW_REFRESH = 54,
            ERROR_NORME_VIEW_REFRESH = 55,
            ERROR_NORME_VIEW_INITIALIZATION = 56,
            ERROR_PRINCIPAL_VIEW_REFRESH = 57,
            ERROR_PRINCIPALVIEW_INITIALIZATION = 58,
            ERROR_NO_VALUE_FOR_INDIVIDUAL_FIELD = 59,
            ERROR_CANNOT_RETRIEVE_BUNDLE = 60,
            CANNOT_SELECT_GIVEN_NORM = 61,
            ERROR_NO_NORMS_REGISTERED = 62,
            ERROR_INTEGRITY_CHECKING = 63,
            ERROR_CANNOT_INSTANCIATE_DESCRIPTOR = 70,
            ERROR_CLASS_INSTANCIATED_IS_NOT_DESCRIPTOR = 71,
            ERROR_CANNOT_INSTANCIATE_SERIALIZER = 72,
            ERROR_CLASS_INSTANCIATED_IS_NOT_SERIALIZER = 74,

            EC_JAVA_VERSION = 99,
            EC_JAVA_ARCHI = 98,
            EC_JAVA_ARCHI_64 = 97
        }

        /// <summary>
        /// Only the norm's Nom is kept. It is later written into the probe input used by NeedUpdate
        /// and Version.
        /// </summary>
        internal ControlToolHandlerDSNVAL(ControlToolDescription tool, Norme.Norme norme) : base(tool)
        {
            VersionNorme = norme.Nom;
        }

        /// <summary>
        /// The norm name, written as the value of the S10.G00.00.006 record in the probe files.
        /// </summary>
        private string VersionNorme
        {
            get;
            set;
        }

        /// <summary>
        /// Runs the tool with -du and blocks until it exits, then clears every cached property, so
        /// Version, NeedUpdate and InstalledArchitecture are probed again on their next read. The
        /// caches are cleared even when Start returns false.
        /// </summary>
        public override void Update()
        {
            string sortie = string.Empty;
            string errors = string.Empty;
            DSNProcess process = new DSNProcess();
            process.StartInfo.Arguments = " -du";
            process.DSNCmdPathName = Description.Path;
            // Redirecting standard output or error requires UseShellExecute to be false.
            process.StartInfo.UseShellExecute = false;
            // Cachage de la fenetre de l'updater
            process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            process.StartInfo.CreateNoWindow = true;
            process.StartInfo.RedirectStandardError = true;
            process.StartInfo.RedirectStandardOutput = true;
            // Output lines are concatenated with no separator. The final callback carries null
            // Data, and appending null adds nothing.
            process.OutputDataReceived += delegate(object sender, DataReceivedEventArgs e) { sortie += e.Data; };
            process.ErrorDataReceived += delegate(object sender, DataReceivedEventArgs e) { errors += e.Data; };
            if (process.Start())
            {
                // The asynchronous reads can only start after Start. Draining both pipes keeps the
                // child from blocking on a full pipe buffer before WaitForExit returns.
                process.BeginOutputReadLine();
                process.BeginErrorReadLine();
                process.WaitForExit();
            }

            ResetPropertiesCaches();
        }

        /// <summary>
        /// Decides whether a first run's exit code calls for a second run. Code 9 runs Update and
        /// then reruns; codes 10 to 17 rerun straight away; any other code returns false with
        /// result false, so the caller finishes normally. The rerun passes bUpdate false, and
        /// HandleNext is only reached when bUpdate is true, so there is at most one retry.
        /// </summary>
        bool HandleNext(ErrorCodes resultCode, string txtfile, string filebilan, EventHandler exited, out bool result)
        {
            switch (resultCode)
            {
                case ErrorCodes.EC_MUST_UPDATE_PRODUCT:
                    Update();
                    // The same exited callback is handed to the rerun, so in asynchronous mode the
                    // caller is notified once, when the second process ends.
                    result = RunCheck(txtfile, filebilan, false, exited);
                    return true;
                case ErrorCodes.EC_UPDATESITE_NOT_AVAILABLE:
                case ErrorCodes.EC_EMPTY_UPDATESITE:
                case ErrorCodes.EC_NEED_HELP:
                case ErrorCodes.EC_INCORRECT_URI_UPDATESITE:
                case ErrorCodes.EC_TECHNICAL_ERROR:
                case ErrorCodes.EC_UPDATE_PRODUCT_DONE:
                case ErrorCodes.EC_UPDATE_PRODUCT_FAILED:
                case ErrorCodes.EC_PRODUCT_ALREADY_UP_TO_DATE:
                    result = RunCheck(txtfile, filebilan, false, exited);
                    return true;
                default: result = false; return false;
            }
        }

        /// <summary>
        /// Validates txtfile and reports through filebilan rather than through the return value.
        /// Every return statement yields true, including 422, whose value comes from a nested
        /// RunCheck. Prerequisite failures, launch failures, exceptions and the tool's console
        /// output are written as text into filebilan, unless the tool has already created that
        /// file.
        /// </summary>
        private bool RunCheck(string txtfile, string filebilan, bool bUpdate, EventHandler exited)
        {
            string sortie = string.Empty;
            string errors = string.Empty;
            try
            {
                // Only the directory part goes through Win32Imports.GetShortPathName, and the file
                // name is kept as is. That directory is also what is passed after -o.
                filebilan = Path.Combine(Win32Imports.GetShortPathName(Path.GetDirectoryName(filebilan)), Path.GetFileName(filebilan));
                // The old result must go, because the writes at the end only happen when filebilan
                // does not exist. A stale file would block them and pass for the new result.
                if (File.Exists(filebilan))
                    File.Delete(filebilan);
                if (File.Exists(Description.Path))
                {
                    // NeedJava is always true here. Only ArchiNotFound and ArchiFailed block the
                    // run, and any other architecture value lets it continue.
                    if (NeedJava)
                    {
                        switch (Tools.Platform.JavaArchitecture)
                        {
                            case Architecture.ArchiNotFound:
                                errors = "Vous devez installer Java pour faire fonctionner DSN-val !";
                                break;
                            case Architecture.ArchiFailed:
                                errors = "Java n'est pas correctement installé !";
                                break;
                        }
                    }
                    // Checked only when the Java check passed, so the first failing prerequisite
                    // is the message that gets written.
                    if (string.IsNullOrEmpty(errors) && this.HasBadWritableDir)
                        errors = "DSN-val doit être installé dans un répertoire où l'utilisateur dispose des droits d'écriture !";
                    if (string.IsNullOrEmpty(errors))
                    {
                        DSNProcess process = new DSNProcess();
                        // The tool is given the result file's folder rather than the file itself.
                        // It names its output after the input: Version reads <folder>\<input
                        // name>.xml, and GetDefaultBilanPath builds the same name. The first run
                        // (bUpdate) omits -nc, and the rerun adds it.
                        if (bUpdate)
                            process.StartInfo.Arguments = " -o \"" + Path.GetDirectoryName(filebilan) + "\" \"" + txtfile + '"';
                        else
                            process.StartInfo.Arguments = " -nc -o \"" + Path.GetDirectoryName(filebilan) + "\" \"" + txtfile + '"';
                        process.DSNCmdPathName = Description.Path;
                        process.StartInfo.UseShellExecute = false;
                        process.StartInfo.RedirectStandardError = true;
                        process.StartInfo.RedirectStandardOutput = true;
                        process.OutputDataReceived += delegate(object sender, DataReceivedEventArgs e) { sortie += e.Data; };
                        process.ErrorDataReceived += delegate(object sender, DataReceivedEventArgs e) { errors += e.Data; };
                        process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                        process.StartInfo.CreateNoWindow = true;
                        // A non-null callback selects asynchronous mode. Without a
                        // SynchronizingObject, Process raises Exited on a thread-pool thread, so
                        // exited runs off the caller's thread.
                        if (exited != null)
                        {
                            process.EnableRaisingEvents = true;
                            if (bUpdate)
                            {
                                // In update mode the callback is wrapped. If HandleNext starts a
                                // rerun, the rerun's process calls exited; otherwise exited is
                                // called here for this process.
                                process.Exited += delegate(object sender, EventArgs args)
                                    {
                                        bool res;

                                        // The closure captures process, and reading ResultCode is
                                        // valid here because the Exited event only fires after the
                                        // process has ended.
                                        if (!HandleNext(process.ResultCode, txtfile, filebilan,
                                            exited, out res))
                                            exited(sender, args);
                                    };
                            }
                            else
                                process.Exited += exited;
                        }
                        // If Start returns false, the message is written and nothing else runs,
                        // including the exited callback. If Start throws instead, for example on a
                        // missing file, the catch below turns the exception into the message.
                        if (!process.Start())
                        {
                            File.WriteAllText(filebilan, "Impossible de lancer DSN-val !");
                            return true;
                        }
                        else if (exited != null)
                        {
                            // Returns without waiting. Completion is reported only through exited,
                            // while the redirected output keeps building up in sortie and errors.
                            process.BeginOutputReadLine();
                            process.BeginErrorReadLine();
                        }
                        else
                        {
                            process.BeginOutputReadLine();
                            process.BeginErrorReadLine();
                            // Blocking mode: the call returns only after the child has exited and
                            // its streams have been read.
                            process.WaitForExit();
                            // A negative exit code is reported as a failure to launch.
                            if (process.ExitCode < 0)
                                errors = "Impossible de lancer DSN-val !";
                            else
                            {
                                bool res;

                                // Only on the first run: if HandleNext started a rerun, that run
                                // has already deleted and rewritten filebilan, so its result is
                                // returned and the writes below are skipped.
                                if (bUpdate && HandleNext(process.ResultCode, txtfile, filebilan,
                                    null, out res))
                                    return res;
                            }
                            // The mapped message is used only when the tool printed nothing on
                            // either stream and exited with a positive code. For example, exit 2
                            // with no output writes the EC_INPUT_FILE_NOT_EXIST resource text,
                            // while exit 0 adds nothing.
                            if (string.IsNullOrEmpty(errors) && string.IsNullOrEmpty(sortie) && (process.ExitCode > 0))
                                errors = process.ErrorMessage;
                        }
                    }
                }
                else
                    errors = string.Format("Le fichier {0} n'a pas été trouvé !", Description.Path);
            }
            catch (Exception ex)
            {
                // Any exception, whether from the path helpers, the delete or Start, becomes the
                // message written to filebilan.
                errors = ex.Message;
            }
            // These writes never overwrite a file the tool produced itself. Errors are written
            // first, so when both errors and output were captured, the file holds only the errors.
            if ((!string.IsNullOrEmpty(errors)) && (!File.Exists(filebilan)))
            {
                File.WriteAllText(filebilan, errors);
            }
            if ((!string.IsNullOrEmpty(sortie)) && (!File.Exists(filebilan)))
            {
                File.WriteAllText(filebilan, sortie);
            }
            return true;
        }

        /// <summary>
        /// Refines the base status. A tool reported as Installed whose launcher script shows no
        /// recognised architecture marker is downgraded to Defective, and any other base status is
        /// returned unchanged.
        /// </summary>
        public override InstallationStatus Installation
        {
            get
            {
                InstallationStatus installation = base.Installation;
                if (installation == InstallationStatus.Installed)
                {
                    if (InstalledArchitecture == Architecture.ArchiNotFound)
                        return InstallationStatus.Defective;
                    return InstallationStatus.Installed;
                }
                return installation;
            }
        }

        /// <summary>
        /// Detects the architecture by reading the launcher script as text. It only runs while the
        /// cache still holds ArchiNotFound and the tool path is found. A script containing the EQU
        /// 1 marker gives 64 bits and one containing the EQU 0 marker gives 32 bits. Any other
        /// extension, a read failure or a missing marker leaves ArchiNotFound, which is recomputed
        /// on the next read.
        /// </summary>
        public override Architecture InstalledArchitecture
        {
            get
            {
                if ((_installedArchitecture == Architecture.ArchiNotFound) && Description.IsFound)
                {
                    string contenu = string.Empty;
                    try
                    {
                        // Lower-casing makes ".CMD" and ".Bat" match as well. Files with other
                        // extensions are not read, so contenu stays empty.
                        switch (Path.GetExtension(Description.Path).ToLowerInvariant())
                        {
                            case ".cmd":
                            case ".bat":
                                // The script is decoded as Windows-1252 so its bytes map to
                                // characters the same way on every machine.
                                contenu = File.ReadAllText(Description.Path, Encoding.GetEncoding("Windows-1252"));
                                break;
                        }
                    }
                    catch (Exception)
                    {
                    }
                    // The EQU 1 marker is tested first, so a script containing both markers is
                    // classed as 64 bits.
                    if (contenu.Contains("%ERRORLEVEL% EQU 1 goto exitErrorJavaArchi"))
                        _installedArchitecture = Architecture.Archi64bits;
                    else if (contenu.Contains("%ERRORLEVEL% EQU 0 goto exitErrorJavaArchi"))
                        _installedArchitecture = Architecture.Archi32bits;
                }
                return _installedArchitecture;
            }
        }

        /// <summary>
        /// Probes whether an update is available by running the tool once, without -nc, on a
        /// minimal temporary input carrying VersionNorme, and switching on its exit code. Code 9
        /// stores No, and codes 10 to 17 store Yes. Any other code, a failed start or an exception
        /// leaves NotKnown. The value is cached whatever it is, including when the tool is not
        /// Installed.
        /// </summary>
        public override UpToDateStatus NeedUpdate
        {
            get
            {
                if (!_needUpdate.HasValue)
                {
                    // Set before the probe, so an early exit or a swallowed exception still leaves
                    // a cached NotKnown instead of retrying on every read.
                    _needUpdate = UpToDateStatus.NotKnown;
                    if (Installation == InstallationStatus.Installed)
                    {
                        // GetTempFileName creates both files empty in the temp folder. The second
                        // one is used only to get that folder for -o.
                        string fichierTxt = Path.GetTempFileName();
                        string file = Path.GetTempFileName();
                        // The input is five CRLF-terminated records, with VersionNorme as the
                        // value of the last one.
                        File.WriteAllText(fichierTxt,
                            string.Format("S10.G00.00.001,'Dummy'\r\nS10.G00.00.002,'PRIVIVAN INFORMATIQUE'\r\nS10.G00.00.003,'00'\r\nS10.G00.00.005,'01'\r\nS10.G00.00.006,'{0}'\r\n", VersionNorme));
                        try
                        {
                            DSNProcess process = new DSNProcess();
                            process.DSNCmdPathName = Description.Path;
                            process.StartInfo.Arguments = " -o \"" + Path.GetDirectoryName(file) + "\" \"" + fichierTxt + '"';
                            process.StartInfo.UseShellExecute = false;
                            process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                            process.StartInfo.CreateNoWindow = true;
                            try
                            {
                                // No stream is redirected here, so WaitForExit alone is enough to
                                // wait for the tool to finish.
                                if (process.Start())
                                {
                                    process.WaitForExit();
                                    switch (process.ResultCode)
                                    {
                                        case ErrorCodes.EC_MUST_UPDATE_PRODUCT:
                                            _needUpdate = UpToDateStatus.No; break;
                                        case ErrorCodes.EC_EMPTY_UPDATESITE:
                                        case ErrorCodes.EC_INCORRECT_URI_UPDATESITE:
                                        case ErrorCodes.EC_NEED_HELP:
                                        case ErrorCodes.EC_PRODUCT_ALREADY_UP_TO_DATE:
                                        case ErrorCodes.EC_TECHNICAL_ERROR:
                                        case ErrorCodes.EC_UPDATE_PRODUCT_DONE:
                                        case ErrorCodes.EC_UPDATE_PRODUCT_FAILED:
                                        case ErrorCodes.EC_UPDATESITE_NOT_AVAILABLE:
                                            _needUpdate = UpToDateStatus.Yes; break;
                                    }
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                        finally
                        {
                            // The finally block deletes both temp files even when Start throws or
                            // the tool fails.
                            File.Delete(file);
                            File.Delete(fichierTxt);
                        }
                    }
                }
                return _needUpdate.Value;
            }
        }

        /// <summary>
        /// Obtains the tool's version by running it with -nc on the same kind of probe input. It
        /// then reads the XML result the tool writes next to the input, and takes the text after
        /// "Version :" in the first XML comment that contains it. An empty string is cached when
        /// the tool is not Installed, the result file is missing, or no comment matches.
        /// </summary>
        public override string Version
        {
            get
            {
                if (_version == null)
                {
                    // Set to empty before probing, so any failure below is cached as "no version"
                    // rather than retried.
                    _version = string.Empty;
                    if (Installation == InstallationStatus.Installed)
                    {
                        string fichierTxt = Path.GetTempFileName();
                        string file = Path.GetTempFileName();
                        File.WriteAllText(fichierTxt,
                            string.Format("S10.G00.00.001,'Dummy'\r\nS10.G00.00.002,'PRIVIVAN INFORMATIQUE'\r\nS10.G00.00.003,'00'\r\nS10.G00.00.005,'01'\r\nS10.G00.00.006,'{0}'\r\n", VersionNorme));
                        try
                        {
                            DSNProcess process = new DSNProcess();
                            process.DSNCmdPathName = Description.Path;
                            process.StartInfo.Arguments = " -nc -o \"" + Path.GetDirectoryName(file) + "\" \"" + fichierTxt + '"';
                            process.StartInfo.UseShellExecute = false;
                            process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                            process.StartInfo.CreateNoWindow = true;
                            try
                            {
                                if (process.Start())
                                {
                                    process.WaitForExit();
                                    // Rebuilds the tool's output name: temp folder plus the probe
                                    // file's name plus ".xml", the same pattern
                                    // GetDefaultBilanPath uses.
                                    string fileBilan = Path.Combine(Path.GetDirectoryName(file), Path.GetFileName(fichierTxt)) + ".xml";
                                    if (File.Exists(fileBilan))
                                    {
                                        XPathDocument xPathDoc = new XPathDocument(fileBilan);
                                        XPathNavigator xPathNav = xPathDoc.CreateNavigator();
                                        // Selects every comment node in the document, and the loop
                                        // stops at the first one the pattern matches.
                                        XPathNodeIterator commentIt = xPathNav.Select("//comment()");
                                        if (commentIt != null)
                                        {
                                            foreach (XPathNavigator comm in commentIt)
                                            {
                                                // Group 1 starts at the first non-space character
                                                // after the colon. Because .* is greedy, it keeps
                                                // any trailing spaces: a comment " Version : abc "
                                                // yields "abc ". Text after a line break is not
                                                // captured, since . does not match a newline.
                                                Regex regex = new Regex(@"Version\s*:\s*([^\s].*)\s*", RegexOptions.CultureInvariant);
                                                Match match = regex.Match(comm.ToString());
                                                if (match.Success)
                                                {
                                                    _version = match.Groups[1].Value;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                        finally
                        {
                            File.Delete(file);
                            File.Delete(fichierTxt);
                        }
                    }
                }
                return _version;
            }
        }

        /// <summary>
        /// Clears the base caches and then this class's three, so the next reads of
        /// InstalledArchitecture, NeedUpdate and Version run their detection or probe again.
        /// </summary>
        public override void ResetPropertiesCaches()
        {
            base.ResetPropertiesCaches();
            _installedArchitecture = Architecture.ArchiNotFound;
            _needUpdate = null;
            _version = null;
        }

        /// <summary>
        /// Puts the result next to the input and appends ".xml" to the full file name. For example,
        /// dir\decl.txt becomes dir\decl.txt.xml, the same name the tool gives its own output.
        /// </summary>
        public override string GetDefaultBilanPath(string txtfile)
        {
            return Path.Combine(Path.GetDirectoryName(txtfile), Path.GetFileName(txtfile) + ".xml");
        }

        /// <summary>
        /// nature and type are not used. Every run starts in update mode, which lets HandleNext
        /// react to update-related exit codes.
        /// </summary>
        public override bool Run(string txtfile, string filebilan, string nature, string type, EventHandler exited)
        {
            return RunCheck(txtfile, filebilan, true, exited);
        }

        /// <summary>
        /// Because this is always true, RunCheck checks Tools.Platform.JavaArchitecture before
        /// every launch.
        /// </summary>
        public override bool NeedJava
        {
            get { return true; }
        }

        public override bool DistinctVersionByArchitecture
        {
            get { return true; }
        }

        public override bool NeedWritableInstallationDir
        {
            get { return true; }
        }

        public override bool CanAutoUpdate
        {
            get { return true; }
        }
    }
}
