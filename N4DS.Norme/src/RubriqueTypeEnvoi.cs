namespace N4DS.Norme
{
    using System.Xml.Serialization;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="N4DSNorme")]
    public class RubriqueTypeEnvoi {
        
        private string codeTestField;
        
        private string codeReelField;
        
        private string valueField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string CodeTest {
            get {
                return this.codeTestField;
            }
            set {
                this.codeTestField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string CodeReel {
            get {
                return this.codeReelField;
            }
            set {
                this.codeReelField = value;
            }
        }
        
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
}
