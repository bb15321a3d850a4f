namespace PRIVIVAN.EDI.WebService {
    /// <summary>
    ///   Une classe de ressource fortement typée destinée, entre autres, à la consultation des chaînes localisées.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis relancez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Enums {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Enums() {
        }
        
        /// <summary>
        ///   Retourne l'instance ResourceManager mise en cache utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("PRIVIVAN.EDI.WebService.Enums", typeof(Enums).Assembly);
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
        
        internal static string DeclarationEDI_StatutPiece_All_Label {
            get {
                return ResourceManager.GetString("DeclarationEDI_StatutPiece_All_Label", resourceCulture);
            }
        }
        
        internal static string DeclarationEDI_StatutPiece_New_Label {
            get {
                return ResourceManager.GetString("DeclarationEDI_StatutPiece_New_Label", resourceCulture);
            }
        }
        
        internal static string DeclarationEDI_TypeListe_Acs_Label {
            get {
                return ResourceManager.GetString("DeclarationEDI_TypeListe_Acs_Label", resourceCulture);
            }
        }
        
        internal static string DeclarationEDI_TypeListe_AcsAndArs_Label {
            get {
                return ResourceManager.GetString("DeclarationEDI_TypeListe_AcsAndArs_Label", resourceCulture);
            }
        }
        
        internal static string DeclarationEDI_TypeListe_Ads_Label {
            get {
                return ResourceManager.GetString("DeclarationEDI_TypeListe_Ads_Label", resourceCulture);
            }
        }
        
        internal static string DeclarationEDI_TypeListe_All_Label {
            get {
                return ResourceManager.GetString("DeclarationEDI_TypeListe_All_Label", resourceCulture);
            }
        }
        
        internal static string DeclarationEDI_TypeListe_AllExceptAds_Label {
            get {
                return ResourceManager.GetString("DeclarationEDI_TypeListe_AllExceptAds_Label", resourceCulture);
            }
        }
        
        internal static string DeclarationEDI_TypeListe_Ars_Label {
            get {
                return ResourceManager.GetString("DeclarationEDI_TypeListe_Ars_Label", resourceCulture);
            }
        }
        
        internal static string DeclarationEDI_TypeListe_Rcp_Label {
            get {
                return ResourceManager.GetString("DeclarationEDI_TypeListe_Rcp_Label", resourceCulture);
            }
        }
        
        internal static string DeclarationEDI_TypePiece_Acs_Label {
            get {
                return ResourceManager.GetString("DeclarationEDI_TypePiece_Acs_Label", resourceCulture);
            }
        }
        
        internal static string DeclarationEDI_TypePiece_Ads_Label {
            get {
                return ResourceManager.GetString("DeclarationEDI_TypePiece_Ads_Label", resourceCulture);
            }
        }
        
        internal static string DeclarationEDI_TypePiece_Ars_Label {
            get {
                return ResourceManager.GetString("DeclarationEDI_TypePiece_Ars_Label", resourceCulture);
            }
        }
        
        internal static string DeclarationEDI_TypePiece_Rcp_Label {
            get {
                return ResourceManager.GetString("DeclarationEDI_TypePiece_Rcp_Label", resourceCulture);
            }
        }
        
        internal static string DeclarationEDI_TypeProcedure_Archive_Label {
            get {
                return ResourceManager.GetString("DeclarationEDI_TypeProcedure_Archive_Label", resourceCulture);
            }
        }
        
        internal static string DeclarationEDI_TypeProcedure_Campagne_Label {
            get {
                return ResourceManager.GetString("DeclarationEDI_TypeProcedure_Campagne_Label", resourceCulture);
            }
        }
        
        internal static string DeclarationEDI_TypeProcedure_Dadsu_Label {
            get {
                return ResourceManager.GetString("DeclarationEDI_TypeProcedure_Dadsu_Label", resourceCulture);
            }
        }
        
        internal static string DeclarationEDI_TypeProcedure_Deb_Label {
            get {
                return ResourceManager.GetString("DeclarationEDI_TypeProcedure_Deb_Label", resourceCulture);
            }
        }
        
        internal static string DeclarationEDI_TypeProcedure_Dna_Label {
            get {
                return ResourceManager.GetString("DeclarationEDI_TypeProcedure_Dna_Label", resourceCulture);
            }
        }
        
        internal static string DeclarationEDI_TypeProcedure_Drp_Label {
            get {
                return ResourceManager.GetString("DeclarationEDI_TypeProcedure_Drp_Label", resourceCulture);
            }
        }
        
        internal static string DeclarationEDI_TypeProcedure_Dsi_Label {
            get {
                return ResourceManager.GetString("DeclarationEDI_TypeProcedure_Dsi_Label", resourceCulture);
            }
        }
        
        internal static string DeclarationEDI_TypeProcedure_Dsn_Label {
            get {
                return ResourceManager.GetString("DeclarationEDI_TypeProcedure_Dsn_Label", resourceCulture);
            }
        }
        
        internal static string DeclarationEDI_TypeProcedure_Ducs_Label {
            get {
                return ResourceManager.GetString("DeclarationEDI_TypeProcedure_Ducs_Label", resourceCulture);
            }
        }
        
        internal static string DeclarationEDI_TypeProcedure_Due_Label {
            get {
                return ResourceManager.GetString("DeclarationEDI_TypeProcedure_Due_Label", resourceCulture);
            }
        }
        
        internal static string DeclarationEDI_TypeProcedure_Facture_Label {
            get {
                return ResourceManager.GetString("DeclarationEDI_TypeProcedure_Facture_Label", resourceCulture);
            }
        }
        
        internal static string DeclarationEDI_TypeProcedure_Paie_Label {
            get {
                return ResourceManager.GetString("DeclarationEDI_TypeProcedure_Paie_Label", resourceCulture);
            }
        }
        
        internal static string DeclarationEDI_TypeProcedure_Releve_Label {
            get {
                return ResourceManager.GetString("DeclarationEDI_TypeProcedure_Releve_Label", resourceCulture);
            }
        }
        
        internal static string DeclarationEDI_TypeProcedure_Tdfc_Label {
            get {
                return ResourceManager.GetString("DeclarationEDI_TypeProcedure_Tdfc_Label", resourceCulture);
            }
        }
        
        internal static string DeclarationEDI_TypeProcedure_Tva_Label {
            get {
                return ResourceManager.GetString("DeclarationEDI_TypeProcedure_Tva_Label", resourceCulture);
            }
        }
    }
}
