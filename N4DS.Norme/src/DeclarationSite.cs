using System.Xml.Serialization;
namespace N4DS.Norme
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="N4DSNorme")]
    public class DeclarationSite {
        private string messageField;
        
        private string nameField;
        
        private string uRLField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="anyURI")]
        public string URL {
            get {
                return this.uRLField;
            }
            set {
                this.uRLField = value;
            }
        }

        #region Object

        #region Extended Properties
        [System.Xml.Serialization.XmlIgnore]
        public bool IsForDefaultMessage {
            get {
                return string.IsNullOrEmpty(Message);
            }
        }
        #endregion Extended Properties

        /// <summary>Check that object is for this Message.</summary>
        /// <param name="msg">Message</param>
        /// <returns>True if object is for this message, else False</returns>
        public bool MatchMessage(string msg) {
            return (IsForDefaultMessage || msg == Message);
        }

        #endregion Object
    }
}
