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

        private System.Threading.SendOrPostCallback DeposeInterchangeOperationCompleted;
        private System.Threading.SendOrPostCallback ListeDisponibiliteOperationCompleted;
        private System.Threading.SendOrPostCallback DemandeAccuseOperationCompleted;
        private System.Threading.SendOrPostCallback DeposeIncidentOperationCompleted;

        public CommunicationV2Service()
        {
            this.Url = global::PRIVIVAN.EDI.WebService.Properties.Settings.Default.DeclarationEDI_jedeclare_CommunicationV2Service;
        }

        public event DeposeInterchangeCompletedEventHandler DeposeInterchangeCompleted;
        public event ListeDisponibiliteCompletedEventHandler ListeDisponibiliteCompleted;
        public event DemandeAccuseCompletedEventHandler DemandeAccuseCompleted;
        public event DeposeIncidentCompletedEventHandler DeposeIncidentCompleted;

        [SoapDocumentMethodAttribute("", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElementAttribute("DeposeInterchangeResponse", Namespace = Namespace)]
        public DeposeInterchangeResponse DeposeInterchange([XmlElementAttribute(Namespace = Namespace)] DeposeInterchangeRequest DeposeInterchangeRequest)
        {
            object[] results = this.Invoke("DeposeInterchange", new object[] { DeposeInterchangeRequest });
            return ((DeposeInterchangeResponse)(results[0]));
        }

        public void DeposeInterchangeAsync(DeposeInterchangeRequest DeposeInterchangeRequest, object userState)
        {
            if ((this.DeposeInterchangeOperationCompleted == null))
                this.DeposeInterchangeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeposeInterchangeOperationCompleted);
            this.InvokeAsync("DeposeInterchange", new object[] { DeposeInterchangeRequest }, this.DeposeInterchangeOperationCompleted, userState);
        }

        private void OnDeposeInterchangeOperationCompleted(object arg)
        {
            if ((this.DeposeInterchangeCompleted != null))
            {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.DeposeInterchangeCompleted(this, new DeposeInterchangeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [SoapDocumentMethodAttribute("", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElementAttribute("ListeDisponibiliteResponse", Namespace = Namespace)]
        public ListeDisponibiliteResponse ListeDisponibilite([XmlElementAttribute(Namespace = Namespace)] ListeDisponibiliteRequest ListeDisponibiliteRequest)
        {
            object[] results = this.Invoke("ListeDisponibilite", new object[] { ListeDisponibiliteRequest });
            return ((ListeDisponibiliteResponse)(results[0]));
        }

        public void ListeDisponibiliteAsync(ListeDisponibiliteRequest ListeDisponibiliteRequest, object userState)
        {
            if ((this.ListeDisponibiliteOperationCompleted == null))
                this.ListeDisponibiliteOperationCompleted = new System.Threading.SendOrPostCallback(this.OnListeDisponibiliteOperationCompleted);
            this.InvokeAsync("ListeDisponibilite", new object[] { ListeDisponibiliteRequest }, this.ListeDisponibiliteOperationCompleted, userState);
        }

        private void OnListeDisponibiliteOperationCompleted(object arg)
        {
            if ((this.ListeDisponibiliteCompleted != null))
            {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.ListeDisponibiliteCompleted(this, new ListeDisponibiliteCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [SoapDocumentMethodAttribute("", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElementAttribute("DemandeAccuseResponse", Namespace = Namespace)]
        public DemandeAccuseResponse DemandeAccuse([XmlElementAttribute(Namespace = Namespace)] DemandeAccuseRequest DemandeAccuseRequest)
        {
            object[] results = this.Invoke("DemandeAccuse", new object[] { DemandeAccuseRequest });
            return ((DemandeAccuseResponse)(results[0]));
        }

        public void DemandeAccuseAsync(DemandeAccuseRequest DemandeAccuseRequest, object userState)
        {
            if ((this.DemandeAccuseOperationCompleted == null))
                this.DemandeAccuseOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDemandeAccuseOperationCompleted);
            this.InvokeAsync("DemandeAccuse", new object[] { DemandeAccuseRequest }, this.DemandeAccuseOperationCompleted, userState);
        }

        private void OnDemandeAccuseOperationCompleted(object arg)
        {
            if ((this.DemandeAccuseCompleted != null))
            {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.DemandeAccuseCompleted(this, new DemandeAccuseCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [SoapDocumentMethodAttribute("", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElementAttribute("DeposeIncidentResponse", Namespace = Namespace)]
        public DeposeIncidentResponse DeposeIncident([XmlElementAttribute(Namespace = Namespace)] DeposeIncidentRequest DeposeIncidentRequest)
        {
            object[] results = this.Invoke("DeposeIncident", new object[] { DeposeIncidentRequest });
            return ((DeposeIncidentResponse)(results[0]));
        }

        public void DeposeIncidentAsync(DeposeIncidentRequest DeposeIncidentRequest, object userState)
        {
            if ((this.DeposeIncidentOperationCompleted == null))
                this.DeposeIncidentOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeposeIncidentOperationCompleted);
            this.InvokeAsync("DeposeIncident", new object[] { DeposeIncidentRequest }, this.DeposeIncidentOperationCompleted, userState);
        }

        private void OnDeposeIncidentOperationCompleted(object arg)
        {
            if ((this.DeposeIncidentCompleted != null))
            {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.DeposeIncidentCompleted(this, new DeposeIncidentCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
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

    /// <summary>An incident report on a filed interchange.</summary>
    [System.SerializableAttribute()]
    [XmlTypeAttribute(Namespace = CommunicationV2Service.Namespace)]
    public partial class DeposeIncidentRequest
    {
        public Authentification Authentification { get; set; }
        public Identification Identification { get; set; }
        public string numero { get; set; }
        public string description { get; set; }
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
