namespace N4DS.Database.Merger.Properties {
    /// <summary>The merger's progress texts, read from Resources.resx.</summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("N4DS.Database.Merger.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        /// <summary>Fusion en cours...</summary>
        internal static string Merging => ResourceManager.GetString("Merging", Culture);

        /// <summary>Clonage en cours...</summary>
        internal static string Cloning => ResourceManager.GetString("Cloning", Culture);

        /// <summary>Tri du fichier...</summary>
        internal static string SortFile => ResourceManager.GetString("SortFile", Culture);

        /// <summary>Calcul en cours...</summary>
        internal static string Calculate => ResourceManager.GetString("Calculate", Culture);

        /// <summary>Fini</summary>
        internal static string Finished => ResourceManager.GetString("Finished", Culture);
    }
}
