namespace N4DS.ControlTool.Properties {
    /// <summary>
    ///   Une classe de ressource fortement typée destinée, entre autres, à la consultation des chaînes localisées.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis exécutez de nouveau ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Retourne l'instance ResourceManager mise en cache utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("N4DS.ControlTool.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Remplace la propriété CurrentUICulture du thread actuel pour toutes
        ///   les recherches de ressources à l'aide de cette classe de ressource fortement typée.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à AnalyzingControlTool.
        /// </summary>
        internal static string AnalyzingControlTool {
            get {
                return ResourceManager.GetString("AnalyzingControlTool", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Impossible de fermer le fichier : {0}.
        /// </summary>
        internal static string DSNVAL_CANNOT_CLOSE_FILE {
            get {
                return ResourceManager.GetString("DSNVAL_CANNOT_CLOSE_FILE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Impossible de fermer correctement le fichier Zip.
        /// </summary>
        internal static string DSNVAL_CANNOT_CLOSE_ZIP_FILE {
            get {
                return ResourceManager.GetString("DSNVAL_CANNOT_CLOSE_ZIP_FILE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Une erreur est survenue lors du chargement des certificats..
        /// </summary>
        internal static string DSNVAL_CANNOT_CREATE_NORME_DESCRIPTOR {
            get {
                return ResourceManager.GetString("DSNVAL_CANNOT_CREATE_NORME_DESCRIPTOR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Impossible de créer une instance de {0}.
        /// </summary>
        internal static string DSNVAL_CANNOT_CREATE_PRJ {
            get {
                return ResourceManager.GetString("DSNVAL_CANNOT_CREATE_PRJ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Impossible d'exporter le rapport en cours..
        /// </summary>
        internal static string DSNVAL_CANNOT_EXPORT_CURRENT_REPORT {
            get {
                return ResourceManager.GetString("DSNVAL_CANNOT_EXPORT_CURRENT_REPORT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Impossible d'exporter le rapport au format XML..
        /// </summary>
        internal static string DSNVAL_CANNOT_EXPORT_XML {
            get {
                return ResourceManager.GetString("DSNVAL_CANNOT_EXPORT_XML", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Impossible de charger le fichier : {0}.
        /// </summary>
        internal static string DSNVAL_CANNOT_LOAD_FILE {
            get {
                return ResourceManager.GetString("DSNVAL_CANNOT_LOAD_FILE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Impossible de préparer {0}.
        /// </summary>
        internal static string DSNVAL_CANNOT_PERPARE_PRJ {
            get {
                return ResourceManager.GetString("DSNVAL_CANNOT_PERPARE_PRJ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Impossible de réaliser la validation sémantique du fichier "{0}".
        /// </summary>
        internal static string DSNVAL_CANNOT_PROCESS_SEMAMTIC_VALIDATION {
            get {
                return ResourceManager.GetString("DSNVAL_CANNOT_PROCESS_SEMAMTIC_VALIDATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Impossible de réaliser la validation syntaxique du fichier "{0}".
        /// </summary>
        internal static string DSNVAL_CANNOT_PROCESS_SYNTACTIC_VALIDATION {
            get {
                return ResourceManager.GetString("DSNVAL_CANNOT_PROCESS_SYNTACTIC_VALIDATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Impossible de rafraîchir le dossier..
        /// </summary>
        internal static string DSNVAL_CANNOT_REFRESH_FOLDER {
            get {
                return ResourceManager.GetString("DSNVAL_CANNOT_REFRESH_FOLDER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Impossible de charger la norme sélectionnée, un élément bloquant est survenu..
        /// </summary>
        internal static string DSNVAL_CANNOT_SELECT_GIVEN_NORM {
            get {
                return ResourceManager.GetString("DSNVAL_CANNOT_SELECT_GIVEN_NORM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le site de mise à jour est vide dans la configuration du plugin.
        ///Veuillez vous rapprocher de votre administrateur afin qu&apos;il puisse vérifier la configuration..
        /// </summary>
        internal static string DSNVAL_EC_EMPTY_UPDATESITE {
            get {
                return ResourceManager.GetString("DSNVAL_EC_EMPTY_UPDATESITE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à L&apos;URI indiquée dans la configuration du plugin est incorrecte ou non disponible actuellement.
        ///Veuillez vous rapprocher de votre administrateur ou réessayer plus tard si le site est temporairement indisponible..
        /// </summary>
        internal static string DSNVAL_EC_INCORRECT_URI_UPDATESITE {
            get {
                return ResourceManager.GetString("DSNVAL_EC_INCORRECT_URI_UPDATESITE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le fichier renseigné au paramètre {0} n&apos;existe pas.
        /// </summary>
        internal static string DSNVAL_EC_INPUT_FILE_NOT_EXIST {
            get {
                return ResourceManager.GetString("DSNVAL_EC_INPUT_FILE_NOT_EXIST", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le paramètre &quot;{0}&quot; doit être un entier entre 0 et 100..
        /// </summary>
        internal static string DSNVAL_EC_INVALID_FACTORIZATION_THRESHOLD {
            get {
                return ResourceManager.GetString("DSNVAL_EC_INVALID_FACTORIZATION_THRESHOLD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le paramètre &quot;{0}&quot; doit être un entier supérieur ou égal à 0..
        /// </summary>
        internal static string DSNVAL_EC_INVALID_LIMIT_ANOMALIE {
            get {
                return ResourceManager.GetString("DSNVAL_EC_INVALID_LIMIT_ANOMALIE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le paramètre {0} n&apos;existe pas..
        /// </summary>
        internal static string DSNVAL_EC_INVALID_OPTION {
            get {
                return ResourceManager.GetString("DSNVAL_EC_INVALID_OPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le paramètre &quot;{0}&quot; doit être &quot;{1}&quot;, &quot;{2}&quot; ou &quot;{3}&quot;..
        /// </summary>
        internal static string DSNVAL_EC_INVALID_OUTPUT_TYPE {
            get {
                return ResourceManager.GetString("DSNVAL_EC_INVALID_OUTPUT_TYPE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Définissez l&apos;architecture de la JVM grâce à la propriété System &quot;sun.arch.data.model&quot; (32 ou 64)..
        /// </summary>
        internal static string DSNVAL_EC_JAVA_ARCHI {
            get {
                return ResourceManager.GetString("DSNVAL_EC_JAVA_ARCHI", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à L&apos;architecture de la JVM est 64 bits, la JVM doit être 32 bits ..
        /// </summary>
        internal static string DSNVAL_EC_JAVA_ARCHI_64 {
            get {
                return ResourceManager.GetString("DSNVAL_EC_JAVA_ARCHI_64", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Votre version Java ne correspond pas. Veuillez vous procurer une JRE 32 bits de version 8u31 minimum..
        /// </summary>
        internal static string DSNVAL_EC_JAVA_VERSION {
            get {
                return ResourceManager.GetString("DSNVAL_EC_JAVA_VERSION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le processus de contrôle n&apos;a pas pu aboutir, certains fichiers n&apos;ont pas pu être validés..
        /// </summary>
        internal static string DSNVAL_EC_MSG_INTEGRITY_TEST_FAILED {
            get {
                return ResourceManager.GetString("DSNVAL_EC_MSG_INTEGRITY_TEST_FAILED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Votre plugin n&apos;est pas à jour.
        ///Veuillez utiliser l'interface graphique du plugin ou le lancer en mode console avec le paramètre -ep pour vous mettre à jour avant toute opération de controle..
        /// </summary>
        internal static string DSNVAL_EC_MUST_UPDATE_PRODUCT {
            get {
                return ResourceManager.GetString("DSNVAL_EC_MUST_UPDATE_PRODUCT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pour plus d&apos;information, utilisez  la ligne de commande &quot;/help&quot;..
        /// </summary>
        internal static string DSNVAL_EC_NEED_HELP {
            get {
                return ResourceManager.GetString("DSNVAL_EC_NEED_HELP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Vous devez au moins indiquer le paramètre &quot;{0}&quot; à votre commande..
        /// </summary>
        internal static string DSNVAL_EC_NO_INPUT_FILE {
            get {
                return ResourceManager.GetString("DSNVAL_EC_NO_INPUT_FILE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le dossier renseigné dans le paramètre &quot;{0}&quot; n&apos;existe pas..
        /// </summary>
        internal static string DSNVAL_EC_OUTPUT_DIR_PARMETER_NOT_EXIST {
            get {
                return ResourceManager.GetString("DSNVAL_EC_OUTPUT_DIR_PARMETER_NOT_EXIST", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le paramètre &quot;{0}&quot; n&apos;est pas un chemin de dossier valide..
        /// </summary>
        internal static string DSNVAL_EC_OUTPUT_PARMETER_IS_NOT_DIR {
            get {
                return ResourceManager.GetString("DSNVAL_EC_OUTPUT_PARMETER_IS_NOT_DIR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Votre plugin est déjà à jour..
        /// </summary>
        internal static string DSNVAL_EC_PRODUCT_ALREADY_UP_TO_DATE {
            get {
                return ResourceManager.GetString("DSNVAL_EC_PRODUCT_ALREADY_UP_TO_DATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Une erreur technique fatale est survenue, veuillez contacter votre service support..
        /// </summary>
        internal static string DSNVAL_EC_TECHNICAL_ERROR {
            get {
                return ResourceManager.GetString("DSNVAL_EC_TECHNICAL_ERROR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à La mise à jour du plugin a été correctement réalisée. Veuillez le redémarrer..
        /// </summary>
        internal static string DSNVAL_EC_UPDATE_PRODUCT_DONE {
            get {
                return ResourceManager.GetString("DSNVAL_EC_UPDATE_PRODUCT_DONE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Erreur lors de la mise à jour.
        ///Le process a été arrété pour vous permettre de relancer le process de mise à jour..
        /// </summary>
        internal static string DSNVAL_EC_UPDATE_PRODUCT_FAILED {
            get {
                return ResourceManager.GetString("DSNVAL_EC_UPDATE_PRODUCT_FAILED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le site de mise à jour est actuellement indisponible.
        ///Veuillez vous asssurer d&apos;avoir une connexion internet.
        ///Opération impossible, vous pouvez néanmoins continuer à utiliser votre plugin sans mettre à jour votre logiciel.
        ///Veuillez-nous excuser pour le désagrément..
        /// </summary>
        internal static string DSNVAL_EC_UPDATESITE_NOT_AVAILABLE {
            get {
                return ResourceManager.GetString("DSNVAL_EC_UPDATESITE_NOT_AVAILABLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Impossible d&apos;instancier le descripteur.
        /// </summary>
        internal static string DSNVAL_ERROR_CANNOT_INSTANCIATE_DESCRIPTOR {
            get {
                return ResourceManager.GetString("DSNVAL_ERROR_CANNOT_INSTANCIATE_DESCRIPTOR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Impossible d&apos;instancier le gestionnaire de rapport.
        /// </summary>
        internal static string DSNVAL_ERROR_CANNOT_INSTANCIATE_SERIALIZER {
            get {
                return ResourceManager.GetString("DSNVAL_ERROR_CANNOT_INSTANCIATE_SERIALIZER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Impossible de récupérer le bundle de la norme..
        /// </summary>
        internal static string DSNVAL_ERROR_CANNOT_RETRIEVE_BUNDLE {
            get {
                return ResourceManager.GetString("DSNVAL_ERROR_CANNOT_RETRIEVE_BUNDLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à La classe: {0} doit implémenter l&apos;interface: {1} pour être correctement instanciée.
        /// </summary>
        internal static string DSNVAL_ERROR_CLASS_INSTANCIATED_IS_NOT_DESCRIPTOR {
            get {
                return ResourceManager.GetString("DSNVAL_ERROR_CLASS_INSTANCIATED_IS_NOT_DESCRIPTOR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à La classe: {0} doit implémenter l&apos;interface: {1} pour être correctement instanciée.
        /// </summary>
        internal static string DSNVAL_ERROR_CLASS_INSTANCIATED_IS_NOT_SERIALIZER {
            get {
                return ResourceManager.GetString("DSNVAL_ERROR_CLASS_INSTANCIATED_IS_NOT_SERIALIZER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Une erreur est survenue lors de l&apos;exportation du modèle..
        /// </summary>
        internal static string DSNVAL_ERROR_EXPORT_IMPORT_TEMPLATE {
            get {
                return ResourceManager.GetString("DSNVAL_ERROR_EXPORT_IMPORT_TEMPLATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Une erreur est survenue lors de l&apos;extraction des messages bloquant du/des fichier(s) de &quot;{0}&quot;..
        /// </summary>
        internal static string DSNVAL_ERROR_EXTRACT_SALARIE_MSG_LIST {
            get {
                return ResourceManager.GetString("DSNVAL_ERROR_EXTRACT_SALARIE_MSG_LIST", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Impossible d&apos;ajouter la valeur &quot;{0}&quot; au format ini..
        /// </summary>
        internal static string DSNVAL_ERROR_FORMATER_INI_CANNOT_ADD_VALUE {
            get {
                return ResourceManager.GetString("DSNVAL_ERROR_FORMATER_INI_CANNOT_ADD_VALUE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Impossible de créer le formattage ini, les tailles entre les listes sont différentes.
        /// </summary>
        internal static string DSNVAL_ERROR_FORMATER_INI_NOT_EQUAL_LIST_SIZE {
            get {
                return ResourceManager.GetString("DSNVAL_ERROR_FORMATER_INI_NOT_EQUAL_LIST_SIZE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Impossible de créer le formattage ini, la methode &quot;initOutputDS&quot; doit être appelée au préalable opur initialiser la création du fichier..
        /// </summary>
        internal static string DSNVAL_ERROR_FORMATER_INI_NOT_PREPARE_METHOD_EXECUTED {
            get {
                return ResourceManager.GetString("DSNVAL_ERROR_FORMATER_INI_NOT_PREPARE_METHOD_EXECUTED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Impossible d&apos;initialiser la vue individu..
        /// </summary>
        internal static string DSNVAL_ERROR_INDIVIDUAL_VIEW_INITIALIZATION {
            get {
                return ResourceManager.GetString("DSNVAL_ERROR_INDIVIDUAL_VIEW_INITIALIZATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Impossible de rafraîchir la vue individu..
        /// </summary>
        internal static string DSNVAL_ERROR_INDIVIDUAL_VIEW_REFRESH {
            get {
                return ResourceManager.GetString("DSNVAL_ERROR_INDIVIDUAL_VIEW_REFRESH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Une erreur est survenue lors de la vérification du plugin..
        /// </summary>
        internal static string DSNVAL_ERROR_INTEGRITY_CHECKING {
            get {
                return ResourceManager.GetString("DSNVAL_ERROR_INTEGRITY_CHECKING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Une erreur est survenue lors de la fusion des rapports..
        /// </summary>
        internal static string DSNVAL_ERROR_MERGE_REPORTS {
            get {
                return ResourceManager.GetString("DSNVAL_ERROR_MERGE_REPORTS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Aucune norme disponible..
        /// </summary>
        internal static string DSNVAL_ERROR_NO_NORMS_REGISTERED {
            get {
                return ResourceManager.GetString("DSNVAL_ERROR_NO_NORMS_REGISTERED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Impossible de récupérer le libellé de la nouvelle valeur associé au champ du descripteur: {0}.
        /// </summary>
        internal static string DSNVAL_ERROR_NO_VALUE_FOR_INDIVIDUAL_FIELD {
            get {
                return ResourceManager.GetString("DSNVAL_ERROR_NO_VALUE_FOR_INDIVIDUAL_FIELD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Impossible d&apos;initialiser la vue &quot;Norme dont le descripteur est sélectionné&quot;..
        /// </summary>
        internal static string DSNVAL_ERROR_NORME_VIEW_INITIALIZATION {
            get {
                return ResourceManager.GetString("DSNVAL_ERROR_NORME_VIEW_INITIALIZATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Impossible de rafraîchir la vue &quot;Norme dont le descripteur est sélectionné&quot;..
        /// </summary>
        internal static string DSNVAL_ERROR_NORME_VIEW_REFRESH {
            get {
                return ResourceManager.GetString("DSNVAL_ERROR_NORME_VIEW_REFRESH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Veuillez lancer l&apos;application java pour avoir plus d&apos;informations..
        /// </summary>
        internal static string DSNVAL_ERROR_OPENING_ERROR_LOG {
            get {
                return ResourceManager.GetString("DSNVAL_ERROR_OPENING_ERROR_LOG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le chemin &quot;{0}&quot; doit être un chemin vers un fichier valide.
        /// </summary>
        internal static string DSNVAL_ERROR_PATH_NOT_FILE {
            get {
                return ResourceManager.GetString("DSNVAL_ERROR_PATH_NOT_FILE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Impossible de rafraîchir la vue principale..
        /// </summary>
        internal static string DSNVAL_ERROR_PRINCIPAL_VIEW_REFRESH {
            get {
                return ResourceManager.GetString("DSNVAL_ERROR_PRINCIPAL_VIEW_REFRESH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Impossible d&apos;initialiser la vue principale..
        /// </summary>
        internal static string DSNVAL_ERROR_PRINCIPALVIEW_INITIALIZATION {
            get {
                return ResourceManager.GetString("DSNVAL_ERROR_PRINCIPALVIEW_INITIALIZATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Une erreur est survenue lors du traitement des validations techniques, fonctionelles et des exports du fichier DOS ou déclarative..
        /// </summary>
        internal static string DSNVAL_ERROR_PROCESS_ALL_IN_ONE {
            get {
                return ResourceManager.GetString("DSNVAL_ERROR_PROCESS_ALL_IN_ONE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Une erreur est survenue lors du processus de conversion du fichier &quot;{0}&quot; selon le format &quot;{1}&quot;..
        /// </summary>
        internal static string DSNVAL_ERROR_PROCESS_CONVERTION {
            get {
                return ResourceManager.GetString("DSNVAL_ERROR_PROCESS_CONVERTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Une erreur est survenue lors du processus de conversion du fichier source.
        ///Veuillez vérifier que le format de la norme choisie est compatible avec celui de votre fichier (par ex. conversion d&apos;un NNNE en DSNEE n&apos;est pas autorisé)..
        /// </summary>
        internal static string DSNVAL_ERROR_PROCESS_CONVERTION_FORMAT_NORME {
            get {
                return ResourceManager.GetString("DSNVAL_ERROR_PROCESS_CONVERTION_FORMAT_NORME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Impossible de créer le rapport..
        /// </summary>
        internal static string DSNVAL_ERROR_REPORT_CREATION {
            get {
                return ResourceManager.GetString("DSNVAL_ERROR_REPORT_CREATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Impossible de creer le rapport sur le terminal..
        /// </summary>
        internal static string DSNVAL_ERROR_SERIALISATION_REPORT_HEADLESS {
            get {
                return ResourceManager.GetString("DSNVAL_ERROR_SERIALISATION_REPORT_HEADLESS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Indications sur la technique d&apos;export du fichier &quot;{0}&quot; : {1}.
        /// </summary>
        internal static string DSNVAL_ERROR_TECHNIC_EXPORT {
            get {
                return ResourceManager.GetString("DSNVAL_ERROR_TECHNIC_EXPORT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Indications sur la technique de validation du fichier &quot;{0}&quot; : {1}.
        /// </summary>
        internal static string DSNVAL_ERROR_TECHNIC_VALIDATION {
            get {
                return ResourceManager.GetString("DSNVAL_ERROR_TECHNIC_VALIDATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à L&apos;export pour ce fichier n&apos;est actuellement pas supporté..
        /// </summary>
        internal static string DSNVAL_ERROR_UNSUPPORTED_EXPORT {
            get {
                return ResourceManager.GetString("DSNVAL_ERROR_UNSUPPORTED_EXPORT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Une erreur est survenue lors de la validation sémantique du fichier source..
        /// </summary>
        internal static string DSNVAL_ERROR_VALIDATE_SEMANTIC {
            get {
                return ResourceManager.GetString("DSNVAL_ERROR_VALIDATE_SEMANTIC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Une erreur est survenue pendant l&apos;ouverture du fichier Zip..
        /// </summary>
        internal static string DSNVAL_ERROR_ZIP_FILE_ACCESS {
            get {
                return ResourceManager.GetString("DSNVAL_ERROR_ZIP_FILE_ACCESS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à PrepareControlTool.
        /// </summary>
        internal static string PrepareControlTool {
            get {
                return ResourceManager.GetString("PrepareControlTool", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à WaitingControlTool.
        /// </summary>
        internal static string WaitingControlTool {
            get {
                return ResourceManager.GetString("WaitingControlTool", resourceCulture);
            }
        }
    }
}
