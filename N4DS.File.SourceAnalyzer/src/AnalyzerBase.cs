/*
 * Defines the shared base for source file analyzers. Each subclass receives the norm collection
 * through this constructor, which immediately builds the list of rubric codes that identify a
 * norm. Subclasses then implement GetNorme to recognize a file's norm and AllocateFormat to create
 * the matching format object, reading NormeRubs and Normes without being able to replace them.
 */
using System;
using N4DS.Norme.File;
using System.Collections.ObjectModel;

namespace N4DS.File.SourceAnalyzer 
{
    public abstract class AnalyzerBase 
    {
        private NormeFileCollection normes;
        /// <summary>
        /// Starts as an empty collection, so NormeRubs is not null even when the norm list is empty
        /// and the builder returns early.
        /// </summary>
        private Collection<string> normeRubs = new Collection<string>();

        public abstract NormeFile GetNorme (string filePath) ;
        public abstract FileFormatBase AllocateFormat () ;

        #region Properties
        protected Collection<string> NormeRubs
        {
            get { return normeRubs; }

        }

        protected NormeFileCollection Normes
        {
            get {return normes;}
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Initialise un nouvelle instance de la classe <see cref="T:AnalyzerBase"/>.
        /// </summary>
        /// <param name="normes">Les normes.</param>
        protected AnalyzerBase(NormeFileCollection normes)
        {
            this.normes = normes;
            // Runs during base construction, before the subclass constructor body executes.
            GenerateListRubriquesNormes();

        }
        #endregion

        #region Single Value Rubrique
        /// <summary>
        /// Generate la liste des rubriques concernees par les normes
        /// </summary>
        private void GenerateListRubriquesNormes()
        {
            if (normes == null || normes.Normes == null || normes.Normes.Count == 0)
                return;
            normeRubs = new Collection<string>();
            foreach (NormeFile file in normes.Normes)
            {
                // Norms without a rubric code are skipped, and duplicate codes are added again.
                if (!string.IsNullOrEmpty(file.Norme.References.RubriqueNorme))
                    normeRubs.Add( file.Norme.References.RubriqueNorme);
            }
        }

        #endregion
    }

}
