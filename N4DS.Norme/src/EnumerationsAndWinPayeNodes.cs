namespace N4DS.Norme {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="N4DSNorme")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class Enumeration {
        
        private EnumerationInclude[] includesField;
        
        private EnumerationImport[] importsField;
        
        private ListValue[] valuesField;
        
        private string idField;
        
        private string descriptionField;
        
        private bool deletedField;
        
        private bool deletedFieldSpecified;
        
        private bool winPaye_HideDeleteField;
        
        private bool winPaye_HideDeleteFieldSpecified;
        
        private bool codeInDescriptionField;
        
        private bool codeInDescriptionFieldSpecified;
        
        private string sQLNameField;
        
        private string payeChoixSectionField;
        
        private int payeChoixLengthMaxField;
        
        private bool payeChoixLengthMaxFieldSpecified;

        private System.Collections.Generic.SortedDictionary<string, ListValue> mapCodeToListValue;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("Include", IsNullable=false)]
        public EnumerationInclude[] Includes {
            get {
                return this.includesField;
            }
            set {
                this.includesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("Import", IsNullable=false)]
        public EnumerationImport[] Imports {
            get {
                return this.importsField;
            }
            set {
                this.importsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public ListValue[] Values {
            get {
                return this.valuesField;
            }
            set {
                this.valuesField = value;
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
        public bool Deleted {
            get {
                return this.deletedField;
            }
            set {
                this.deletedField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DeletedSpecified {
            get {
                return this.deletedFieldSpecified;
            }
            set {
                this.deletedFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool WinPaye_HideDelete {
            get {
                return this.winPaye_HideDeleteField;
            }
            set {
                this.winPaye_HideDeleteField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool WinPaye_HideDeleteSpecified {
            get {
                return this.winPaye_HideDeleteFieldSpecified;
            }
            set {
                this.winPaye_HideDeleteFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool CodeInDescription {
            get {
                return this.codeInDescriptionField;
            }
            set {
                this.codeInDescriptionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CodeInDescriptionSpecified {
            get {
                return this.codeInDescriptionFieldSpecified;
            }
            set {
                this.codeInDescriptionFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string SQLName {
            get {
                return this.sQLNameField;
            }
            set {
                this.sQLNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string PayeChoixSection {
            get {
                return this.payeChoixSectionField;
            }
            set {
                this.payeChoixSectionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int PayeChoixLengthMax {
            get {
                return this.payeChoixLengthMaxField;
            }
            set {
                this.payeChoixLengthMaxField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PayeChoixLengthMaxSpecified {
            get {
                return this.payeChoixLengthMaxFieldSpecified;
            }
            set {
                this.payeChoixLengthMaxFieldSpecified = value;
            }
        }

        private System.Collections.Generic.List<Enumeration> includeEnumerations = new System.Collections.Generic.List<Enumeration>();
        private System.Collections.Generic.List<EnumerationExternalFile> csvEnumerations  = new System.Collections.Generic.List<EnumerationExternalFile>();

        public Enumeration() {
            ID = string.Empty;
            CodeInDescription = false;
        }

        [System.Xml.Serialization.XmlIgnore]
        public int Count {
            get {
                return ListValues.Count;
            }
        }
        
        [System.Xml.Serialization.XmlIgnore]
        public DiagnosedListValues ListValues {
            get {
                if (listValue == null) {
                    listValue = new DiagnosedListValues(ID);
                    if (Values != null) {
                        foreach (var value in Values) {
                            listValue.Add(N4DS.Norme.ListValue.ListValueWithCodeInDescription(value, CodeInDescription), false, string.Format("%XMLPATH%[{0}]", ID));
                        }
                    }
                    foreach (var enu in includeEnumerations) {
                        listValue.Add(enu.ListValues, CodeInDescription && ! enu.CodeInDescription, string.Format("%XMLPATH%[{0}]", enu.ID));
                    }
                    // Not deleted ListValue first
                    foreach (var csv in csvEnumerations) {
                        if (csv.ListValues != null) {
                            foreach (var value in csv.ListValues) {
                                if (! value.Deleted) {
                                    listValue.Add(N4DS.Norme.ListValue.ListValueWithCodeInDescription(value, CodeInDescription), csv.IgnoreRedondant, System.IO.Path.GetFileName(csv.Path));
                                }
                            }
                        }
                    }
                    // Deleted ListValue after
                    foreach (var csv in csvEnumerations) {
                        if (csv.ListValues != null) {
                            foreach (var value in csv.ListValues) {
                                if (value.Deleted) {
                                    listValue.Add(N4DS.Norme.ListValue.ListValueWithCodeInDescription(value, CodeInDescription), csv.IgnoreRedondant, System.IO.Path.GetFileName(csv.Path));
                                }
                            }
                        }
                    }
                }
                return listValue;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public System.Collections.Generic.IEnumerable<ListValue> ActiveValuesList {
            get {
                System.Collections.ObjectModel.Collection<ListValue> mapList = new System.Collections.ObjectModel.Collection<ListValue>();

                // Reduce the list of ListValue with only active
                foreach (var item in MapCodeToListValue.Values)
                {
                    if (!item.Deleted) mapList.Add(item);
                }

                return mapList;
            }
        }

        public string SQLCreateString {
            get {
                if (!string.IsNullOrEmpty(SQLName)) {
                    return string.Format("CREATE TABLE \"{0}\"(\"Code\" TEXT PRIMARY KEY, \"Description\" TEXT, \"ShortDesc\" TEXT, \"Trigramme\" TEXT NULL) WITHOUT ROWID", SQLName.Replace("\"", "\"\""));
                }
                return null;
            }
        }

        public string SQLInsertString {
            get {
                if (!string.IsNullOrEmpty(SQLName)) {
                    return string.Format("INSERT INTO \"{0}\"(\"Code\",\"Description\",\"ShortDesc\",\"Trigramme\") VALUES(@Code,@Description,@ShortDesc,@Trigramme)", SQLName.Replace("\"", "\"\""));
                }
                return null;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public EnumerationCSV FirstCSV {
            get {
                return System.Linq.Enumerable.FirstOrDefault(csvEnumerations, c => c as EnumerationCSV != null) as EnumerationCSV;
            }
        }

        public ListValue ListValue(string value) {
            if (MapCodeToListValue.ContainsKey(value)) {
                return MapCodeToListValue[value];
            }
            return null;
        }

        public bool ExistValue(string val) {
            return MapCodeToListValue.ContainsKey(val);
        }

        public bool IsDeleted(string val) {
            return ! ExistValue(val) || MapCodeToListValue[val].Deleted;
        }

        public override string ToString() {
            return Description ?? ID;
        }

        internal void Prepare(Norme norme, string normeFilePath, System.Collections.Generic.IList<Enumeration> prepared) {
            if (prepared.Contains(this)) {
                return;
            }
            if (Includes != null) {
                foreach (var incl in Includes) {
                    Enumeration e = norme.GetEnumeration(incl.ID);
                    e.Prepare(norme, normeFilePath, prepared);
                    includeEnumerations.Add(e);
                }
            }
            if (Imports != null) {
                foreach (var import in Imports) {
                    switch (import.Format) {
                        case ImportFormat.CSV:
                            csvEnumerations.Add(new EnumerationCSV(normeFilePath, import.RelativePath, import.FirstLineIsTitle, import.ForceDeleted, import.IgnoreRedondant));
                            break;
                        case ImportFormat.CSVTrigramme:
                            csvEnumerations.Add(new EnumerationCSVTrigramme(normeFilePath, import.RelativePath, import.FirstLineIsTitle, import.ForceDeleted, import.IgnoreRedondant));
                            break;
                        case ImportFormat.CSVParams:
                            csvEnumerations.Add(new EnumerationCSVParams(normeFilePath, import.RelativePath, import.FirstLineIsTitle, import.ForceDeleted, import.IgnoreRedondant));
                            break;
                        case ImportFormat.EBPCTP:
                            csvEnumerations.Add(new EnumerationEBPCTP(normeFilePath, import.RelativePath, import.ForceDeleted, import.IgnoreRedondant));
                            break;
                        default:
                            throw new System.NotSupportedException();
                    }
                }
            }
            BuildMapCodeToListValue();
            prepared.Add(this);
        }

        private void BuildMapCodeToListValue() {
            if (mapCodeToListValue == null) {
                mapCodeToListValue = new System.Collections.Generic.SortedDictionary<string, ListValue>();
                foreach (var list in ListValues.Values) {
                    if (!mapCodeToListValue.ContainsKey(list.Value)) {
                        mapCodeToListValue.Add(list.Value, list);
                    }
                    else if (!list.IsSame(mapCodeToListValue[list.Value])) {
                        throw new NormeException(string.Format(N4DS.Norme.Properties.Resources.DuplicateEnumValue, list.Value, ID));
                    }
                }
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        private System.Collections.Generic.IDictionary<string, ListValue> MapCodeToListValue {
            get {
                return this.mapCodeToListValue;
            }
        }

        private DiagnosedListValues listValue;
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "N4DSNorme")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class EnumerationInclude {
        
        private string idField;
        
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
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "N4DSNorme")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class EnumerationImport {
        
        private ImportFormat formatField;
        
        private string relativePathField;
        
        private bool forceDeletedField;
        
        private bool forceDeletedFieldSpecified;
        
        private bool firstLineIsTitleField;
        
        private bool firstLineIsTitleFieldSpecified;
        
        private bool ignoreRedondantField;
        
        private bool ignoreRedondantFieldSpecified;
        
        private UpdateImportAction updateActionField;
        
        private bool updateActionFieldSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ImportFormat Format {
            get {
                return this.formatField;
            }
            set {
                this.formatField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string RelativePath {
            get {
                return this.relativePathField;
            }
            set {
                this.relativePathField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool ForceDeleted {
            get {
                return this.forceDeletedField;
            }
            set {
                this.forceDeletedField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ForceDeletedSpecified {
            get {
                return this.forceDeletedFieldSpecified;
            }
            set {
                this.forceDeletedFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool FirstLineIsTitle {
            get {
                return this.firstLineIsTitleField;
            }
            set {
                this.firstLineIsTitleField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FirstLineIsTitleSpecified {
            get {
                return this.firstLineIsTitleFieldSpecified;
            }
            set {
                this.firstLineIsTitleFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool IgnoreRedondant {
            get {
                return this.ignoreRedondantField;
            }
            set {
                this.ignoreRedondantField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IgnoreRedondantSpecified {
            get {
                return this.ignoreRedondantFieldSpecified;
            }
            set {
                this.ignoreRedondantFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public UpdateImportAction UpdateAction {
            get {
                return this.updateActionField;
            }
            set {
                this.updateActionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UpdateActionSpecified {
            get {
                return this.updateActionFieldSpecified;
            }
            set {
                this.updateActionFieldSpecified = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="N4DSNorme")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class CSVSource {
        
        private CSVSourceAction actionField;
        
        private string outDirField;
        
        private string renameField;
        
        private string valueField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public CSVSourceAction Action {
            get {
                return this.actionField;
            }
            set {
                this.actionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string OutDir {
            get {
                return this.outDirField;
            }
            set {
                this.outDirField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Rename {
            get {
                return this.renameField;
            }
            set {
                this.renameField = value;
            }
        }
        
        /// <remarks/>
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

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="N4DSNorme")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class Colonne {
        
        private string idField;
        
        private bool groupField;
        
        private bool groupFieldSpecified;
        
        private int groupIndexField;
        
        private bool groupIndexFieldSpecified;
        
        private SortOrder sortField;
        
        private bool sortFieldSpecified;
        
        private int sortIndexField;
        
        private bool sortIndexFieldSpecified;
        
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
        public bool Group {
            get {
                return this.groupField;
            }
            set {
                this.groupField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool GroupSpecified {
            get {
                return this.groupFieldSpecified;
            }
            set {
                this.groupFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int GroupIndex {
            get {
                return this.groupIndexField;
            }
            set {
                this.groupIndexField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool GroupIndexSpecified {
            get {
                return this.groupIndexFieldSpecified;
            }
            set {
                this.groupIndexFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public SortOrder Sort {
            get {
                return this.sortField;
            }
            set {
                this.sortField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SortSpecified {
            get {
                return this.sortFieldSpecified;
            }
            set {
                this.sortFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int SortIndex {
            get {
                return this.sortIndexField;
            }
            set {
                this.sortIndexField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SortIndexSpecified {
            get {
                return this.sortIndexFieldSpecified;
            }
            set {
                this.sortIndexFieldSpecified = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="N4DSNorme")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ModeleRecap {
        
        private Colonne[] colonnesRecapDefautField;
        
        private string nameField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public Colonne[] ColonnesRecapDefaut {
            get {
                return this.colonnesRecapDefautField;
            }
            set {
                this.colonnesRecapDefautField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="N4DSNorme")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SousGroupeWinPaye {
        
        private WinPayeNode nodeField;
        
        private SousGroupeWinPayeCumul cumulField;
        
        /// <remarks/>
        public WinPayeNode Node {
            get {
                return this.nodeField;
            }
            set {
                this.nodeField = value;
            }
        }
        
        /// <remarks/>
        public SousGroupeWinPayeCumul Cumul {
            get {
                return this.cumulField;
            }
            set {
                this.cumulField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="N4DSNorme")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(WinPayeRubriqueNode))]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class WinPayeNode {
        
        private WinPayeNodeForceType forceTypeField;
        
        private string forceOccurenceMinField;
        
        private string forceOccurenceMaxField;
        
        private bool ignoreField;
        
        private bool ignoreFieldSpecified;
        
        /// <remarks/>
        public WinPayeNodeForceType ForceType {
            get {
                return this.forceTypeField;
            }
            set {
                this.forceTypeField = value;
            }
        }
        
        /// <remarks/>
        public string ForceOccurenceMin {
            get {
                return this.forceOccurenceMinField;
            }
            set {
                this.forceOccurenceMinField = value;
            }
        }
        
        /// <remarks/>
        public string ForceOccurenceMax {
            get {
                return this.forceOccurenceMaxField;
            }
            set {
                this.forceOccurenceMaxField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Ignore {
            get {
                return this.ignoreField;
            }
            set {
                this.ignoreField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IgnoreSpecified {
            get {
                return this.ignoreFieldSpecified;
            }
            set {
                this.ignoreFieldSpecified = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="N4DSNorme")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class WinPayeNodeForceType {
        
        private bool ignoreListField;
        
        private bool ignoreListFieldSpecified;
        
        private string valueField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool IgnoreList {
            get {
                return this.ignoreListField;
            }
            set {
                this.ignoreListField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IgnoreListSpecified {
            get {
                return this.ignoreListFieldSpecified;
            }
            set {
                this.ignoreListFieldSpecified = value;
            }
        }
        
        /// <remarks/>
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

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="N4DSNorme")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class WinPayeRubriqueNode : WinPayeNode {
        
        private string forceConditionField;
        
        private string forceValeurField;
        
        private string forceFormatField;
        
        private FormatRemove formatRemoveField;
        
        private string registrySectionField;
        
        private string registryClefField;
        
        private int forceLengthMinField;
        
        private bool forceLengthMinFieldSpecified;
        
        private int forceLengthMaxField;
        
        private bool forceLengthMaxFieldSpecified;
        
        private WinPayeRubriqueNodeDDF dDFField;
        
        private WinPayeRubriqueNodeConvert convertField;
        
        private bool ignoreConditionField;
        
        private bool ignoreConditionFieldSpecified;
        
        /// <remarks/>
        public string ForceCondition {
            get {
                return this.forceConditionField;
            }
            set {
                this.forceConditionField = value;
            }
        }
        
        /// <remarks/>
        public string ForceValeur {
            get {
                return this.forceValeurField;
            }
            set {
                this.forceValeurField = value;
            }
        }
        
        /// <remarks/>
        public string ForceFormat {
            get {
                return this.forceFormatField;
            }
            set {
                this.forceFormatField = value;
            }
        }
        
        /// <remarks/>
        public FormatRemove FormatRemove {
            get {
                return this.formatRemoveField;
            }
            set {
                this.formatRemoveField = value;
            }
        }
        
        /// <remarks/>
        public string RegistrySection {
            get {
                return this.registrySectionField;
            }
            set {
                this.registrySectionField = value;
            }
        }
        
        /// <remarks/>
        public string RegistryClef {
            get {
                return this.registryClefField;
            }
            set {
                this.registryClefField = value;
            }
        }
        
        /// <remarks/>
        public int ForceLengthMin {
            get {
                return this.forceLengthMinField;
            }
            set {
                this.forceLengthMinField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ForceLengthMinSpecified {
            get {
                return this.forceLengthMinFieldSpecified;
            }
            set {
                this.forceLengthMinFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int ForceLengthMax {
            get {
                return this.forceLengthMaxField;
            }
            set {
                this.forceLengthMaxField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ForceLengthMaxSpecified {
            get {
                return this.forceLengthMaxFieldSpecified;
            }
            set {
                this.forceLengthMaxFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public WinPayeRubriqueNodeDDF DDF {
            get {
                return this.dDFField;
            }
            set {
                this.dDFField = value;
            }
        }
        
        /// <remarks/>
        public WinPayeRubriqueNodeConvert Convert {
            get {
                return this.convertField;
            }
            set {
                this.convertField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool IgnoreCondition {
            get {
                return this.ignoreConditionField;
            }
            set {
                this.ignoreConditionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IgnoreConditionSpecified {
            get {
                return this.ignoreConditionFieldSpecified;
            }
            set {
                this.ignoreConditionFieldSpecified = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="N4DSNorme")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class FormatRemove {
        
        private bool removeWhiteSpacesField;
        
        private bool removeWhiteSpacesFieldSpecified;
        
        private string valueField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool RemoveWhiteSpaces {
            get {
                return this.removeWhiteSpacesField;
            }
            set {
                this.removeWhiteSpacesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RemoveWhiteSpacesSpecified {
            get {
                return this.removeWhiteSpacesFieldSpecified;
            }
            set {
                this.removeWhiteSpacesFieldSpecified = value;
            }
        }
        
        /// <remarks/>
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

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="N4DSNorme")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class WinPayeRubriqueNodeDDF {
        
        private string tableField;
        
        private string variableField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Table {
            get {
                return this.tableField;
            }
            set {
                this.tableField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Variable {
            get {
                return this.variableField;
            }
            set {
                this.variableField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="N4DSNorme")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class WinPayeRubriqueNodeConvert {
        
        private WinPayeRubriqueNodeConvertMap[] mapField;
        
        private string codeVersValeurField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Map")]
        public WinPayeRubriqueNodeConvertMap[] Map {
            get {
                return this.mapField;
            }
            set {
                this.mapField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string CodeVersValeur {
            get {
                return this.codeVersValeurField;
            }
            set {
                this.codeVersValeurField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="N4DSNorme")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class WinPayeRubriqueNodeConvertMap {
        
        private string payeField;
        
        private string normeField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Paye {
            get {
                return this.payeField;
            }
            set {
                this.payeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Norme {
            get {
                return this.normeField;
            }
            set {
                this.normeField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="N4DSNorme")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SousGroupeWinPayeCumul {
        
        private SousGroupeWinPayeCumulCode codeField;
        
        private bool setGroupField;
        
        private bool propageNameField;
        
        private bool propageNameFieldSpecified;
        
        private WinPayeCumulDossier dossierField;
        
        private bool dossierFieldSpecified;
        
        /// <remarks/>
        public SousGroupeWinPayeCumulCode Code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool SetGroup {
            get {
                return this.setGroupField;
            }
            set {
                this.setGroupField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool PropageName {
            get {
                return this.propageNameField;
            }
            set {
                this.propageNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PropageNameSpecified {
            get {
                return this.propageNameFieldSpecified;
            }
            set {
                this.propageNameFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public WinPayeCumulDossier Dossier {
            get {
                return this.dossierField;
            }
            set {
                this.dossierField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DossierSpecified {
            get {
                return this.dossierFieldSpecified;
            }
            set {
                this.dossierFieldSpecified = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="N4DSNorme")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SousGroupeWinPayeCumulCode {
        
        private string idField;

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
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="N4DSNorme")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SousGroupeDUCSCoplat {
        
        private uint sequenceField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint Sequence
        {
            get
            {
                return this.sequenceField;
            }
            set
            {
                this.sequenceField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="N4DSNorme")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SousGroupeDUCS {

        private SousGroupeDUCSCoplat coplatField;

        /// <remarks/>
        public SousGroupeDUCSCoplat Coplat
        {
            get
            {
                return this.coplatField;
            }
            set
            {
                this.coplatField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="N4DSNorme")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class WhereClause {
        
        private string rubriqueCibleField;
        
        private string rubriqueInitialeField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string RubriqueCible {
            get {
                return this.rubriqueCibleField;
            }
            set {
                this.rubriqueCibleField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string RubriqueInitiale {
            get {
                return this.rubriqueInitialeField;
            }
            set {
                this.rubriqueInitialeField = value;
            }
        }
    }
}
