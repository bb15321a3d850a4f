namespace N4DS.Database.Properties {
    /// <summary>
    ///   Une classe de ressource fortement typée destinée, entre autres, à consulter les chaînes localisées.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder.
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis réexécutez ResGen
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("N4DS.Database.Properties.Resources", typeof(Resources).Assembly);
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
        ///   Recherche une chaîne localisée semblable à Incorrect value(s).
        /// </summary>
        internal static string DataErrorBadValues {
            get {
                return ResourceManager.GetString("DataErrorBadValues", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Contient des caractères interdits.
        /// </summary>
        internal static string DataErrorCharacters {
            get {
                return ResourceManager.GetString("DataErrorCharacters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Valeur supprimée.
        /// </summary>
        internal static string DataErrorDeletedValue {
            get {
                return ResourceManager.GetString("DataErrorDeletedValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Value must not be empty.
        /// </summary>
        internal static string DataErrorEmpty {
            get {
                return ResourceManager.GetString("DataErrorEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Valeur mal formatée. Premier caractère interdit.
        /// </summary>
        internal static string DataErrorFirstCharacter {
            get {
                return ResourceManager.GetString("DataErrorFirstCharacter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Date doit être au format AAAAMMJJ.
        /// </summary>
        internal static string DataErrorFormatDate {
            get {
                return ResourceManager.GetString("DataErrorFormatDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Valeur mal formatée. Ghost Character.
        /// </summary>
        internal static string DataErrorGhost {
            get {
                return ResourceManager.GetString("DataErrorGhost", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Value must be an integer.
        /// </summary>
        internal static string DataErrorIsInteger {
            get {
                return ResourceManager.GetString("DataErrorIsInteger", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Valeur mal formatée. Caractère spécial isolé.
        /// </summary>
        internal static string DataErrorIsolatedSpecialChar {
            get {
                return ResourceManager.GetString("DataErrorIsolatedSpecialChar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 
        ///Un montant est non signé. Vous avez saisi un montant négatif.
        ///Si vous voulez déclarer un remboursement, vous devez indiquer un montant en ligne Dn1P et non en ligne DnP..
        /// </summary>
        internal static string DataErrorIsSigned {
            get {
                return ResourceManager.GetString("DataErrorIsSigned", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Valeur mal formatée. Dernier caractère interdit.
        /// </summary>
        internal static string DataErrorLastCharacter {
            get {
                return ResourceManager.GetString("DataErrorLastCharacter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Valeur mal formatée. Email id incorrect.
        /// </summary>
        internal static string DataErrorMailFormatBad {
            get {
                return ResourceManager.GetString("DataErrorMailFormatBad", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Valeur mal formatée. Il faut une adresse mail.
        /// </summary>
        internal static string DataErrorMailFormatNeeded {
            get {
                return ResourceManager.GetString("DataErrorMailFormatNeeded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Value must not be longer than {0} character(s).
        /// </summary>
        internal static string DataErrorMaxLength {
            get {
                return ResourceManager.GetString("DataErrorMaxLength", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Value must be less than {0}
        ///.
        /// </summary>
        internal static string DataErrorMaxValue {
            get {
                return ResourceManager.GetString("DataErrorMaxValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Value must be less than or equal to {0}
        ///.
        /// </summary>
        internal static string DataErrorMaxValueOrEqual {
            get {
                return ResourceManager.GetString("DataErrorMaxValueOrEqual", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Value must not be shorter than {0} character(s).
        /// </summary>
        internal static string DataErrorMinLength {
            get {
                return ResourceManager.GetString("DataErrorMinLength", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Value must be greater than {0}
        ///.
        /// </summary>
        internal static string DataErrorMinValue {
            get {
                return ResourceManager.GetString("DataErrorMinValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Value must be greater than or equal to {0}
        ///.
        /// </summary>
        internal static string DataErrorMinValueOrEqual {
            get {
                return ResourceManager.GetString("DataErrorMinValueOrEqual", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Valeur non renseignée et rubrique obligatoire.
        /// </summary>
        internal static string DataErrorRequired {
            get {
                return ResourceManager.GetString("DataErrorRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Value must not be negative or greater than 100
        ///.
        /// </summary>
        internal static string DataErrorRulePercentage {
            get {
                return ResourceManager.GetString("DataErrorRulePercentage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Montant déclaré doit être multiple de 10 000.
        /// </summary>
        internal static string DataErrorRuleTenThousands {
            get {
                return ResourceManager.GetString("DataErrorRuleTenThousands", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Uppercase character(s) are not authorized..
        /// </summary>
        internal static string DataErrorRuleUpperCase {
            get {
                return ResourceManager.GetString("DataErrorRuleUpperCase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Valeur mal formatée. Séparateurs trop nombreux.
        /// </summary>
        internal static string DataErrorSeparatorManyTimes {
            get {
                return ResourceManager.GetString("DataErrorSeparatorManyTimes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Valeur mal formatée. Mauvais usage des séparateurs.
        /// </summary>
        internal static string DataErrorSeparatorUsage {
            get {
                return ResourceManager.GetString("DataErrorSeparatorUsage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Zéro non autorisé..
        /// </summary>
        internal static string DataErrorZeroRefused {
            get {
                return ResourceManager.GetString("DataErrorZeroRefused", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Date doit être entre {0} et {1}.
        /// </summary>
        internal static string DateRangeViolation {
            get {
                return ResourceManager.GetString("DateRangeViolation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Erreur dans le contrôle {0} : {1}.
        /// </summary>
        internal static string ErrorControlTool {
            get {
                return ResourceManager.GetString("ErrorControlTool", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Erreur de l&apos;éditeur : {0}\n{2}.
        /// </summary>
        internal static string ErrorEditor {
            get {
                return ResourceManager.GetString("ErrorEditor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Erreur de génération : {0}\n{1}.
        /// </summary>
        internal static string ErrorGenerator {
            get {
                return ResourceManager.GetString("ErrorGenerator", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Erreur : la rubrique dans le fichier n&apos;existe pas dans les normes (regle 30.2). Rubrique inconnue = {0}.
        /// </summary>
        internal static string ErrorUnknownRubrique {
            get {
                return ResourceManager.GetString("ErrorUnknownRubrique", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Erreur : le sous-groupe dans le fichier n&apos;existe pas dans les normes (règle 30.2). Sous groupe inconnu = {0}.
        /// </summary>
        internal static string ErrorUnknownSubgroup {
            get {
                return ResourceManager.GetString("ErrorUnknownSubgroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à La rubrique ARR (obligatoire) est manquante..
        /// </summary>
        internal static string RootSubgroup {
            get {
                return ResourceManager.GetString("RootSubgroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à La rubrique {0} n&apos;existe pas pour la période {1}. Fichier non conforme (règle 30.2)..
        /// </summary>
        internal static string RubricNotExistentInStandard {
            get {
                return ResourceManager.GetString("RubricNotExistentInStandard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ligne n°{0} : rubrique {1}..
        /// </summary>
        internal static string ShowRubrique {
            get {
                return ResourceManager.GetString("ShowRubrique", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Lignes n°{0} à {1} : groupe {2}..
        /// </summary>
        internal static string ShowSousGroupe {
            get {
                return ResourceManager.GetString("ShowSousGroupe", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à {Espace}.
        /// </summary>
        internal static string SpaceCharName {
            get {
                return ResourceManager.GetString("SpaceCharName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 1 erreur..
        /// </summary>
        internal static string StatusBarInfosError {
            get {
                return ResourceManager.GetString("StatusBarInfosError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à {0} erreurs..
        /// </summary>
        internal static string StatusBarInfosErrors {
            get {
                return ResourceManager.GetString("StatusBarInfosErrors", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 1 information..
        /// </summary>
        internal static string StatusBarInfosInformation {
            get {
                return ResourceManager.GetString("StatusBarInfosInformation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à {0} informations..
        /// </summary>
        internal static string StatusBarInfosInformations {
            get {
                return ResourceManager.GetString("StatusBarInfosInformations", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pas d&apos;anomalie..
        /// </summary>
        internal static string StatusBarInfosNoError {
            get {
                return ResourceManager.GetString("StatusBarInfosNoError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 1 avertissement..
        /// </summary>
        internal static string StatusBarInfosWarning {
            get {
                return ResourceManager.GetString("StatusBarInfosWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à {0} avertissements..
        /// </summary>
        internal static string StatusBarInfosWarnings {
            get {
                return ResourceManager.GetString("StatusBarInfosWarnings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le sous-groupe {0} est obligatoire : N° ligne {1} - position : {2} - occurrence : {3}..
        /// </summary>
        internal static string StructureErrorMissing {
            get {
                return ResourceManager.GetString("StructureErrorMissing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le sous-groupe {0} est en trop : N° ligne {1} - position : {2} - occurrence : {3}..
        /// </summary>
        internal static string StructureErrorMustRemove {
            get {
                return ResourceManager.GetString("StructureErrorMustRemove", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Il manque le sous-groupe {0} : N° ligne {1} - position : {2} - occurrence : {3}..
        /// </summary>
        internal static string StructureErrorNotEnough {
            get {
                return ResourceManager.GetString("StructureErrorNotEnough", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Il y a {0} sous-groupe {1} en trop : N° ligne {2} - position : {3} - occurrence : {4}..
        /// </summary>
        internal static string StructureErrorTooMany {
            get {
                return ResourceManager.GetString("StructureErrorTooMany", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le sous-groupe {0} n&apos;existe pas dans les normes pour la période {1}. Fichier non conforme (règle 30.2)..
        /// </summary>
        internal static string SubgroupNotExistentInStandard {
            get {
                return ResourceManager.GetString("SubgroupNotExistentInStandard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le sous-groupe {0} est inconnu : N° ligne {1}..
        /// </summary>
        internal static string SubgroupUnkown {
            get {
                return ResourceManager.GetString("SubgroupUnkown", resourceCulture);
            }
        }
    }
}
