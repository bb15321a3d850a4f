using System.Xml.Serialization;

namespace N4DS.Norme {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="N4DSNorme")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class NewFileWizardPage {
    
        private NewFileWizardPageID idField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public NewFileWizardPageID ID {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
    }
}
