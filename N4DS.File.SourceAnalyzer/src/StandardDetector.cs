/*
 * Chooses the file format for a source file by trying each analyzer defined in this assembly. The
 * constructor uses reflection to find every direct subclass of AnalyzerBase and builds each one
 * with the norm collection. Analyze then asks each analyzer in turn for the file's norm. It
 * returns the format allocated by the first analyzer that recognizes the file, with its Norme set.
 * The analyzers are tried in the order GetTypes returns them, and null comes back when none
 * matches or no norms were supplied.
 */
using System;
using N4DS.File;
using N4DS.Norme.File;
using System.IO;
using System.Reflection;
using System.Collections.ObjectModel;

namespace N4DS.File.SourceAnalyzer
{
    public class StandardDetector
    {
        NormeFileCollection normes;
        string filePath;
        Collection<AnalyzerBase> analyzers = new Collection<AnalyzerBase>();

        public string FilePath
        {
            get { return filePath; }
            // Changing the path affects later Analyze calls; the analyzers are not rebuilt.
            set { filePath = value; }
        }
        public NormeFileCollection Normes
        {
            get { return normes; }
        }

        public StandardDetector(NormeFileCollection normes, string filePath)
        {
            this.normes = normes;
            this.filePath = filePath;
            // Without norms the analyzer list stays empty, so Analyze returns null.
            if (normes == null || normes.Normes.Count == 0)
                return;
            analyzers = GetAnalyzers(normes);
        }

        #region File analysis

        public FileFormatBase Analyze()
        {
            if (analyzers == null || analyzers.Count == 0)
                return null;
            FileFormatBase info = null;
            for (int i = 0; i < analyzers.Count; i++)
            {
                NormeFile file = analyzers[i].GetNorme(filePath);
                if (file != null)
                {   
                    info = analyzers[i].AllocateFormat();
                    // The norm found by the analyzer is attached to the freshly allocated format
                    // before it is returned.
                    info.Norme = file;
                    return info;
                }
            }
            return info;
        }

  
        #endregion


        #region Analyzers
        private static Collection<AnalyzerBase> GetAnalyzers(NormeFileCollection normes)
        {
            Collection<AnalyzerBase> list = new Collection<AnalyzerBase>();
            Assembly assembly = Assembly.GetAssembly(typeof(AnalyzerBase));
            Type[] types = assembly.GetTypes();
            foreach (Type type in types)
                if (type.BaseType == typeof(AnalyzerBase))
                {
                    // Each analyzer needs a public constructor taking a single
                    // NormeFileCollection, since GetConstructor with a type array looks only at
                    // public instance constructors.
                    ConstructorInfo ci = type.GetConstructor(new Type[] { typeof(NormeFileCollection) });
                    AnalyzerBase analyzer = (AnalyzerBase)ci.Invoke(new object[] { normes });
                    list.Add(analyzer);
                }

            return list;
        }
        #endregion
    }
}
