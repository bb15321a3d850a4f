namespace N4DS.Norme
{
    using System.Xml.Serialization;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="N4DSNorme")]
    public class ControlToolDescriptionURLsVersion {
        
        private string uRLField;
        
        private string regExpField;

        [System.Xml.Serialization.XmlElementAttribute(DataType="anyURI")]
        public string URL {
            get {
                return this.uRLField;
            }
            set {
                this.uRLField = value;
            }
        }
        
        public string RegExp {
            get {
                return this.regExpField;
            }
            set {
                this.regExpField = value;
            }
        }
    }
}
