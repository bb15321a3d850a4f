/*
 * Gathers the norme files found under a folder and offers views over them. DetectNormes walks the
 * folder tree, deserializes each candidate and appends the loadable ones to the single private
 * list. Every other property rebuilds its result from that list on each read, so the results are
 * snapshots and each read costs a pass over all normes.
 */
using System;
using System.Collections.ObjectModel;
using Tools;

namespace N4DS.Norme.File
{
    [Serializable]
    public class NormeFileCollection
    {
		#region Constants

        /// <summary>
        /// Used as the search pattern "*.xml" in every subfolder, so any XML file is tried, and
        /// those that are not normes drop out through the caught exceptions.
        /// </summary>
        public const string NormeFileExtension = ".xml";

        #endregion // Constants
        #region Propriétés

        /// <summary>
        /// Attribut contenant les normes.
        /// </summary>
        public System.Collections.Generic.ICollection<NormeFile> Normes
        {
            // Hands out the live list, so changes made through it change the collection.
            get { return normes; }
        }

		/// <summary>
		/// Attribut contenant les normes non obsolètes
		/// </summary>
		public System.Collections.Generic.ICollection<NormeFile> ValidNormes
		{
			get {
				// A new list is made on each read; adding to it leaves the collection untouched.
				Collection<NormeFile> validNormes = new Collection<NormeFile>();
				foreach(var nf in normes)
				{
					if (!nf.IsObsoleteForNewFile) validNormes.Add(nf);
				}
				return validNormes;
			}
		}

        public N4DS.Norme.ControlTools.ControlToolsCollection ControlTools {
            get {
                N4DS.Norme.ControlTools.ControlToolsCollection controlTools = new N4DS.Norme.ControlTools.ControlToolsCollection();
                foreach (NormeFile normeFile in this.normes) {
                    // Normes without control tools are skipped, and the tools of the others are
                    // added in list order.
                    if (normeFile.Norme.ControlTools != null) {
                        foreach (ControlToolDescription controlTool in normeFile.Norme.ControlTools) {
                            controlTools.Add(controlTool);
                        }
                    }
                }
                return controlTools;
            }
        }

        /// <summary>
		/// Filtre de type de fichiers à utiliser dans les fenêtres d'ouverture ou de sauvegarde.
		/// </summary>
		public FileFilter GeneratedFileDialogFilter
		{
			get {
			    FileFilter filter = new FileFilter();
			    foreach (NormeFile norme in Normes)
				    filter.Add(norme.GeneratedFileDialogFilter);
			    return filter;
			}
		}

		/// <summary>
		/// Filtre de type de fichiers à utiliser dans les fenêtres d'ouverture ou de sauvegarde.
		/// </summary>
		public FileFilter DatabaseFileDialogFilter
		{
			get {
			    FileFilter filter = new FileFilter();
			    foreach (NormeFile norme in Normes)
				    filter.Add(norme.DatabaseFileDialogFilter);
			    return filter;
			}
		}
        #endregion

        #region Méthodes

        public void DetectNormes(string path)
        {
            System.IO.DirectoryInfo dir = new System.IO.DirectoryInfo(path);
            System.IO.FileInfo[] files = null;
            try {
                files = dir.GetFiles("*" + NormeFileExtension, System.IO.SearchOption.AllDirectories);
            } catch (System.Exception) {
                // Any failure listing the folder, such as a missing path, becomes a NormeException
                // with the folder in its message.
                throw new NormeException(string.Format(Properties.Resources.NoNorme, path));
            }
            // A file that fails with one of the four caught exception types is skipped silently;
            // any other exception stops the scan and keeps the files already added. Entries are
            // appended without clearing, so a second call adds them again.
            foreach (System.IO.FileInfo file in files) {
                try {
                    Norme norm = Norme.Deserialize(file.FullName);
                    if (norm != null) {
                        NormeFile nfile = new NormeFile();
                        nfile.Attach(norm, file.FullName);
                        normes.Add(nfile);
                    }
                } catch (System.IO.IOException) {
                } catch (System.InvalidOperationException) {
                } catch (System.Xml.XmlException) {
                } catch (NormeException) {
                }
            }
        }

        /// <summary>
        /// Returns the first norme whose Nom is equal by ordinal, case-sensitive comparison, or
        /// null.
        /// </summary>
        public NormeFile GetNormeFile(string nom) {
            foreach (NormeFile norme in normes)
                if (norme.Nom == nom)
                    return norme;
            return null;
        }
        #endregion

        #region Membres

        private Collection<NormeFile> normes = new Collection<NormeFile>();
        #endregion
    }
}
