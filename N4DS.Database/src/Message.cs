#pragma warning disable 1591

namespace N4DS.Database {
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/N4DSDatabase.xsd")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class Message {
        
        private MessageType typeField;
        
        private MessageSource sourceField;
        
        private string textField;
        
        private string idField;
        
        /// <remarks/>
        public MessageType Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        /// <remarks/>
        public MessageSource Source {
            get {
                return this.sourceField;
            }
            set {
                this.sourceField = value;
            }
        }
        
        /// <remarks/>
        public string Text {
            get {
                return this.textField;
            }
            set {
                this.textField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ID {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }

        public Message() {
        }

        public Message(NEODeS.CRM.description_anomalie_type description) {
             Type = MessageType(description);
             Source = MessageSource.CRM;
             Text = description.message;
        }

        public static MessageType MessageType(NEODeS.CRM.description_anomalie_type description) {
             switch (description.categorie) {
                    case NEODeS.CRM.categorie_anomalie_type.e:
                        return N4DS.Database.MessageType.Error;
                case NEODeS.CRM.categorie_anomalie_type.w:
                        return N4DS.Database.MessageType.Warning;
                default:
                 throw new System.NotImplementedException();
             }
        }

    }
}
