namespace N4DS.Norme
{
    using System.Xml.Serialization;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="N4DSNorme")]
    public class CoplatParameters {
        
        private uint recordLengthField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint RecordLength {
            get {
                return this.recordLengthField;
            }
            set {
                this.recordLengthField = value;
            }
        }
    }
}
