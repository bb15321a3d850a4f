using System;
using System.Xml.Serialization;
using Tools;

namespace N4DS.Database {
    /// <summary>
    /// Classe reprenant les éléments de déclaration d'une entreprise
    /// </summary>
    public class DeclarationEntreprise {

        /// <summary>
        /// Sous-groupe correspondant à cette déclaration
        /// </summary>
        [XmlIgnore]
        public SousGroupe Entreprise {
            get;
            private set;
        }

        /// <summary>
        /// Fichier hébergeant cette déclaration
        /// </summary>
        /// <remarks>Contient les éléments propres à la norme dans laquelle se trouve cette entreprise</remarks>
        [XmlIgnore]
        public Fichier Fichier {
            get;
            private set;
        }

        /// <summary>
        /// Numéro de déclaration de l'entreprise
        /// </summary>
        [XmlIgnore]
        public string NumDeclaration {
            get {
                if (this.Fichier == null || this.Fichier.Structure == null) {
                    return String.Empty;
                }

                Rubrique rubrique = Entreprise.GetRubriqueRecursive(this.Fichier.Structure.References.RubriqueNumDeclaration);

                if (rubrique != null) {
                    return rubrique.SafeValue;
                }

                return String.Empty;
            }

            set {
                if (this.Fichier == null || this.Fichier.Structure == null) {
                    return;
                }

                Rubrique numDeclaration = Entreprise.GetRubriqueRecursive(this.Fichier.Structure.References.RubriqueNumDeclaration);

                if (numDeclaration != null) {
                    this.Fichier.SetRubriqueValue(numDeclaration, value);
                    
                }
            }
        }


        /// <summary>
        /// Constructeur
        /// </summary>
        /// <param name="entreprise">Entreprise correspondant à cette déclaration</param>
        /// <param name="file">Fichier hébergeant cette déclaration</param>
        public DeclarationEntreprise(SousGroupe entreprise, Fichier file) {
            Entreprise = entreprise;
            Fichier = file;
        }
    }
}
