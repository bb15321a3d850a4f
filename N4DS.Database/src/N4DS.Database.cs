namespace N4DS.Database {
    using System.CodeDom.Compiler;
    using System.Xml.Serialization;
    using System;
    using System.ComponentModel;
    using System.Xml.Schema;
    using System.Threading;
    using System.Collections.Generic;
    using System.Text;
    using System.Text.RegularExpressions;
    using Tools;
    using N4DS.Database.Errors;
    using Tools.Scripts;
    
    
    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://tempuri.org/N4DSDatabase.xsd")]
    [XmlRootAttribute(Namespace="http://tempuri.org/N4DSDatabase.xsd", IsNullable=false)]
    public class Fichier {
        
        private string normeField;
        
        private string descriptionField;
        
        private string priviVanVersionField;

        private const string ApplicationVersion = "1.0";

        private List<SousGroupe> sousGroupesField;

        private string genEngineVersionField;

        private N4DS.Norme.Norme _structure;

        private BindingListErrors _errors;

        [XmlIgnore()]
        public OptimizedLock OptimizedLock = new OptimizedLock();

        private ScriptsAssembly _managerScripts;

        private int _generation;

        private DirtyStatus _dirty = DirtyStatus.Clean | DirtyStatus.NeedCalculation | DirtyStatus.NeedCheck;

        private Thread _cleanupThread;

        private CleanupProgress _cleanupProgress;

        private int _totalRubricCount;

        private int _sealedContexts;

        [XmlIgnore()]
        public EditRubriqueAction OnEditRubrique;

        [XmlIgnore()]
        public DeleteSousGroupeAction OnDeleteSousGroupe;

        [XmlIgnore()]
        public AddSousGroupeAction OnAddSousGroupe;

        [XmlIgnore()]
        public MoveUpSousGroupeAction OnMoveUpSousGroupe;

        [XmlIgnore()]
        public MoveDownSousGroupeAction OnMoveDownSousGroupe;

        [XmlIgnore()]
        public DelaySousGroupeAction OnDelaySousGroupe;

        [XmlIgnore()]
        public CleanupEndAction OnCleanupEnd;

        [XmlIgnore()]
        public PopulateSQLEnd OnPopulateSQLEnd;

        private Fichier() {
            this.PRIVIVANVersion = Fichier.ApplicationVersion;

            this.SousGroupes = new List<SousGroupe>();
            this._errors = new BindingListErrors();
            this._generation = 0;
        }
        
        /// <remarks/>
        public string Norme {
            get {
                return this.normeField;
            }
            set {
                this.normeField = value;
            }
        }
        
        /// <remarks/>
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        /// <remarks/>
        public string PRIVIVANVersion {
            get {
                return this.priviVanVersionField;
            }
            set {
                this.priviVanVersionField = value;
            }
        }
        
        /// <remarks/>
        [XmlArrayItemAttribute(IsNullable=false)]
        public  List<SousGroupe> SousGroupes {
            get {
                return this.sousGroupesField;
            }
            set {
                this.sousGroupesField = value;
            }
        }
        
        /// <remarks/>
        [XmlAttributeAttribute()]
        public string GenEngineVersion {
            get {
                return this.genEngineVersionField;
            }
            set {
                this.genEngineVersionField = value;
            }
        }

        public static Fichier Create(N4DS.Norme.File.NormeFile config, Dictionary<string, object> defaultValues) {
            Fichier fichier = new Fichier();
            fichier.SetNorme(config, defaultValues, new ErrorCollection());
            fichier.GenerateRandomReference();
            return fichier;
        }

        public static Fichier CreateEmpty(N4DS.Norme.File.NormeFile config) {
            Fichier fichier = new Fichier();
            fichier.AffectNorme(config);
            return fichier;
        }

        public Fichier CloneAs(N4DS.Norme.File.NormeFile config, ErrorCollection errors) {
            Fichier clone = new Fichier();
            using (new ContextSealer(clone)) {
                clone.AffectNorme(config);
                clone.Description = this.Description;
                clone.PRIVIVANVersion = this.PRIVIVANVersion;
                clone.GenEngineVersion = this.GenEngineVersion;
                foreach (SousGroupe ssgrp in this.SafeSousGroupes) {
                    SousGroupe current = ssgrp;
                    if (Array.Exists(clone.Structure.References.RootNodes, val => val.Code == current.Code)) {
                        clone.SousGroupes.Add(current.CloneTo(clone, errors, true));
                    }
                }
                clone.SetNorme(config, errors);
                clone.NormeFromRubrique = config.Nom;
            }
            return clone;
        }

        [XmlIgnore()]
        public FileFilter DatabaseFileFilter {
            get {
                string pattern = System.IO.Path.ChangeExtension("*.", this.Structure.DatabaseExtension.Value);
                return new FileFilter(this.Structure.DatabaseExtension.DisplayName, pattern) { EveryCompatible = false, EveryFile = false };
            }
        }

        [XmlIgnore()]
        public IEnumerable<SousGroupe> SafeSousGroupes {
            get {
                using (this.OptimizedLock.AcquireReaderLock()) {
                    if (this.SousGroupes == null) {
                        return new SousGroupe[0];
                    }
                    return new List<SousGroupe>(this.SousGroupes);
                }
            }
        }

        [XmlIgnore()]
        public ScriptsAssembly Scripts {
            get {
                return this._managerScripts;
            }
        }

        [XmlIgnore()]
        public BindingListErrors Errors {
            get {
                return this._errors;
            }
        }

        [XmlIgnore()]
        public DirtyStatus Dirty {
            get {
                using (this.OptimizedLock.AcquireReaderLock()) {
                    return this._dirty;
                }
            }
        }

        [XmlIgnore()]
        public int TotalRubricCount {
            get {
                using (this.OptimizedLock.AcquireReaderLock()) {
                    return this._totalRubricCount;
                }
            }
            internal set {
                using (this.OptimizedLock.AcquireWriterLock()) {
                    this._totalRubricCount = value;
                }
            }
        }

        [XmlIgnore()]
        public bool SealedContexts {
            get {
                using (this.OptimizedLock.AcquireReaderLock()) {
                    return this._sealedContexts > 0;
                }
            }
            set {
                using (this.OptimizedLock.AcquireWriterLock()) {
                    if (value) {
                        this._sealedContexts++;
                    } else if (this._sealedContexts > 0) {
                        this._sealedContexts--;
                        if (this._sealedContexts == 0) {
                            this.ResetSealedContexts();
                        }
                    }
                }
            }
        }

        [XmlIgnore()]
        public N4DS.Norme.Norme Structure {
            get {
                return this._structure;
            }
            private set {
                this._structure = value;
                this.Norme = value.Nom;
            }
        }

        [XmlIgnore()]
        public bool HasCRM {
            get {
                return this.CRMs != null && this.CRMs.Count > 0;
            }
        }

        [XmlIgnore()]
        public ICollection<string> CRMs { get; private set; }

        [XmlIgnore()]
        public string DefaultDatabaseFileName {
            get {
                Regex descriptionRegex = new Regex("Description\\s*\\(\\s*(.+)\\s*\\)");
                Regex leftRegex = new Regex("Left\\s*\\(\\s*([^;]+)\\s*;\\s*(\\d+)\\s*\\)");
                Regex datePartRegex = new Regex("DatePart\\s*\\(\\s*([^;]+)\\s*;\\s*([^;]+)\\s*\\)");
                Regex indexedRegex = new Regex("Indexed\\s*\\(\\s*([^;]+)\\s*(;\\s*([^;]+)\\s*)+\\)");
                Regex anneeRegex = new Regex("\\s*Annee\\s*");
                Regex nomRegex = new Regex("\\s*Nom\\s*");
                StringBuilder fileName = new StringBuilder();

                foreach (N4DS.Norme.DefaultFileNameReference reference in this.Structure.DefaultFileName) {
                    string part = string.Empty;
                    Match match;
                    if (string.IsNullOrEmpty(reference.Value)) {
                        part = reference.Default;
                    } else if ((match = descriptionRegex.Match(reference.Value)).Success) {
                        N4DS.Norme.Rubrique rubrique = this.DefaultFileNameRubrique(match.Groups[1].Value);
                        if (rubrique != null) {
                            part = this.CommonValue(rubrique.Code);
                            N4DS.Norme.Enumeration enumeration = this.Structure.GetEnumeration(rubrique.GetValuesList((N4DS.Norme.Context)null));
                            if (enumeration != null && enumeration.ExistValue(part)) {
                                part = enumeration.ListValue(part).DisplayName;
                            }
                        }
                        if (string.IsNullOrEmpty(part)) {
                            part = reference.Default;
                        }
                    } else if ((match = leftRegex.Match(reference.Value)).Success) {
                        part = this.DefaultFileNamePart(match.Groups[1].Value, reference.Default);
                        if (!string.IsNullOrEmpty(part)) {
                            int length = int.Parse(match.Groups[2].Value);
                            part = part.Substring(0, Math.Min(length, part.Length));
                        }
                    } else if ((match = datePartRegex.Match(reference.Value)).Success) {
                        part = this.DefaultFileNamePart(match.Groups[1].Value, "");
                        if (!string.IsNullOrEmpty(part)) {
                            DateTime date = DateTime.Parse(part);
                            string datePart = this.DefaultFileNamePart(match.Groups[2].Value, "A");
                            switch (datePart[0]) {
                                case 'A':
                                    part = string.Format("{0:00}", date.Year % 100);
                                    break;
                                case 'T':
                                    part = string.Format("T{0:00}", (date.Month - 1) / 3 + 1);
                                    break;
                                case 'S':
                                    part = string.Format("S{0:00}", (date.Month - 1) / 6 + 1);
                                    break;
                                case 'M':
                                    part = string.Format("M{0:00}", date.Month);
                                    break;
                                default:
                                    part = reference.Default;
                                    break;
                            }
                        }
                    } else if ((match = indexedRegex.Match(reference.Value)).Success) {
                        part = this.DefaultFileNamePart(match.Groups[1].Value, "1");
                        part = part.Trim(' ', '\t');
                        int index = string.IsNullOrEmpty(part) ? 0 : int.Parse(part);
                        CaptureCollection choices = match.Groups[3].Captures;
                        if (index > 0 && index <= choices.Count) {
                            part = this.DefaultFileNamePart(choices[index - 1].Value, reference.Default);
                        } else {
                            part = reference.Default;
                        }
                    } else if (anneeRegex.Match(reference.Value).Success) {
                        part = string.Format("{0:0000}", this.Structure.Annee);
                    } else if (nomRegex.Match(reference.Value).Success) {
                        part = this.Structure.Nom;
                    } else {
                        part = this.DefaultFileNamePart(reference.Value, reference.Default);
                    }

                    if (!string.IsNullOrEmpty(part)) {
                        if (!string.IsNullOrEmpty(reference.Separator) && fileName.Length > 0 && !fileName.ToString().EndsWith(reference.Separator)) {
                            fileName.Append(reference.Separator);
                        }
                        fileName.Append(part);
                    }
                }

                foreach (char invalidChar in System.IO.Path.GetInvalidFileNameChars()) {
                    fileName.Replace(invalidChar, '_');
                }
                return fileName.ToString();
            }
        }

        [XmlIgnore()]
        public CodeEnvoi TypeEnvoi {
            get {
                if (this.Structure != null) {
                    Rubrique rub = this.GetFirstRubrique(this.Structure.References.RubriqueTypeEnvoi.Value);
                    if (rub != null) {
                        if (rub.SafeValue == this.Structure.References.RubriqueTypeEnvoi.CodeReel) {
                            return CodeEnvoi.Reel;
                        }
                        return CodeEnvoi.Test;
                    }
                }
                return CodeEnvoi.Test;
            }
            set {
                Rubrique rub = this.GetFirstRubrique(this.Structure.References.RubriqueTypeEnvoi.Value);
                if (rub != null) {
                    switch (value) {
                        case CodeEnvoi.Reel:
                            this.SetRubriqueValue(rub, this.Structure.References.RubriqueTypeEnvoi.CodeReel);
                            break;
                        case CodeEnvoi.Test:
                            this.SetRubriqueValue(rub, this.Structure.References.RubriqueTypeEnvoi.CodeTest);
                            break;
                    }
                }
            }
        }

        [XmlIgnore()]
        public string NormeFromRubrique {
            get {
                if (this.Structure != null) {
                    Rubrique rub = this.GetFirstRubrique(this.Structure.References.RubriqueNorme);
                    if (rub != null) {
                        return rub.SafeValue;
                    }
                }
                return null;
            }
            private set {
                Rubrique rub = this.GetFirstRubrique(this.Structure.References.RubriqueNorme);
                if (rub != null && rub.IsValueDifferent(value)) {
                    rub.TypedValue = value;
                    this.NotifyEditRubrique(rub);
                }
            }
        }

        [XmlIgnore()]
        public string CommonMessage {
            get {
                return this.CommonValue(this.Structure.References.RubriqueMessage);
            }
        }

        [XmlIgnore()]
        public string CommonType {
            get {
                return this.CommonValue(this.Structure.GetRubriqueByContext("type").Code);
            }
        }

        [XmlIgnore()]
        public N4DS.Norme.eTypeDeclaration TypeDeclaration {
            get {
                return this.Structure.GetTypeDeclaration(this.CommonMessage);
            }
        }

        [XmlIgnore()]
        public N4DS.Norme.ControlToolDescriptionsSelected ControlToolDescriptionsSelected {
            get {
                return this.Structure.GetControlTool(this.CommonMessage);
            }
        }

        [XmlIgnore()]
        public N4DS.Norme.DeclarationSite DeclarationSite {
            get {
                return this.Structure.GetDeclarationSite(this.CommonMessage);
            }
        }

        [XmlIgnore()]
        public string ReferenceEnvoi {
            get {
                if (this.Structure != null) {
                    Rubrique rub = this.GetFirstRubrique(this.Structure.References.RubriqueReference);
                    if (rub != null) {
                        return rub.SafeValue;
                    }
                }
                return string.Empty;
            }
            set {
                Rubrique rub = this.GetFirstRubrique(this.Structure.References.RubriqueReference);
                if (rub != null) {
                    this.SetRubriqueValue(rub, value);
                }
            }
        }

        [XmlIgnore()]
        public int CleanupPercentage {
            get {
                using (this.OptimizedLock.AcquireReaderLock()) {
                    if (this._cleanupProgress == null) {
                        return 0;
                    }
                    return this._cleanupProgress.Percentage;
                }
            }
        }

        public bool HaveDelayable {
            get {
                foreach (SousGroupe sousGroupe in this.SafeSousGroupes) {
                    if (sousGroupe.HaveDelayable) {
                        return true;
                    }
                }
                return false;
            }
        }

        public IDictionary<N4DS.Norme.SousGroupe, IList<SousGroupe>> Delayables {
            get {
                IDictionary<N4DS.Norme.SousGroupe, IList<SousGroupe>> delayables = new Dictionary<N4DS.Norme.SousGroupe, IList<SousGroupe>>();
                foreach (SousGroupe sousGroupe in this.SafeSousGroupes) {
                    sousGroupe.GetDelayables(delayables);
                }
                return delayables;
            }
        }

        [XmlIgnore()]
        public string LastDeclarePath { get; set; }

        [XmlIgnore()]
        public int Generation {
            get {
                using (this.OptimizedLock.AcquireReaderLock()) {
                    return this._generation;
                }
            }
            set {
                using (this.OptimizedLock.AcquireWriterLock()) {
                    this._generation = value;
                }
            }
        }

        internal void NotifyEditRubrique(Rubrique rub) {
            if (this.OnEditRubrique != null) {
                this.OnEditRubrique(rub);
            }
            this.SetDirty();
        }

        internal void NotifyDeleteSousGroupe(SousGroupe ssgrp) {
            if (this.OnDeleteSousGroupe != null) {
                this.OnDeleteSousGroupe(ssgrp);
            }
            this.SetDirty();
        }

        internal void NotifyAddSousGroupe(SousGroupe sousGroupe) {
            if (this.OnAddSousGroupe != null) {
                this.OnAddSousGroupe(sousGroupe);
            }
            this.SetDirty();
        }

        internal void NotifyMoveUpSousGroupe(SousGroupe sousGroupe) {
            if (this.OnMoveUpSousGroupe != null) {
                this.OnMoveUpSousGroupe(sousGroupe);
            }
            this.SetDirty();
        }

        internal void NotifyMoveDownSousGroupe(SousGroupe sousGroupe) {
            if (this.OnMoveDownSousGroupe != null) {
                this.OnMoveDownSousGroupe(sousGroupe);
            }
            this.SetDirty();
        }

        internal void NotifyDelaySousGroupe(SousGroupe ssgrp) {
            if (this.OnDelaySousGroupe != null) {
                this.OnDelaySousGroupe(ssgrp);
            }
            this.SetDirty();
        }

        internal void NotifyCleanupEnd() {
            if (this.OnCleanupEnd != null) {
                this.OnCleanupEnd(this);
            }
        }

        public void NotifyPopulateSQLEnd(string tmpDBPath) {
            if (this.OnPopulateSQLEnd != null) {
                this.OnPopulateSQLEnd(this, tmpDBPath);
            }
        }

        public void SetNorme(N4DS.Norme.File.NormeFile config, ErrorCollection errors) {
            this.SetNorme(config, null, errors);
        }

        public void Sort(IProgression progress) {
            using (Tools.OptimizedLock.Reader reader = this.OptimizedLock.AcquireReaderLock()) {
                if (this.SousGroupes == null) {
                    return;
                }
                List<SousGroupe> sorted = new List<SousGroupe>(this.SousGroupes);
                sorted.Sort();
                reader.UpgradeToWriterLock();
                this.SousGroupes = sorted;
            }
            foreach (SousGroupe sousGroupe in this.SafeSousGroupes) {
                sousGroupe.Sort(progress);
            }
        }

        public void SetDirty() {
            using (this.OptimizedLock.AcquireWriterLock()) {
                this._generation++;
                this._dirty = DirtyStatus.NeedCalculation | DirtyStatus.NeedCheck;
            }
        }

        public void FixGuids() {
            using (this.OptimizedLock.AcquireWriterLock()) {
                if (this.SousGroupes != null) {
                    foreach (SousGroupe sousGroupe in this.SafeSousGroupes) {
                        sousGroupe.FixGuids();
                    }
                }
            }
        }

        public void StopCleanup() {
            Thread cleanupThread;
            using (this.OptimizedLock.AcquireWriterLock()) {
                this._generation++;
                this._dirty |= DirtyStatus.Exit;
                cleanupThread = this._cleanupThread;
            }
            if (cleanupThread != null) {
                cleanupThread.Join(10000);
            }
        }

        public void Cleanup() {
            this.CleanupThread();
        }

        public void AddCRM(string name, NEODeS.CRM.rapport crm) {
            if (!this.IsMatching(crm)) {
                return;
            }
            if (this.CRMs == null) {
                this.CRMs = new List<string>();
            }
            this.CRMs.Add(name);
            NEODeS.CRM.rapport_comp_type report = (NEODeS.CRM.rapport_comp_type)crm;
            if (report.declaration != null && report.declaration.Length > 0) {
                foreach (NEODeS.CRM.declaration_type declaration in report.declaration) {
                    SousGroupe sousGroupe = this.LocateDeclaration(declaration.declaration_identification);
                    if (sousGroupe != null) {
                        sousGroupe.AddAnomalies(name, declaration.declaration_anomalie);
                    }
                }
            }
        }

        public SousGroupe LocateDeclaration(NEODeS.CRM.declaration_identification_type declaration_identification) {
            foreach (SousGroupe sousGroupe in this.GetSousGroupesByCRM("declaration")) {
                if (sousGroupe.IsMatching(declaration_identification)) {
                    return sousGroupe;
                }
            }
            return null;
        }

        public bool IsMatching(NEODeS.CRM.envoi_identification_type envoi_identification) {
            if (!this.IsMatching(envoi_identification.version_norme, "version_norme")
                || !this.IsMatching(envoi_identification.point_de_depot, "point_de_depot")
                || !this.IsMatching(envoi_identification.type_envoi, "type_envoi")
                || !this.IsMatching(envoi_identification.essai_reel, "essai_reel")
                || !this.IsMatching(envoi_identification.nom_logiciel, "nom_logiciel")
                || !this.IsMatching(envoi_identification.editeur_logiciel, "editeur_logiciel")
                || !this.IsMatching(envoi_identification.version_logiciel, "version_logiciel")) {
                return false;
            }
            if (envoi_identification.emetteur_siret != null) {
                Rubrique siren = this.GetFirstRubriqueByCRM("emetteur_siren");
                Rubrique nic = this.GetFirstRubriqueByCRM("emetteur_nic");
                string siret = null;
                if (siren != null && nic != null) {
                    siret = siren.Value + nic.Value;
                } else if (siren != null) {
                    siret = siren.Value;
                } else if (nic != null) {
                    siret = nic.Value;
                }
                if ((siret == null && !string.IsNullOrEmpty(envoi_identification.emetteur_siret))
                    || (siret != null && envoi_identification.emetteur_siret != siret)) {
                    return false;
                }
            }
            return true;
        }

        public bool IsMatching(NEODeS.CRM.rapport crm) {
            NEODeS.CRM.rapport_comp_type report = (NEODeS.CRM.rapport_comp_type)crm;
            NEODeS.CRM.envoi_type envoi = report.Item as NEODeS.CRM.envoi_type;
            if (envoi == null || envoi.envoi_identification == null || !this.IsMatching(envoi.envoi_identification)) {
                return false;
            }
            if (report.declaration != null && report.declaration.Length > 0) {
                SousGroupe[] declarations = this.GetSousGroupesByCRM("declaration");
                if (declarations == null || declarations.Length == 0) {
                    return false;
                }
                foreach (NEODeS.CRM.declaration_type declaration in report.declaration) {
                    NEODeS.CRM.declaration_identification_type identification = declaration.declaration_identification;
                    if (identification == null) {
                        return false;
                    }
                    bool found = false;
                    foreach (SousGroupe sousGroupe in declarations) {
                        found = sousGroupe.IsMatching(identification);
                        if (found) {
                            break;
                        }
                    }
                    if (!found) {
                        return false;
                    }
                }
            }
            return true;
        }

        public void StartCleanup() {
            using (this.OptimizedLock.AcquireWriterLock()) {
                this._cleanupThread = new Thread(new ThreadStart(this.CleanupThread));
                this._cleanupThread.Name = "N4DS Cleanup";
                this._cleanupThread.IsBackground = true;
                this._cleanupThread.Priority = ThreadPriority.BelowNormal;
                this._cleanupThread.Start();
            }
        }

        public void Calculate() {
            this.Calculate(0, null);
        }

        public void Calculate(IProgression progress) {
            this.Calculate(0, progress);
        }

        public void Check() {
            this.Check(0, new CleanupProgress(this.TotalRubricCount, CleanupProgress.Operations.Check));
        }

        public void SetRubriqueValue(Rubrique rub, object value) {
            if (rub.SetValue(value)) {
                this.NotifyEditRubrique(rub);
            }
        }

        public IEnumerable<Rubrique> GetRubriques(string code) {
            List<Rubrique> rubriques = new List<Rubrique>();
            foreach (SousGroupe sousGroupe in this.SafeSousGroupes) {
                IEnumerable<Rubrique> found = sousGroupe.GetRubriquesRecursive(code);
                if (found != null) {
                    rubriques.AddRange(found);
                }
            }
            if (rubriques.Count > 0) {
                return rubriques;
            }
            return null;
        }

        public string CommonValue(string codeRubrique) {
            IEnumerable<Rubrique> rubriques = this.GetRubriques(codeRubrique);
            string value = string.Empty;
            if (rubriques != null) {
                foreach (Rubrique rub in rubriques) {
                    if (string.IsNullOrEmpty(value)) {
                        value = rub.SafeValue;
                    } else if (rub.SafeValue != value) {
                        return string.Empty;
                    }
                }
            }
            return value;
        }

        public IEnumerable<SousGroupe> GetSousGroupes(string code) {
            List<SousGroupe> sousGroupes = new List<SousGroupe>();
            foreach (SousGroupe sousGroupe in this.SafeSousGroupes) {
                IEnumerable<SousGroupe> found = sousGroupe.GetSousGroupesRecursive(code);
                if (found != null) {
                    sousGroupes.AddRange(found);
                }
            }
            if (sousGroupes.Count > 0) {
                return sousGroupes;
            }
            return null;
        }

        public SousGroupe[] GetSousGroupesByCRM(string crmID) {
            List<SousGroupe> sousGroupes = new List<SousGroupe>();
            foreach (SousGroupe sousGroupe in this.SafeSousGroupes) {
                if (sousGroupe.NEODeSCRMID == crmID) {
                    sousGroupes.Add(sousGroupe);
                }
                IEnumerable<SousGroupe> found = sousGroupe.GetSousGroupesByCRMRecursive(crmID);
                if (found != null) {
                    sousGroupes.AddRange(found);
                }
            }
            return sousGroupes.ToArray();
        }

        public IEnumerable<DeclarationEntreprise> GetDeclarationsEntreprises() {
            if (this.Structure == null) {
                return null;
            }
            List<DeclarationEntreprise> declarations = new List<DeclarationEntreprise>();
            IEnumerable<SousGroupe> entreprises = this.GetSousGroupes(this.Structure.References.SousGroupeEntreprise);
            if (entreprises != null) {
                foreach (SousGroupe entreprise in entreprises) {
                    declarations.Add(new DeclarationEntreprise(entreprise, this));
                }
            }
            if (declarations.Count > 0) {
                return declarations;
            }
            return null;
        }

        public Rubrique GetFirstRubrique(string rub) {
            foreach (SousGroupe sousGroupe in this.SafeSousGroupes) {
                Rubrique found = sousGroupe.GetRubriqueRecursive(rub);
                if (found != null) {
                    return found;
                }
            }
            return null;
        }

        public Rubrique GetFirstRubriqueByCRM(string crmID) {
            foreach (SousGroupe sousGroupe in this.SafeSousGroupes) {
                Rubrique found = sousGroupe.GetRubriqueByCRMRecursive(crmID);
                if (found != null) {
                    return found;
                }
            }
            return null;
        }

        public int GetRubriquesOccurencesCount(bool countEmptyValue, bool countDelayed) {
            int count = 0;
            foreach (SousGroupe sousGroupe in this.SafeSousGroupes) {
                count += sousGroupe.GetRubriquesOccurencesCount(countEmptyValue, countDelayed);
            }
            return count;
        }

        public int GetRubriquesOccurencesCount(Regex reg, bool countEmptyValue, bool countDelayed) {
            int count = 0;
            foreach (SousGroupe sousGroupe in this.SafeSousGroupes) {
                count += sousGroupe.GetRubriquesOccurencesCount(reg, countEmptyValue, countDelayed);
            }
            return count;
        }

        public int GetGroupesOccurencesCount() {
            int count = 0;
            foreach (SousGroupe sousGroupe in this.SafeSousGroupes) {
                count += sousGroupe.GetGroupesOccurencesCount();
            }
            return count;
        }

        public int GetGroupesOccurencesCount(Regex reg) {
            int count = 0;
            foreach (SousGroupe sousGroupe in this.SafeSousGroupes) {
                count += sousGroupe.GetGroupesOccurencesCount(reg);
            }
            return count;
        }

        public void GenerateRandomReference() {
            this.ReferenceEnvoi = string.Format("{0:G}", (int)(DateTime.Now - new DateTime(2008, 1, 1)).TotalSeconds);
            IEnumerable<DeclarationEntreprise> declarations = this.GetDeclarationsEntreprises();
            if (declarations != null) {
                foreach (DeclarationEntreprise declaration in declarations) {
                    declaration.NumDeclaration = string.Format("{0:G}", (int)(DateTime.Now - new DateTime(2008, 1, 1)).TotalSeconds);
                }
            }
        }

        public void MergeDelayed(Fichier source) {
            IDictionary<MergePath, SousGroupe> destGrps = new Dictionary<MergePath, SousGroupe>();
            foreach (SousGroupe sousGroupe in this.SafeSousGroupes) {
                GetMergeDelayedDictionnary(destGrps, sousGroupe);
            }
            foreach (SousGroupe sourceGroupe in source.SafeSousGroupes) {
                MergeDelayed(destGrps, sourceGroupe);
            }
        }

        internal void RefreshErrors(Rubrique rub) {
            if ((this.Dirty & DirtyStatus.Exit) == 0) {
                this.Errors.Refresh(rub);
            }
        }

        internal void RefreshErrors(SousGroupe ssgrp) {
            if ((this.Dirty & DirtyStatus.Exit) == 0) {
                this.Errors.Refresh(ssgrp);
            }
        }

        private static void GetMergeDelayedDictionnary(IDictionary<MergePath, SousGroupe> result, SousGroupe grpDest) {
            MergePath path = grpDest.MergePath;
            if (!result.ContainsKey(path)) {
                result.Add(path, grpDest);
            }
            foreach (SousGroupe child in grpDest.SafeSousGroupes) {
                GetMergeDelayedDictionnary(result, child);
            }
        }

        private static void MergeDelayed(IDictionary<MergePath, SousGroupe> destGrps, SousGroupe grpSource) {
            SousGroupe destination;
            if (!destGrps.TryGetValue(grpSource.MergePath, out destination)) {
                destination = null;
            }
            foreach (SousGroupe child in grpSource.SafeSousGroupes) {
                if (destination != null && child.Delayed) {
                    child.AddCloneTo(destination, new ErrorCollection());
                } else {
                    MergeDelayed(destGrps, child);
                }
            }
        }

        private void CleanupThread() {
            int generation = 0;
            int previousGeneration;
            do {
                this._cleanupProgress = new CleanupProgress(this.TotalRubricCount, CleanupProgress.Operations.Sort | CleanupProgress.Operations.Check);
                previousGeneration = generation;
                this.Calculate(generation, this._cleanupProgress);
                if (generation == 0 || this.Generation == generation) {
                    this.Sort(this._cleanupProgress);
                }
                if (generation == 0 || this.Generation == generation) {
                    this.Check(generation, this._cleanupProgress);
                }
                generation = this.Generation;
            } while (generation != previousGeneration && (this.Dirty & DirtyStatus.Exit) == 0);

            using (this.OptimizedLock.AcquireWriterLock()) {
                this._dirty &= ~DirtyStatus.Exit;
                this._cleanupThread = null;
                this._cleanupProgress = null;
            }
            this.NotifyCleanupEnd();
        }

        private void Calculate(int generation, IProgression progress) {
            foreach (SousGroupe sousGroupe in this.SafeSousGroupes) {
                if (generation != 0 && this.Generation != generation) {
                    return;
                }
                sousGroupe.Calculate(generation, progress);
            }
            using (this.OptimizedLock.AcquireWriterLock()) {
                if (generation == 0 || this._generation == generation) {
                    this._dirty &= ~DirtyStatus.NeedCalculation;
                }
            }
        }

        private void Check(int generation, CleanupProgress progress) {
            foreach (SousGroupe sousGroupe in this.SafeSousGroupes) {
                if (generation != 0 && this.Generation != generation) {
                    return;
                }
                sousGroupe.Check(generation, progress);
            }
            using (this.OptimizedLock.AcquireWriterLock()) {
                if (generation == 0 || this._generation == generation) {
                    this._dirty &= ~DirtyStatus.NeedCheck;
                }
            }
        }

        private void AddRootSousGroupe(string id, Dictionary<string, object> defaultValues) {
            SousGroupe sousGroupe = SousGroupe.Create(this, this.Structure.GetSousGroupe(id), defaultValues);
            using (this.OptimizedLock.AcquireWriterLock()) {
                this.SousGroupes.Add(sousGroupe);
            }
            sousGroupe.NotifyAdd();
        }

        private void AffectNorme(N4DS.Norme.File.NormeFile config) {
            using (this.OptimizedLock.AcquireWriterLock()) {
                this.Structure = config.Norme;
                this._managerScripts = config.Scripts;
                this.Norme = config.Nom;
                this.NormeFromRubrique = config.Nom;
            }
        }

        private void SetNorme(N4DS.Norme.File.NormeFile config, Dictionary<string, object> defaultValues, ErrorCollection errors) {
            this.AffectNorme(config);
            if (defaultValues != null) {
                foreach (SousGroupe sousGroupe in this.SousGroupes) {
                    sousGroupe.Delete();
                }
                this.SousGroupes.Clear();
            } else if (this.SousGroupes != null) {
                List<SousGroupe> obsolete = new List<SousGroupe>();
                foreach (SousGroupe sousGroupe in this.SousGroupes) {
                    foreach (SousGroupe upgraded in sousGroupe.UpgradeNorme(errors)) {
                        obsolete.Add(upgraded);
                    }
                }
                foreach (SousGroupe sousGroupe in obsolete) {
                    sousGroupe.Delete();
                }
            }

            foreach (N4DS.Norme.RootNode rootNode in this.Structure.References.RootNodes) {
                N4DS.Norme.RootNode node = rootNode;
                if (!this.SousGroupes.Exists(grp => grp.Code == node.Code)) {
                    this.AddRootSousGroupe(node.Code, defaultValues);
                }
            }
            this.NormeFromRubrique = config.Nom;
        }

        private void ResetSealedContexts() {
            foreach (SousGroupe sousGroupe in this.SousGroupes) {
                sousGroupe.ResetSealedContexts();
            }
        }

        private N4DS.Norme.Rubrique DefaultFileNameRubrique(string part) {
            Match match = new Regex("\\s*\"(.*)\"").Match(part);
            if (!match.Success) {
                return this.Structure.GetRubrique(part.Trim());
            }
            return null;
        }

        private string DefaultFileNamePart(string part, string def) {
            if (!string.IsNullOrEmpty(part)) {
                Match match = new Regex("\\s*\"(.*)\"").Match(part);
                string value;
                if (match.Success) {
                    value = match.Groups[1].Value;
                } else {
                    string code = part.Trim();
                    if (this.Structure.GetRubrique(code) != null) {
                        value = this.CommonValue(code);
                    } else {
                        value = code;
                    }
                }
                if (!string.IsNullOrEmpty(value)) {
                    return value;
                }
            }
            return def;
        }

        private bool IsMatching(string crmValue, string crmID) {
            if (crmValue == null) {
                return true;
            }
            Rubrique rub = this.GetFirstRubriqueByCRM(crmID);
            if (rub == null) {
                return string.IsNullOrEmpty(crmValue);
            }
            return crmValue == rub.Value;
        }
        
        public delegate void EditRubriqueAction(Rubrique rub);
        
        public delegate void DeleteSousGroupeAction(SousGroupe sousGroupe);
        
        public delegate void MoveDownSousGroupeAction(SousGroupe sousGroupe);
        
        public delegate void MoveUpSousGroupeAction(SousGroupe sousGroupe);

        public delegate void AddSousGroupeAction(SousGroupe sousGroupe);
        
        public delegate void DelaySousGroupeAction(SousGroupe sousGroupe);
        
        public delegate void CleanupEndAction(Fichier db);

        public delegate void PopulateSQLEnd(Fichier db, string tmpdDBPath);

        [Flags()]
        public enum DirtyStatus {
            
            Clean = 0,
            
            NeedCalculation = 1,
            
            NeedCheck = 2,
            
            Exit = 4,
        }
        
        public enum CodeEnvoi {
            
            Test = 0,
            
            Reel = 1,
        }
    }
}
