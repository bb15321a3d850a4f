namespace PRIVIVAN.EDI.WebService.jedeclare
{
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    /// <summary>
    /// Client of the declaration-filing service (document/literal, bare messages), at the address of
    /// the setting DeclarationEDI_jedeclare_CommunicationV2Service.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [WebServiceBindingAttribute(Name = "CommunicationV2ServiceSoapBinding", Namespace = CommunicationV2Service.Namespace)]
    public partial class CommunicationV2Service : SoapHttpClientProtocol
    {
        public const string Namespace = "http://communication.v2.ws.jedeclare.com/";

        public CommunicationV2Service()
        {
            this.Url = global::PRIVIVAN.EDI.WebService.Properties.Settings.Default.DeclarationEDI_jedeclare_CommunicationV2Service;
        }

        [SoapDocumentMethodAttribute("", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElementAttribute("DeposeInterchangeResponse", Namespace = Namespace)]
        public DeposeInterchangeResponse DeposeInterchange([XmlElementAttribute(Namespace = Namespace)] DeposeInterchangeRequest DeposeInterchangeRequest)
        {
            object[] results = this.Invoke("DeposeInterchange", new object[] { DeposeInterchangeRequest });
            return ((DeposeInterchangeResponse)(results[0]));
        }

        [SoapDocumentMethodAttribute("", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElementAttribute("ListeDisponibiliteResponse", Namespace = Namespace)]
        public ListeDisponibiliteResponse ListeDisponibilite([XmlElementAttribute(Namespace = Namespace)] ListeDisponibiliteRequest ListeDisponibiliteRequest)
        {
            object[] results = this.Invoke("ListeDisponibilite", new object[] { ListeDisponibiliteRequest });
            return ((ListeDisponibiliteResponse)(results[0]));
        }

        [SoapDocumentMethodAttribute("", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElementAttribute("DemandeAccuseResponse", Namespace = Namespace)]
        public DemandeAccuseResponse DemandeAccuse([XmlElementAttribute(Namespace = Namespace)] DemandeAccuseRequest DemandeAccuseRequest)
        {
            object[] results = this.Invoke("DemandeAccuse", new object[] { DemandeAccuseRequest });
            return ((DemandeAccuseResponse)(results[0]));
        }
    }

    [System.SerializableAttribute()]
    [XmlTypeAttribute(Namespace = CommunicationV2Service.Namespace)]
    public partial class Authentification
    {
        public string nom { get; set; }
        public string motDePasse { get; set; }
    }

    [System.SerializableAttribute()]
    [XmlTypeAttribute(Namespace = CommunicationV2Service.Namespace)]
    public partial class Identification
    {
        public string editeur { get; set; }
        public string logiciel { get; set; }
        public string version { get; set; }
    }

    [System.SerializableAttribute()]
    [XmlTypeAttribute(Namespace = CommunicationV2Service.Namespace)]
    public partial class Depot
    {
        public string contentType { get; set; }
        public string pieceJointe { get; set; }
        public string sujet { get; set; }
        public string typeProcedure { get; set; }
    }

    [System.SerializableAttribute()]
    [XmlTypeAttribute(Namespace = CommunicationV2Service.Namespace)]
    public partial class RequeteListe
    {
        public string statutPiece { get; set; }
        public string typeProcedure { get; set; }
        public string typeDeListe { get; set; }
        public string dateDebut { get; set; }
        public string dateFin { get; set; }
    }

    [System.SerializableAttribute()]
    [XmlTypeAttribute(Namespace = CommunicationV2Service.Namespace)]
    public partial class RequeteDemandePiece
    {
        public string numero { get; set; }
        public string typePiece { get; set; }
        public string mimeTypeReponse { get; set; }
    }

    [System.SerializableAttribute()]
    [XmlTypeAttribute(Namespace = CommunicationV2Service.Namespace)]
    public partial class DeposeInterchangeRequest
    {
        public Authentification Authentification { get; set; }
        public Identification Identification { get; set; }
        public Depot Depot { get; set; }
    }

    [System.SerializableAttribute()]
    [XmlTypeAttribute(Namespace = CommunicationV2Service.Namespace)]
    public partial class ListeDisponibiliteRequest
    {
        public Authentification Authentification { get; set; }
        public Identification Identification { get; set; }
        public RequeteListe RequeteListe { get; set; }
    }

    [System.SerializableAttribute()]
    [XmlTypeAttribute(Namespace = CommunicationV2Service.Namespace)]
    public partial class DemandeAccuseRequest
    {
        public Authentification Authentification { get; set; }
        public Identification Identification { get; set; }
        public RequeteDemandePiece RequeteDemandePiece { get; set; }
    }

    /// <summary>The deposit's return code and the number given to the filed interchange.</summary>
    [System.SerializableAttribute()]
    [XmlTypeAttribute(Namespace = CommunicationV2Service.Namespace)]
    public partial class DeposeInterchangeResponse
    {
        public string codeRetour { get; set; }
        public string numero { get; set; }
    }

    [System.SerializableAttribute()]
    [XmlTypeAttribute(Namespace = CommunicationV2Service.Namespace)]
    public partial class ListeDisponibiliteResponse
    {
        public string codeRetour { get; set; }

        [XmlArrayItemAttribute("InfoListe", IsNullable = false)]
        public InfoListe[] listeInfo { get; set; }
    }

    /// <summary>The return code and the acknowledgment, a MIME message in base64.</summary>
    [System.SerializableAttribute()]
    [XmlTypeAttribute(Namespace = CommunicationV2Service.Namespace)]
    public partial class DemandeAccuseResponse
    {
        public string codeRetour { get; set; }
        public string pieceJointe { get; set; }
    }

    [System.SerializableAttribute()]
    [XmlTypeAttribute(Namespace = CommunicationV2Service.Namespace)]
    public partial class DeposeIncidentResponse
    {
        public string codeRetour { get; set; }
    }

    /// <summary>An available acknowledgment: its kind (00 to 03) and its interchange's number.</summary>
    [System.SerializableAttribute()]
    [XmlTypeAttribute(Namespace = CommunicationV2Service.Namespace)]
    public partial class InfoListe
    {
        public string typeDePiece { get; set; }
        public string numero { get; set; }
    }
}
