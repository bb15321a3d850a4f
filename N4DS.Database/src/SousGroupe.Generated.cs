namespace N4DS.Database {

    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/N4DSDatabase.xsd")]
    public partial class SousGroupe {
        
        private System.Collections.Generic.List<SousGroupe> sousGroupesField;
        
        private System.Collections.Generic.List<Rubrique> rubriquesField;
        
        private System.Collections.Generic.List<Message> messagesField;
        
        private string idField;
        
        private string codeField;
        
        private bool delayedField;
        
        private bool delayedFieldSpecified;

[System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
public System.Collections.Generic.List<SousGroupe> SousGroupes {
    get {
        return this.sousGroupesField;
    }
    set {
        this.sousGroupesField = value;
    }
}

[System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
public System.Collections.Generic.List<Rubrique> Rubriques {
    get {
        return this.rubriquesField;
    }
    set {
        this.rubriquesField = value;
    }
}

[System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
public System.Collections.Generic.List<Message> Messages {
    get {
        return this.messagesField;
    }
    set {
        this.messagesField = value;
    }
}

[System.Xml.Serialization.XmlAttributeAttribute()]
public string ID {
    get {
        return this.idField;
    }
    set {
        this.idField = value;
    }
}

[System.Xml.Serialization.XmlAttributeAttribute()]
public string Code {
    get {
        return this.codeField;
    }
    set {
        this.codeField = value;
    }
}

[System.Xml.Serialization.XmlAttributeAttribute()]
public bool Delayed {
    get {
        return this.delayedField;
    }
    set {
        this.delayedField = value;
    }
}

[System.Xml.Serialization.XmlIgnoreAttribute()]
public bool DelayedSpecified {
    get {
        return this.delayedFieldSpecified;
    }
    set {
        this.delayedFieldSpecified = value;
    }
}
    }
}
