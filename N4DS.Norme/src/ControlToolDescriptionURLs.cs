namespace N4DS.Norme
{
    using System;
    using System.Xml.Serialization;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="N4DSNorme")]
    public class ControlToolDescriptionURLs {
        
        private string downloadField;
        
        private ControlToolDescriptionURLsVersion versionField;
        
        private string cloudField;

        [System.Xml.Serialization.XmlElementAttribute(DataType="anyURI")]
        public string Download {
            get {
                return this.downloadField;
            }
            set {
                this.downloadField = value;
            }
        }
        
        public ControlToolDescriptionURLsVersion Version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="anyURI")]
        public string Cloud {
            get {
                return this.cloudField;
            }
            set {
                this.cloudField = value;
            }
        }
    }
}
