namespace N4DS.Norme
{
    using System.Xml.Serialization;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="N4DSNorme")]
    public class Generator {
        
        private CoplatParameters coplatField;
        
        private N4DSTextParameters n4DSTextField;
        
        private string displayNameField;
        
        private GeneratorFormat formatField;
        
        private string extensionField;

        public CoplatParameters Coplat {
            get {
                return this.coplatField;
            }
            set {
                this.coplatField = value;
            }
        }
        
        public N4DSTextParameters N4DSText {
            get {
                return this.n4DSTextField;
            }
            set {
                this.n4DSTextField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string DisplayName {
            get {
                return this.displayNameField;
            }
            set {
                this.displayNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public GeneratorFormat Format {
            get {
                return this.formatField;
            }
            set {
                this.formatField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
            }
        }
    }
}
