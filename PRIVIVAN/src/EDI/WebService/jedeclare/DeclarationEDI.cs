using System;
using System.Text;
using PRIVIVAN.EDI.WebService.jedeclare;
using PRIVIVAN.CapitalAsset.Module.Common.Helpers;
using System.Net;
using System.Collections.Generic;

namespace PRIVIVAN.EDI.WebService.jedeclare
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void DemandeAccuseCompletedEventHandler(object sender, DemandeAccuseCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void DeposeIncidentCompletedEventHandler(object sender, DeposeIncidentCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void DeposeInterchangeCompletedEventHandler(object sender, DeposeInterchangeCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void ListeDisponibiliteCompletedEventHandler(object sender, ListeDisponibiliteCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class DeposeInterchangeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {

        private object[] results;

        internal DeposeInterchangeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        /// <remarks/>
        public DeposeInterchangeResponse Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((DeposeInterchangeResponse)(this.results[0]));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ListeDisponibiliteCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {

        private object[] results;

        internal ListeDisponibiliteCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        /// <remarks/>
        public ListeDisponibiliteResponse Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((ListeDisponibiliteResponse)(this.results[0]));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class DemandeAccuseCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {

        private object[] results;

        internal DemandeAccuseCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        /// <remarks/>
        public DemandeAccuseResponse Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((DemandeAccuseResponse)(this.results[0]));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class DeposeIncidentCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {

        private object[] results;

        internal DeposeIncidentCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        /// <remarks/>
        public DeposeIncidentResponse Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((DeposeIncidentResponse)(this.results[0]));
            }
        }
    }
}

namespace PRIVIVAN.EDI.WebService
{
    internal static class QuotedPrintable
    {
        public static string Decode(string input)
        {
            StringBuilder sb = new StringBuilder();
            int size = input.Length;

            for (int i = 0; i < size; i++)
            {
                if (input[i] == '=')
                {
                    string hex = input.Substring(++i, Math.Min(2, size - i));  // get up to two chars after '='
                    if (hex.Length > 0)
                    {
                        if (hex.Length > 1 && hex[0] == '\r' && hex[1] == '\n')
                        {
                            ++i;
                            continue;  // so it decodes \r\n
                        }
                        sb.Append((char)Convert.ToInt32(hex, 16));
                    }
                    ++i;  // skip the extra char
                }
                else
                {
                    sb.Append(input[i]);
                }
            }
            return sb.ToString();
        }
    }

    public class DeclarationEDI
    {
        public DeclarationEDI(string userName, string password, string appName, IWebProxy proxy)
            : this(userName, password, appName, proxy, null)
        { }

        public DeclarationEDI(string userName, string password, string appName, IWebProxy proxy, string version)
        {
            if (userName == null || password == null || appName == null || proxy == null)
                throw new ArgumentNullException("", "All params are required");
            FillErrorMapMessage();
            Edi.Proxy = proxy;
            Authentification = new Authentification();
            Identification = new Identification();
            Authentification.nom = userName;
            Authentification.motDePasse = password;
            Identification.editeur = "PRIVIVAN";
            Identification.logiciel = appName;
            if (version != null)
                Identification.version = version;
        }

        public enum StatutPiece
        {
            New,
            All
        };

        public enum TypePiece
        {
            Ads,
            Acs,
            Ars,
            Rcp
        };

        public enum TypeProcedure
        {
            Tva,
            Tdfc,
            Ducs,
            Dadsu,
            Due,
            Deb,
            Drp,
            Facture,
            Campagne,
            Archive,
            Dna,
            Paie,
            Dsi,
            Dsn
        };

        public enum TypeListe
        {
            Ads,
            Acs,
            Ars,
            Rcp,
            AllExceptAds,
            AcsAndArs,
            All
        };

        public string LastError
        {
            get;
            private set;
        }

        public DeposeInterchangeResponse DeposeResponse
        {
            get;
            private set;
        }

        public ListeDisponibiliteResponse ListeResponse
        {
            get;
            private set;
        }

        public DemandeAccuseResponse AccuseResponse
        {
            get;
            private set;
        }

        CommunicationV2Service Edi = new CommunicationV2Service();
        Authentification Authentification;
        Identification Identification;
        string NetError;
        Dictionary<string, string> ErrorMapMessage = new Dictionary<string, string>();

        public bool DeposeInterchange(string contents, string subject, TypeProcedure procedure)
        {
            DeposeInterchangeRequest request = new DeposeInterchangeRequest();
            request.Authentification = Authentification;
            request.Identification = Identification;
            request.Depot = new Depot();
            request.Depot.contentType = "text/plain";
            try
            {
                request.Depot.pieceJointe = Convert.ToBase64String(Encoding.GetEncoding("iso-8859-15").GetBytes(contents));
            }
            catch (ArgumentException e)
            {
                LastError = string.Empty;
                NetError = e.Message;
                return false;
            }
            request.Depot.sujet = subject;
            request.Depot.typeProcedure = procedure.GetEnumLabelValue();
            LastError = string.Empty;
            NetError = string.Empty;
            try
            {
                DeposeResponse = Edi.DeposeInterchange(request);
            }
            catch (Exception e)
            {
                NetError = e.Message;
                return false;
            }
            if (DeposeResponse.codeRetour.CompareTo("00") == 0)
                return true;
            LastError = DeposeResponse.codeRetour;
            return false;
        }

        public bool ListeDisponibilite(StatutPiece status, TypeProcedure procedure, TypeListe typeListe)
        {
            return ListeDisponibilite(status, procedure, typeListe, new DateTime(), new DateTime());
        }
        public bool ListeDisponibilite(StatutPiece Status,
                                       TypeProcedure procedure,
                                       TypeListe typeListe,
                                       DateTime begin,
                                       DateTime end)
        {
            ListeDisponibiliteRequest request = new ListeDisponibiliteRequest();
            request.Authentification = Authentification;
            request.Identification = Identification;
            request.RequeteListe = new RequeteListe();
            request.RequeteListe.statutPiece = Status.GetEnumLabelValue();
            request.RequeteListe.typeProcedure = procedure.GetEnumLabelValue();
            request.RequeteListe.typeDeListe = typeListe.GetEnumLabelValue();
            if (begin != new DateTime() && end != new DateTime())
            {
                request.RequeteListe.dateDebut = String.Format("{0:dd/MM/yyyy}", begin);
                request.RequeteListe.dateFin = String.Format("{0:dd/MM/yyyy}", end);
            }
            LastError = string.Empty;
            NetError = string.Empty;
            try
            {
                ListeResponse = Edi.ListeDisponibilite(request);
            }
            catch (Exception e)
            {
                NetError = e.Message;
                return false;
            }
            if (ListeResponse.codeRetour.CompareTo("00") == 0)
                return true;
            LastError = ListeResponse.codeRetour;
            return false;
        }

        public bool DemandeAccuse(string numero, TypePiece typeDePiece)
        {
            DemandeAccuseRequest request = new DemandeAccuseRequest();
            request.Authentification = Authentification;
            request.Identification = Identification;
            request.RequeteDemandePiece = new RequeteDemandePiece();
            request.RequeteDemandePiece.numero = numero;
            request.RequeteDemandePiece.typePiece = typeDePiece.GetEnumLabelValue();
            request.RequeteDemandePiece.mimeTypeReponse = "text/plain";
            LastError = string.Empty;
            NetError = string.Empty;
            try
            {
                AccuseResponse = Edi.DemandeAccuse(request);
            }
            catch (Exception e)
            {
                NetError = e.Message;
                return false;
            }
            if (AccuseResponse.codeRetour.CompareTo("00") == 0)
                return true;
            LastError = AccuseResponse.codeRetour;
            return false;
        }

        public bool DemandeAccuse(InfoListe infos)
        {
            TypePiece type = TypePiece.Acs;

            if (infos.typeDePiece.CompareTo("00") == 0)
                type = TypePiece.Ads;
            else if (infos.typeDePiece.CompareTo("01") == 0)
                type = TypePiece.Acs;
            else if (infos.typeDePiece.CompareTo("02") == 0)
                type = TypePiece.Ars;
            else if (infos.typeDePiece.CompareTo("03") == 0)
                type = TypePiece.Rcp;
            return DemandeAccuse(infos.numero, type);
        }

        public string LastErrorMessage
        {
            get
            {
                if (ErrorMapMessage.ContainsKey(LastError))
                    return ErrorMapMessage[LastError];
                return NetError;
            }
        }
        private void FillErrorMapMessage()
        {
            ErrorMapMessage.Add("00", Ressources.FileProperlyFiled);
            ErrorMapMessage.Add("01", Ressources.NotSubscribedToProcedure);
            ErrorMapMessage.Add("02", Ressources.AttachmentMissing);
            ErrorMapMessage.Add("04", Ressources.CompressionTypeNotSupported);
            ErrorMapMessage.Add("05", Ressources.MalformedRequest);
            ErrorMapMessage.Add("06", Ressources.NotAuthenticated);
            ErrorMapMessage.Add("07", Ressources.DocumentNotAvailable);
            ErrorMapMessage.Add("08", Ressources.NumberNotOwnedByAccount);
            ErrorMapMessage.Add("10", Ressources.AttachmentTypeIncorrect);
            ErrorMapMessage.Add("11", Ressources.RemoteProcedureIncorrect);
            ErrorMapMessage.Add("99", Ressources.TechnicalProblem);
        }
    }
}
