namespace N4DS.Norme
{
    using System.Xml.Serialization;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="N4DSNorme")]
    public class NormeReferences {
        
        private RootNode[] rootNodesField;
        
        private string[] rubriquesMatriculeSalarieField;
        
        private string rubriqueNIRSalarieField;
        
        private string rubriquePeriodeSalarieDebutField;
        
        private string rubriquePeriodeSalarieFinField;
        
        private string sousGroupeSalarieField;
        
        private string sousGroupeEntrepriseField;
        
        private string rubriqueNumDeclarationField;
        
        private string rubriqueReferenceField;
        
        private string rubriqueMessageField;
        
        private RubriqueTypeEnvoi rubriqueTypeEnvoiField;
        
        private string rubriqueNormeField;

        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public RootNode[] RootNodes {
            get {
                return this.rootNodesField;
            }
            set {
                this.rootNodesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("Matricule", IsNullable=false)]
        public string[] RubriquesMatriculeSalarie {
            get {
                return this.rubriquesMatriculeSalarieField;
            }
            set {
                this.rubriquesMatriculeSalarieField = value;
            }
        }
        
        public string RubriqueNIRSalarie {
            get {
                return this.rubriqueNIRSalarieField;
            }
            set {
                this.rubriqueNIRSalarieField = value;
            }
        }
        
        public string RubriquePeriodeSalarieDebut {
            get {
                return this.rubriquePeriodeSalarieDebutField;
            }
            set {
                this.rubriquePeriodeSalarieDebutField = value;
            }
        }
        
        public string RubriquePeriodeSalarieFin {
            get {
                return this.rubriquePeriodeSalarieFinField;
            }
            set {
                this.rubriquePeriodeSalarieFinField = value;
            }
        }
        
        public string SousGroupeSalarie {
            get {
                return this.sousGroupeSalarieField;
            }
            set {
                this.sousGroupeSalarieField = value;
            }
        }
        
        public string SousGroupeEntreprise {
            get {
                return this.sousGroupeEntrepriseField;
            }
            set {
                this.sousGroupeEntrepriseField = value;
            }
        }
        
        public string RubriqueNumDeclaration {
            get {
                return this.rubriqueNumDeclarationField;
            }
            set {
                this.rubriqueNumDeclarationField = value;
            }
        }
        
        public string RubriqueReference {
            get {
                return this.rubriqueReferenceField;
            }
            set {
                this.rubriqueReferenceField = value;
            }
        }
        
        public string RubriqueMessage {
            get {
                return this.rubriqueMessageField;
            }
            set {
                this.rubriqueMessageField = value;
            }
        }
        
        public RubriqueTypeEnvoi RubriqueTypeEnvoi {
            get {
                return this.rubriqueTypeEnvoiField;
            }
            set {
                this.rubriqueTypeEnvoiField = value;
            }
        }
        
        public string RubriqueNorme {
            get {
                return this.rubriqueNormeField;
            }
            set {
                this.rubriqueNormeField = value;
            }
        }
    }
}
