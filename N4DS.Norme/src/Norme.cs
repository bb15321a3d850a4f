#pragma warning disable 1591

namespace N4DS.Norme {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="N4DSNorme")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="N4DSNorme", IsNullable=false)]
    public class Norme {
        
        private string nomField;
        
        private string descriptionField;
        
        private int anneeField;
        
        private bool teleDeclarationField;
        
        private bool obsoleteForNewFileField;

        private bool updatePayeChoixField;
        
        private bool updatePayeChoixFieldSpecified;
        
        private bool piloteField;
        
        private bool piloteFieldSpecified;
        
        private NewFileWizardPage[] newFileWizardField;
        
        private DatabaseExtension databaseExtensionField;
        
        private DeclarationSite[] declarationSitesField;
        
        private DefaultConstraint[] defaultConstraintsField;
        
        private Generator[] generatorsField;
        
        private FilterDeclaration[] typeDeclarationsField;
        
        private ControlToolDescription[] controlToolsField;

        private DefaultFileNameReference[] defaultFileNameField;

        private NormeReferences referencesField;
        
        private SousGroupe[] sousGroupesField;
        
        private CSVSource[] cSVSourcesField;
        
        private Enumeration[] enumerationsField;

        System.Collections.Generic.Dictionary<string, Enumeration> dicoEnumerations = new System.Collections.Generic.Dictionary<string, Enumeration>();
        System.Collections.Generic.Dictionary<string, SousGroupe > dicoOwners       = new System.Collections.Generic.Dictionary<string, SousGroupe >();

        public Norme() {
            this.descriptionField = string.Empty;
            this.nomField = string.Empty;
        }
        
        public static Norme Deserialize(string pathName) {
            try {
                pathName = pathName.Trim('\"');
                using (System.IO.StreamReader streamReader = new System.IO.StreamReader(pathName, System.Text.Encoding.UTF8))
                using (System.Xml.XmlTextReader reader = new System.Xml.XmlTextReader(streamReader))
                {
                    reader.XmlResolver = null;
                    System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(Norme));
                    if (!serializer.CanDeserialize(reader))
                        return null;
                    return serializer.Deserialize(reader) as Norme;
                }
            } catch (System.Exception ex) {
                throw new NormeException(string.Format(Properties.Resources.CantLoadFile, pathName, ex.Message));
            }
        }

        public void Prepare(string normePath) {
            Prepare(normePath, false);
        }

        public void Prepare(string normePath, bool dontSetDefault) {
            // Prepare each group.
            if (SousGroupes != null) {
                N4DSTextParameters modele = null;
                if (Generators != null) {
                    // On prend la première specification de N4DS-text comme ref.
                    foreach (Generator generator in Generators) {
                        if (generator.N4DSText != null) {
                            modele = generator.N4DSText;
                            break;
                        }
                    }
                }
                foreach (SousGroupe child in SousGroupes) {
                    child.Prepare(DefaultConstraints, modele, dontSetDefault);
                }
            }
            // Set the norme as parent of this.
            if (ControlTools!=null) {
                foreach(ControlToolDescription tool in ControlTools)
                    tool.Norme = this;
            }
            GenerateEnumerationsDictionary(normePath);
            GenerateOwnerDictionary();

            GenerateModelesStimul(normePath);
        }

        public SousGroupe GetOwner(string heading) {
            if (dicoOwners.ContainsKey(heading)) {
                return dicoOwners[heading];
            }
            return null;
        }

        public SousGroupe GetSousGroupe(string code) {
            SousGroupe child = null,
                result = null;
            return (GetSousGroupe(code, out child, out result)) ? result : null;
        }

        public bool GetSousGroupe(string code, out SousGroupe parent, out SousGroupe result) {
            parent = null;
            result = null;
            if ((this.SousGroupes == null) || (this.SousGroupes.Length == 0))
                return false;
            foreach (SousGroupe child in this.SousGroupes) {
                if (child.Code == code) {
                    parent = null;
                    result = child;
                    return true;
                } else if (child.GetSousGroupe(code, out parent, out result))
                    return true;
            }
            return (result != null);
        }

        /// <param name="codeRub">Code de la rubrique à obtenir</param>
        /// <returns>Rubrique recherchée ou null si elle n'existe pas</returns>
        public Rubrique GetRubrique(string codeRub) {
            Rubrique rub; SousGroupe ssgrp;
            return (GetRubrique(codeRub, out ssgrp, out rub)) ? rub : null;
        }

        /// <summary>
        /// Retourne la rubrique demandée ainsi que son sous-groupe parent.
        /// Retourn false si la rubrique n'a pas été trouvée.
        /// </summary>
        /// <param name="codeRub">Code de la rubrique à chercher</param>
        public bool GetRubrique(string codeRub, out SousGroupe ssgrp, out Rubrique rub) {
            rub = null;
            ssgrp = GetOwner(codeRub);
            if (ssgrp == null)
                return false;
            return (rub = ssgrp.GetRubrique(codeRub)) != null;
        }


        /// <summary>
        /// Renvoie la première rubrique pour qui CONTEXTE commence par "context".
        /// </summary>
        public Rubrique GetRubriqueByContext(string context) {
            Rubrique result;
            if (SousGroupes != null) {
                foreach (SousGroupe ssg in SousGroupes) {
                    result = ssg.GetRubriqueByContext(context);
                    if (result != null)
                        return result;
                }
            }
            return null;
        }


        /// <param name="lst">Liste déroulante</param>
        /// <returns>Enumeration correspondante</returns>
        public Enumeration GetEnumeration(List lst) {
            return (lst == null) ? null : GetEnumeration(lst.ID);
        }

        /// <param name="id">Identifiant de la liste</param>
        /// <returns>Enumeration correspondant à la liste déroulante demandée</returns>
        public Enumeration GetEnumeration(string id) {
            if ((this.Enumerations == null) || (this.Enumerations.Length == 0)) {
                return null;
            } else if (dicoEnumerations.ContainsKey(id))
                return dicoEnumerations[id];
            return null;
        }

        public System.Collections.Generic.List<Tools.Scripts.Script> GetAllScripts(string pathname) {
            System.Collections.Generic.List<Tools.Scripts.Script> result = new System.Collections.Generic.List<Tools.Scripts.Script>();
            if (SousGroupes != null) {
                foreach (SousGroupe ssGrp in SousGroupes) {
                    result.AddRange(ssGrp.GetScripts(pathname));
                }
            }
            return result;
        }
        #region Type déclaration

        public eTypeDeclaration GetTypeDeclaration(string message) {
            if (TypeDeclarations == null) {
                // La norme d'avant la v18.00.0.0 ne gère qu'un type de déclaration : la DADS-U
                return eTypeDeclaration.DADSU;
            }
            eTypeDeclaration defaultTypeDecl = eTypeDeclaration.DADSU, // default type of declaration
                             specificTypeDecl = eTypeDeclaration.DADSU; // specific type of declaration
            foreach (FilterDeclaration filterDecl in TypeDeclarations) {
                if (!string.IsNullOrEmpty(filterDecl.Filter) && filterDecl.Filter.Contains(message))
                    specificTypeDecl = filterDecl.TypeDeclaration;
                else if (string.IsNullOrEmpty(filterDecl.Filter) && ((int)defaultTypeDecl == 0))
                    defaultTypeDecl = filterDecl.TypeDeclaration;
            }
            return ((int)specificTypeDecl != 0) ? specificTypeDecl : defaultTypeDecl;
        }
        #endregion


        #region CONTROL TOOLS
        public ControlToolDescriptionsSelected GetControlTool(string message) {
            if (ControlTools == null)
                return null;


            // Niveau d'assemblage
            int maxNiveau = 0;
            foreach (ControlToolDescription tool in this.ControlTools) {
                if (!tool.NiveauSpecified) tool.Niveau = 1;
                maxNiveau = System.Math.Max(maxNiveau, tool.Niveau);
            }

            System.Collections.Generic.List<ControlToolDescription> res = new System.Collections.Generic.List<ControlToolDescription>();

            for (int niveau = 1; niveau <= maxNiveau; niveau++) {
                
                bool found = false; // On a sélectionné un élément pour ce niveau

                // Chercher celui qui matche exactement a message 
                foreach (ControlToolDescription tool in this.ControlTools) {
                    if (!tool.IsForDefaultMessage && tool.MatchMessage(message) && tool.IsFound && !tool.Inactive && tool.Niveau == niveau) {
                        if (found)
                            break;
                        res.Add(tool);
                        found = true;
                        break;
                    }
                }

                // sinon chercher ceux qui ne matchent que partiellement l'élément
                foreach (ControlToolDescription tool in this.ControlTools) {
                    if (!tool.IsForDefaultMessage && tool.MatchMessage(message) && !tool.Inactive && tool.Niveau == niveau) {
                        if (found)
                            break;
                        res.Add(tool);
                        found = true;
                    }
                }

                // sinon celui qui matche un message par défaut 
                foreach (ControlToolDescription tool in this.ControlTools) {
                    if (tool.IsForDefaultMessage && tool.IsFound && !tool.Inactive && tool.Niveau == niveau) {
                        if (found)
                            break;
                        res.Add(tool);
                        found = true;
                        break;
                    }
                }

                // sinon celui qui matche un message par défaut non trouvé
                foreach (ControlToolDescription tool in this.ControlTools) {
                    if (tool.IsForDefaultMessage && !tool.Inactive && tool.Niveau == niveau) {
                        if (found)
                            break;
                        res.Add(tool);
                        found = true;
                        break;
                    }
                }
            }
            return new ControlToolDescriptionsSelected(res);
        }

        public static string ControlToolTypeName(ControlToolType t) {
            switch (t){
                case ControlToolType.AED:      return "Autocontrôle AE";
                case ControlToolType.DADSU:    return "DADSU-CTL";
                case ControlToolType.DSN:      return "DSN-CTL";
                case ControlToolType.DSNVAL:   return "DSN-val";

                case ControlToolType.DSNCloud: return "Brique de contrôle DSN";
                case ControlToolType.DSNFPOC: return "DSN-FPOC";
                case ControlToolType.DSNFPOCCloud: return "Brique de contrôle DSN-FPOC";
                default: throw new System.NotImplementedException();
            }
        }
        #endregion

        #region DECLARATION SITES
        public DeclarationSite GetDeclarationSite(string message) {
            if (this.DeclarationSites == null)
                return null;

            foreach (DeclarationSite site in this.DeclarationSites) {
                if (!site.IsForDefaultMessage && site.MatchMessage(message))
                    return site;
            }
            foreach (DeclarationSite site in this.DeclarationSites) {
                 if (site.IsForDefaultMessage)
                    return site;
            }
            return null;
        }
        #endregion

        #region GENERATORS

        public Generator GetGenerator(GeneratorFormat g) {
            foreach (Generator gen in this.Generators ?? new Generator[0])
                if (gen.Format == g)
                    return gen;
            return null;
        }
        #endregion

        #region SQL CREATE STRINGS
        [System.Xml.Serialization.XmlIgnore]
        public string SQLCreateStrings {
            get {
                System.Collections.Generic.List<string> results = new System.Collections.Generic.List<string>();
                foreach (SousGroupe ssg in SousGroupes) {
                    System.Collections.Generic.IEnumerable<string> createStrings = ssg.GetEverySQLCreateString(null);
                    if (createStrings != null)
                        results.AddRange(createStrings);
                }
                return (results.Count == 0) ? null : string.Join(";", results);
            }
        }
        #endregion

		#region der87

        [System.Xml.Serialization.XmlIgnore]
        public bool HasModelesStimul {
            get { return ModelesStimul != null && !ModelesStimul.IsEmpty; }
        }

        [System.Xml.Serialization.XmlIgnore]
        public bool HasModelesStimulWelcome {
            get { return HasModelesStimul && !string.IsNullOrEmpty(ModelesStimul.WelcomePath); }
        }

        [System.Xml.Serialization.XmlIgnore]
        public ModeleStimul.ModeleStimulCollection ModelesStimul { get; private set; }

        private void GenerateModelesStimul(string normePath)
        {
            ModelesStimul = new ModeleStimul.ModeleStimulCollection(normePath);
        }

        [System.Xml.Serialization.XmlIgnore]
        public bool CanHaveDelayeds {
            get {
                if (SousGroupes != null) {
                    foreach (SousGroupe sousGroupe in SousGroupes)
                        if (sousGroupe.CanHaveDelayeds)
                            return true;
                }
                return false;
            }
        }
        #endregion

        #region Enumération

        /// <summary>
        /// Construit le dictionnaire des identifiant listes qui serviront à retrouver rapidement l'élément demandé.
        /// </summary>
        private void GenerateEnumerationsDictionary(string normePath)
        {
            dicoEnumerations.Clear();
            if (this.Enumerations == null)
                return;
            foreach (Enumeration required in this.Enumerations)
                dicoEnumerations.Add(required.ID, required);
            System.Collections.Generic.IList<Enumeration> stack = new System.Collections.Generic.List<Enumeration>();
            foreach (Enumeration required in this.Enumerations)
                required.Prepare(this, normePath, stack);
        }
        #endregion

        #region Owner
        /// <summary>
        /// Construit le dictionnaire qui permet d'accèder au parent d'un élément rapidement connaissant le tag de l'élément à rechercher
        /// </summary>
        private void GenerateOwnerDictionary() {
            dicoOwners.Clear();
            if (this.SousGroupes == null)
                return; // No sous groupes, so nothing to do.
            foreach (SousGroupe ssgrp in this.SousGroupes)
                ssgrp.FillOwnersDico(dicoOwners);
        }
        #endregion

        #region Norme Name, Nom and Description

        /// <summary>
        ///     Gets or sets the name of the <see cref="Norme"/> without any version indication.
        /// </summary>
        public string Nom {
            get {
                return this.nomField;
            }
            set {
                this.nomField = value;
            }
        }

        /// <summary>
        ///     Gets or sets the description of this <see cref="Norme"/>.
        /// </summary>
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        #endregion
        public int Annee {
            get {
                return this.anneeField;
            }
            set {
                this.anneeField = value;
            }
        }

        public bool TeleDeclaration {
            get {
                return this.teleDeclarationField;
            }
            set {
                this.teleDeclarationField = value;
            }
        }

        public bool ObsoleteForNewFile
        {
            get { return obsoleteForNewFileField;  }
            set { obsoleteForNewFileField = value; }
        }

        
        public bool UpdatePayeChoix {
            get {
                return this.updatePayeChoixField;
            }
            set {
                this.updatePayeChoixField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UpdatePayeChoixSpecified {
            get {
                return this.updatePayeChoixFieldSpecified;
            }
            set {
                this.updatePayeChoixFieldSpecified = value;
            }
        }
        
        public bool Pilote {
            get {
                return this.piloteField;
            }
            set {
                this.piloteField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PiloteSpecified {
            get {
                return this.piloteFieldSpecified;
            }
            set {
                this.piloteFieldSpecified = value;
            }
        }

        
        [System.Xml.Serialization.XmlArrayItemAttribute("OptionalPage", IsNullable=false)]
        public NewFileWizardPage[] NewFileWizard {
            get {
                return this.newFileWizardField;
            }
            set {
                this.newFileWizardField = value;
            }
        }
        
        public DatabaseExtension DatabaseExtension {
            get {
                return this.databaseExtensionField;
            }
            set {
                this.databaseExtensionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("Site", IsNullable=false)]
        public DeclarationSite[] DeclarationSites {
            get {
                return this.declarationSitesField;
            }
            set {
                this.declarationSitesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public DefaultConstraint[] DefaultConstraints {
            get {
                return this.defaultConstraintsField;
            }
            set {
                this.defaultConstraintsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public Generator[] Generators {
            get {
                return this.generatorsField;
            }
            set {
                this.generatorsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("Declaration", IsNullable=false)]
        public FilterDeclaration[] TypeDeclarations {
            get {
                return this.typeDeclarationsField;
            }
            set {
                this.typeDeclarationsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("ControlTool", IsNullable=false)]
        public ControlToolDescription[] ControlTools {
            get {
                return this.controlToolsField;
            }
            set {
                this.controlToolsField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("Reference", IsNullable = false)]
        public DefaultFileNameReference[] DefaultFileName
        {
            get
            {
                return this.defaultFileNameField;
            }
            set
            {
                this.defaultFileNameField = value;
            }
        }

        public N4DS.Norme.NormeReferences References {
            get {
                return this.referencesField;
            }
            set {
                this.referencesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public SousGroupe[] SousGroupes {
            get {
                return this.sousGroupesField;
            }
            set {
                this.sousGroupesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public CSVSource[] CSVSources {
            get {
                return this.cSVSourcesField;
            }
            set {
                this.cSVSourcesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public Enumeration[] Enumerations {
            get {
                return this.enumerationsField;
            }
            set {
                this.enumerationsField = value;
            }
        }
    }

    /// <summary>
    /// This exception may be thrown when loading a norme from a XML file.
    /// </summary>
    public class NormeException : System.Exception {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="message">Message associated to the exception.</param>
        public NormeException(string message) : base(message) { }
    }
}
namespace N4DS.Norme {
    using System.Xml.Serialization;

    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class Script: System.Xml.Serialization.IXmlSerializable {

        private int idField;

        private string valueField;

        #region interface IXmlSerializable

        /// <see cref="System.Xml.Serialization.IXmlSerializable.GetSchema"/>
        public System.Xml.Schema.XmlSchema GetSchema() {
            return null;
        }

        /// <see cref="System.Xml.Serialization.IXmlSerializable.ReadXml"/>
        public void ReadXml(System.Xml.XmlReader reader) {
            if (reader.MoveToAttribute("ID")) {
                if (reader.ReadAttributeValue())
                    this.ID = int.Parse(reader.Value);
                reader.MoveToElement();
            }
            this.Value = reader.ReadElementContentAsString().TrimStart('\n', '\r').TrimEnd('\t', '\r', '\n', ' ');
        }

        /// <see cref="System.Xml.Serialization.IXmlSerializable.WriteXml"/>
        public void WriteXml(System.Xml.XmlWriter writer) {
            writer.WriteAttributeString("ID", this.ID.ToString());
            writer.WriteCData(Value + System.Environment.NewLine);
            writer.WriteWhitespace(System.Environment.NewLine);
        }
        #endregion

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int ID {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }

        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="N4DSNorme")]
    public class FilterExistence: Existence, IContextPattern {
        private string filterField;

        /// <summary>
        /// Constructeur par défaut
        /// </summary>
        public FilterExistence() {
            this.Usage = RubriqueUsage.Obligatoire;
        }

        /// <summary>
        /// Contructeur de recopie de Existence
        /// </summary>
        /// <param name="other">Ojet à recopier</param>
        public FilterExistence(Existence other) {
            this.Usage = other.Usage;
            this.Filter = string.Empty;
        }

        /// <summary>
        /// Constructeur de recopie
        /// </summary>
        public FilterExistence(FilterExistence other) : this((Existence)other) {
            this.Filter = other.Filter;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Filter {
            get {
                return this.filterField;
            }
            set {
                this.filterField = value;
            }
        }
    }
}
namespace N4DS.Norme {
    using System.Xml.Serialization;

    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FilterValue))]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="N4DSNorme")]
    public class Value {
        
        private string itemField;

        private ItemChoiceType itemElementNameField;

        /// <summary>
        /// Indique si le contenu est un script ou un valeur
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsCalculated {
            get {
                return (this.ItemElementName == ItemChoiceType.Script);
            }
        }

        /// <summary>
        /// Indentifiant du script correspondant au contenu
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string Script {
            get {
                return (IsCalculated) ? this.Item : string.Empty;
            }
        }

        /// <summary>
        /// Constante correspondant au contenu
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string DefaultValue {
            get {
                return (!IsCalculated) ? this.Item : string.Empty;
            }
        }

        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemElementName")]
        [System.Xml.Serialization.XmlElementAttribute("Script", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("DefaultValue", typeof(string))]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemChoiceType ItemElementName {
            get {
                return this.itemElementNameField;
            }
            set {
                this.itemElementNameField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FilterExistence))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="N4DSNorme")]
    public class Existence {

        private RubriqueUsage usageField;

        /// <summary>
        /// Obligatoire, Facultative ...
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public RubriqueUsage Usage {
            get {
                return this.usageField;
            }
            set {
                this.usageField = value;
            }
        }
    }
}
#pragma warning restore 1591
