namespace N4DS.Norme {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="N4DSNorme")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ControlToolDescription : System.IEquatable<ControlToolDescription>
    {
        private string[] defaultPathsField;
        
        private ControlToolDescriptionDetectRegKey[] detectRegKeysField;
        
        private string[] messagesField;
        
        private ControlToolDescriptionURLs uRLsField;
        
        private string idField;
        
        private ControlToolType typeField;
        
        private string descriptionField;
        
        private bool canGenCertificateField;
        
        private bool canGenCertificateFieldSpecified;
        
        private string exeNameField;
        
        private string cleSirenField;
        
        private string cleRaisonField;
        
        private string cleIDField;
        
        private int niveauField;
        
        private bool niveauFieldSpecified;
        
        private bool needFPOCField;
        
        private bool needFPOCFieldSpecified;
        
        public ControlToolDescription Clone()
        {
            return new ControlToolDescription 
            {
                Norme = Norme,
                ID = ID,
                DefaultPaths = DefaultPaths,
                Description = Description,
                Messages = Messages,
                Type = Type,
                ExeName = ExeName,
                CanGenCertificate = CanGenCertificate,
                CanGenCertificateSpecified = CanGenCertificateSpecified,
                DetectRegKeys = DetectRegKeys,
                CleID = CleID,
                CleRaison = CleRaison,
                CleSiren = CleSiren,
                URLs = URLs,
                _Settings = _Settings.Clone(),
                Path = Path,
                Inactive = Inactive,
                Niveau = Niveau,
                NiveauSpecified = NiveauSpecified,
                NeedFPOC = NeedFPOC,
                NeedFPOCSpecified = NeedFPOCSpecified
            };
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public Norme Norme { get; set; }
            
        private ControlTools.Settings _Settings = new ControlTools.Settings();
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ControlTools.Settings Settings {
            get
            {
                return _Settings;
            }
            set {
                _Settings = value;
                Path = value.Path;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string Path {
            get
            {
                if (string.IsNullOrEmpty(_Settings.Path))
                {
                    return VerifiedDefaultPath;
                }
                return _Settings.Path;
            }
            set {
                _Settings.Path = (value ?? string.Empty).Trim(new char[] {' ', '\t', '"', '\''});
                if (IsDefaultPath)
                {
                    _Settings.Path = string.Empty;
                }
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Inactive {
            get
            {
                return _Settings.Inactive ?? false;
            }
            set
            {
                if (value)
                {
                    _Settings.Inactive = value;
                }
                else
                {
                    _Settings.Inactive = null;
                }
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]        
        public bool IsFound {
            get
            {
                // Pas de chemin, mais URL Cloud: trouvé
                if (string.IsNullOrWhiteSpace(this.ExeName))
                {
                    return !string.IsNullOrWhiteSpace(this.URLs?.Cloud);                    
                }
                
                return System.IO.File.Exists(this.Path);                
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]        
        public bool IsUsableCertificate {
            get
            {
                return CanGenCertificate && IsFound;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]        
        public bool IsForDefaultMessage {
            get {
                // Pas de message = message par défaut utilize        
                if (this.Messages == null || this.Messages.Length == 0)
                {
                    return true;        
                }
                
                foreach (string message in this.Messages) {
                    if (string.IsNullOrEmpty(message))
                    {
                        return true;
                    }
                }
                return false; 
            }            
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]        
        public bool CanBeDownloaded
        {
            get
            {
                return this.URLs != null && !string.IsNullOrEmpty(this.URLs.Download);
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]        
        private System.Collections.Generic.ICollection<string> VerifiedDefaultPaths 
        {
            get
            {
                System.Collections.Generic.List<string> res = new System.Collections.Generic.List<string>(); 
                if (DetectRegKeys != null)
                {
                    foreach (ControlToolDescriptionDetectRegKey key in DetectRegKeys)
                    {
                        string expath = (string) Microsoft.Win32.Registry.GetValue(key.Key, key.Value, string.Empty);
                        if (!string.IsNullOrEmpty(expath))
                        {
                            string uspath = System.IO.Path.Combine(System.Environment.ExpandEnvironmentVariables(expath), this.ExeName);
                            if (!res.Contains(uspath) && System.IO.File.Exists(uspath))
                            {
                                res.Add(uspath);
                            }
                        }
                    }
                }
                if (DefaultPaths != null)
                {
                    foreach (string expath in DefaultPaths)
                    {
                        string uspath = System.IO.Path.Combine(System.Environment.ExpandEnvironmentVariables(expath), this.ExeName);
                        if (!res.Contains(uspath) && System.IO.File.Exists(uspath))
                        {
                            res.Add(uspath);
                        }
                    }
                }                
                return res;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]        
        private string VerifiedDefaultPath 
        {
            get
            {
                System.Collections.Generic.ICollection<string> paths = this.VerifiedDefaultPaths;
                if (paths != null && paths.Count > 0)
                {
                    foreach (string path in paths)
                    {
                        return path;
                    }
                }
                return string.Empty;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]        
        private bool IsDefaultPath {
            get {
                return string.Equals(this.VerifiedDefaultPath, this.Path, System.StringComparison.InvariantCultureIgnoreCase);
            }
        }
        public bool MatchMessage(string message)
        {
            if (this.IsForDefaultMessage)
            {
                return true;
            }       
                      
            foreach (string ctmessage in this.Messages)
            {
                if (ctmessage == message)
                {
                    return true;
                }
            }       
            
            return false;  
        } 
        public override int GetHashCode()
        {
            int hashCode = 1;
            if (this.ID != null)
            {
                hashCode = hashCode ^ this.ID.ToUpperInvariant().GetHashCode();
            }
            
            if (this.Norme != null)
            {
                hashCode = hashCode ^ this.Norme.GetHashCode();
            }
            
            return hashCode;
        }
        public bool Equals(ControlToolDescription other)
        {
            return other != null && this.Norme == other.Norme && string.Equals(this.ID, other.ID, System.StringComparison.InvariantCultureIgnoreCase);
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("DefaultPath", IsNullable=false)]
        public string[] DefaultPaths {
            get {
                return this.defaultPathsField;
            }
            set {
                this.defaultPathsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("DetectRegKey", IsNullable=false)]
        public ControlToolDescriptionDetectRegKey[] DetectRegKeys {
            get {
                return this.detectRegKeysField;
            }
            set {
                this.detectRegKeysField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("Message", IsNullable=false)]
        public string[] Messages {
            get {
                return this.messagesField;
            }
            set {
                this.messagesField = value;
            }
        }
        
        /// <remarks/>
        public ControlToolDescriptionURLs URLs {
            get {
                return this.uRLsField;
            }
            set {
                this.uRLsField = value;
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
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ControlToolType Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool CanGenCertificate {
            get {
                return this.canGenCertificateField;
            }
            set {
                this.canGenCertificateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CanGenCertificateSpecified {
            get {
                return this.canGenCertificateFieldSpecified;
            }
            set {
                this.canGenCertificateFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ExeName {
            get {
                return this.exeNameField;
            }
            set {
                this.exeNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string CleSiren {
            get {
                return this.cleSirenField;
            }
            set {
                this.cleSirenField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string CleRaison {
            get {
                return this.cleRaisonField;
            }
            set {
                this.cleRaisonField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string CleID {
            get {
                return this.cleIDField;
            }
            set {
                this.cleIDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Niveau {
            get {
                return this.niveauField;
            }
            set {
                this.niveauField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NiveauSpecified {
            get {
                return this.niveauFieldSpecified;
            }
            set {
                this.niveauFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool NeedFPOC {
            get {
                return this.needFPOCField;
            }
            set {
                this.needFPOCField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NeedFPOCSpecified {
            get {
                return this.needFPOCFieldSpecified;
            }
            set {
                this.needFPOCFieldSpecified = value;
            }
        }
    }
}
