using System;
using Tools;
using Tools.Scripts;

namespace N4DS.Norme.File
{
    /// <summary>
    /// A norme loaded from its XML file: the prepared norme, its dialog filters, its compiled
    /// scripts and its empty SQLite database.
    /// </summary>
    [Serializable]
    public class NormeFile
    {
        private readonly object _lock = new object();

        public Norme Norme { get; private set; }

        /// <summary>Path of the norme's XML file.</summary>
        public string PathName { get; private set; }

        public string Nom {
            get { return Norme == null ? null : Norme.Nom; }
        }

        public bool IsObsoleteForNewFile {
            get { return Norme.ObsoleteForNewFile; }
        }

        /// <summary>Prepares the norme read from <paramref name="pathName"/> and keeps it.</summary>
        public void Attach(Norme norme, string pathName) {
            norme.Prepare(pathName);
            Norme = norme;
            PathName = pathName;
        }

        public FileFilter GeneratedFileDialogFilter {
            get {
                FileFilter filter = new FileFilter { EveryCompatible = false, EveryFile = false };
                if (Norme.Generators != null)
                    foreach (Generator generator in Norme.Generators)
                        filter.Add(generator.DisplayName, "*." + generator.Extension);
                return filter;
            }
        }

        public FileFilter DatabaseFileDialogFilter {
            get {
                string pattern = System.IO.Path.ChangeExtension("*.", Norme.DatabaseExtension.Value);
                return new FileFilter(Norme.DatabaseExtension.DisplayName, pattern) { EveryCompatible = false, EveryFile = false };
            }
        }

        /// <summary>The compiled calculation and constraint scripts, once PrepareAssembly has run.</summary>
        public ScriptsAssembly Scripts { get; private set; }

        /// <summary>Compiles the norme's scripts (unless an assembly newer than the norme file is there) and loads them.</summary>
        public void PrepareAssembly() {
            lock (_lock) {
                if (Scripts != null)
                    return;
                string assembly = ScriptsAssemblyGenerator.GetAssemblyPathName(Nom);
                if (IsOlderThanNorme(assembly))
                    ScriptsAssemblyGenerator.GenerateAssembly(Norme.GetAllScripts(PathName), Nom);
                Scripts = new ScriptsAssembly(assembly);
            }
        }

        public bool IsEmptySQLiteDBOK { get; set; }

        /// <summary>The norme's empty SQLite database, beside its compiled scripts.</summary>
        public string EmptySQLitePathName {
            get { return System.IO.Path.Combine(ScriptsAssemblyGenerator.AssembliesDirectory, Nom + ".db3"); }
        }

        /// <summary>True when the empty database is missing or older than the norme file.</summary>
        public bool EmptySQLiteDBCreationNeeded() {
            return IsOlderThanNorme(EmptySQLitePathName);
        }

        private bool IsOlderThanNorme(string path) {
            return !System.IO.File.Exists(path) || System.IO.File.GetLastWriteTimeUtc(path) < System.IO.File.GetLastWriteTimeUtc(PathName);
        }
    }
}
