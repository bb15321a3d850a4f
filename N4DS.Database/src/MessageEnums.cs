namespace N4DS.Database {
    using System.Xml.Serialization;
    using NEODeS.CRM;
    
    
    /// <summary>
    ///Represents a generic NEODeS message.
    ///NEODeS application defines several types of messages depending on their source.
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/N4DSDatabase.xsd")]
    public enum MessageType {
        
        /// <remarks/>
        InformationFPOC,
        
        /// <remarks/>
        Information,
        
        /// <remarks/>
        WarningFPOC,
        
        /// <remarks/>
        Warning,
        
        /// <remarks/>
        ErrorFPOC,
        
        /// <remarks/>
        Error,

        /// <summary>No message.</summary>
        None,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/N4DSDatabase.xsd")]
    public enum MessageSource {
        
        /// <remarks/>
        Generator,
        
        /// <remarks/>
        Editor,
        
        /// <remarks/>
        ControlTool,
        
        /// <remarks/>
        Declaration,
        
        /// <remarks/>
        CRM,
    }
}
