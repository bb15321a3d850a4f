/*
 * Finds the report models stored as ".mrt" files under the norme's "Modeles" folder and its
 * subfolders. The welcome model is kept apart as a path and every other file becomes a
 * ModeleStimul. The ModeleStimulProp classes map each model's XML description.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace N4DS.Norme.ModeleStimul
{
    /// <summary>
    /// The report models of a norme: the ".mrt" files of the "Modeles" folder beside the norme
    /// file, "Accueil.mrt" being the welcome model. No folder means no model.
    /// </summary>
    public class ModeleStimulCollection : List<ModeleStimul>
    {
        public const string FolderName = "Modeles";
        public const string WelcomeName = "Accueil.mrt";

        public ModeleStimulCollection(string normePath) {
            string folder = Path.Combine(Path.GetDirectoryName(normePath), FolderName);
            if (!Directory.Exists(folder))
                return;
            // Each other model's id is its path relative to the folder with '\' separators:
            // Modeles\Paie\Bulletin.mrt gives "Paie\Bulletin.mrt".
            foreach (string file in Directory.GetFiles(folder, "*.mrt", SearchOption.AllDirectories)) {
                // Matched on file name only, ignoring case, in any subfolder; if several match,
                // the last one listed is kept.
                if (string.Equals(Path.GetFileName(file), WelcomeName, System.StringComparison.InvariantCultureIgnoreCase))
                    WelcomePath = file;
                else
                    Add(new ModeleStimul(file.Substring(folder.Length + 1).Replace(Path.DirectorySeparatorChar, '\\'), file));
            }
        }

        /// <summary>
        /// True only when the folder gave neither a model nor a welcome file, which also holds when
        /// the folder is missing.
        /// </summary>
        public bool IsEmpty {
            get { return Count == 0 && WelcomePath == null; }
        }

        public string WelcomePath { get; private set; }
    }

    /// <summary>One report model, described by its ".prop.xml" file.</summary>
    public class ModeleStimul : NodeStimul
    {
        public ModeleStimul(string id, string path) : base(id, path) {
        }
    }

    /// <summary>The ".prop.xml" description of a report model.</summary>
    [XmlRoot(Namespace = "N4DSNorme", IsNullable = false)]
    [XmlType(Namespace = "N4DSNorme")]
    public class ModeleStimulProp
    {
        public string DisplayName { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// The element is named "position" in lower case.
        /// </summary>
        [XmlElement("position")]
        public int position { get; set; }

        public string Blocs { get; set; }

        public ModeleStimulPropNotFor NotFor { get; set; }

        public ModeleStimulPropOnlyFor OnlyFor { get; set; }
    }

    [XmlType(Namespace = "N4DSNorme")]
    public class ModeleStimulPropNotFor
    {
        [XmlElement("Message")]
        public string[] Message { get; set; }
    }

    [XmlType(Namespace = "N4DSNorme")]
    public class ModeleStimulPropOnlyFor
    {
        /// <summary>
        /// Read from an attribute; when the attribute is absent the property stays All, the zero
        /// value.
        /// </summary>
        [XmlAttribute()]
        public OnlyForProduct Product { get; set; }

        [XmlElement("Message")]
        public string[] Message { get; set; }
    }
}
