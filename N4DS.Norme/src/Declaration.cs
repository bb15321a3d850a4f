namespace N4DS.Norme
{
    using System.Xml.Serialization;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="N4DSNorme")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FilterDeclaration))]
    public class Declaration {
        
        private eTypeDeclaration typeDeclarationField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public eTypeDeclaration TypeDeclaration {
            get {
                return this.typeDeclarationField;
            }
            set {
                this.typeDeclarationField = value;
            }
        }
    }
}
