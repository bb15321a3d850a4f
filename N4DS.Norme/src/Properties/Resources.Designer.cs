namespace N4DS.Norme.Properties {
    /// <summary>The norme's messages, read from Resources.resx.</summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("N4DS.Norme.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        /// <summary>Impossible de charger le fichier de norme '{0}' : {1}</summary>
        internal static string CantLoadFile => ResourceManager.GetString("CantLoadFile", Culture);

        /// <summary>La valeur '{0}' est définie plusieurs fois, différemment, dans la liste '{1}'.</summary>
        internal static string DuplicateEnumValue => ResourceManager.GetString("DuplicateEnumValue", Culture);

        /// <summary>La norme est mal formée.</summary>
        internal static string BadNorme => ResourceManager.GetString("BadNorme", Culture);

        /// <summary>Aucune norme n'a été trouvée dans le dossier '{0}'.</summary>
        internal static string NoNorme => ResourceManager.GetString("NoNorme", Culture);
    }
}
