namespace N4DS.Norme
{
    using System.Xml.Serialization;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="N4DSNorme")]
    public class N4DSTextParameters {
        
        private string decimalFormatField;
        
        private string dateFormatField;

        public string DecimalFormat {
            get {
                return this.decimalFormatField;
            }
            set {
                this.decimalFormatField = value;
            }
        }
        
        public string DateFormat {
            get {
                return this.dateFormatField;
            }
            set {
                this.dateFormatField = value;
            }
        }
    }
}
