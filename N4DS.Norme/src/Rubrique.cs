namespace N4DS.Norme {
    using Tools.Scripts;
    using System.Collections.Generic;
    using System;

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="N4DSNorme")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class Rubrique {
        private WhenReplace[] whenReplacesField;
        
        private string descriptionField;
        
        private string descriptionCourteField;
        
        private string commentField;
        
        private List commonListField;
        
        private FilterList[] filterListsField;
        
        private Existence commonExistenceField;
        
        private FilterExistence[] filterExistencesField;
        
        private RubriqueNature natureField;
        
        private Length commonLengthField;
        
        private FilterLength[] filterLengthsField;
        
        private DelaySummary delaySummaryField;
        
        private Constraint commonConstraintField;
        
        private FilterConstraint[] filterConstraintsField;
        
        private Value commonValueField;
        
        private FilterValue[] filterValuesField;
        
        private Rule[] rulesField;
        
        private RubriqueN4DS n4DSField;
        
        private RubriqueDUCS dUCSField;
        
        private RubriqueWinPaye winPayeField;
        
        private string codeField;
        
        private string sQLNameField;
        
        private MergeAction mergeActionField;
        
        private bool mergeActionFieldSpecified;
        
        private bool hiddenField;
        
        private bool hiddenFieldSpecified;
        
        private bool hideRecapField;
        
        private bool hideRecapFieldSpecified;
        
        private string defineContextField;
        
        private bool disableModifyTriggerField;
        
        private bool disableModifyTriggerFieldSpecified;
        
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public WhenReplace[] WhenReplaces {
            get {
                return this.whenReplacesField;
            }
            set {
                this.whenReplacesField = value;
            }
        }
        
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        public string DescriptionCourte {
            get {
                return this.descriptionCourteField;
            }
            set {
                this.descriptionCourteField = value;
            }
        }
        
        public string Comment {
            get {
                return this.commentField;
            }
            set {
                this.commentField = value;
            }
        }
        
        public List CommonList {
            get {
                return this.commonListField;
            }
            set {
                this.commonListField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("List", IsNullable=false)]
        public FilterList[] FilterLists {
            get {
                return this.filterListsField;
            }
            set {
                this.filterListsField = value;
            }
        }
        
        public Existence CommonExistence {
            get {
                return this.commonExistenceField;
            }
            set {
                this.commonExistenceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("Existence", IsNullable=false)]
        public FilterExistence[] FilterExistences {
            get {
                return this.filterExistencesField;
            }
            set {
                this.filterExistencesField = value;
            }
        }
        
        public RubriqueNature Nature {
            get {
                return this.natureField;
            }
            set {
                this.natureField = value;
            }
        }
        
        public Length CommonLength {
            get {
                return this.commonLengthField;
            }
            set {
                this.commonLengthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("Length", IsNullable=false)]
        public FilterLength[] FilterLengths {
            get {
                return this.filterLengthsField;
            }
            set {
                this.filterLengthsField = value;
            }
        }
        
        public DelaySummary DelaySummary {
            get {
                return this.delaySummaryField;
            }
            set {
                this.delaySummaryField = value;
            }
        }
        
        public Constraint CommonConstraint {
            get {
                return this.commonConstraintField;
            }
            set {
                this.commonConstraintField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("Constraint", IsNullable=false)]
        public FilterConstraint[] FilterConstraints {
            get {
                return this.filterConstraintsField;
            }
            set {
                this.filterConstraintsField = value;
            }
        }
        
        public Value CommonValue {
            get {
                return this.commonValueField;
            }
            set {
                this.commonValueField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("Value", IsNullable=false)]
        public FilterValue[] FilterValues {
            get {
                return this.filterValuesField;
            }
            set {
                this.filterValuesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public Rule[] Rules {
            get {
                return this.rulesField;
            }
            set {
                this.rulesField = value;
            }
        }
        
        public RubriqueN4DS N4DS {
            get {
                return this.n4DSField;
            }
            set {
                this.n4DSField = value;
            }
        }
        
        public RubriqueDUCS DUCS {
            get {
                return this.dUCSField;
            }
            set {
                this.dUCSField = value;
            }
        }
        
        public RubriqueWinPaye WinPaye {
            get {
                return this.winPayeField;
            }
            set {
                this.winPayeField = value;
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
        public string SQLName {
            get {
                return this.sQLNameField;
            }
            set {
                this.sQLNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public MergeAction MergeAction {
            get {
                return this.mergeActionField;
            }
            set {
                this.mergeActionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MergeActionSpecified {
            get {
                return this.mergeActionFieldSpecified;
            }
            set {
                this.mergeActionFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Hidden {
            get {
                return this.hiddenField;
            }
            set {
                this.hiddenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HiddenSpecified {
            get {
                return this.hiddenFieldSpecified;
            }
            set {
                this.hiddenFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool HideRecap {
            get {
                return this.hideRecapField;
            }
            set {
                this.hideRecapField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HideRecapSpecified {
            get {
                return this.hideRecapFieldSpecified;
            }
            set {
                this.hideRecapFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string DefineContext {
            get {
                return this.defineContextField;
            }
            set {
                this.defineContextField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool DisableModifyTrigger {
            get {
                return this.disableModifyTriggerField;
            }
            set {
                this.disableModifyTriggerField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DisableModifyTriggerSpecified {
            get {
                return this.disableModifyTriggerFieldSpecified;
            }
            set {
                this.disableModifyTriggerFieldSpecified = value;
            }
        }

        private string declarationLogIDField;
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string DeclarationLogID {
            get {
                return this.declarationLogIDField;
            }
            set {
                this.declarationLogIDField = value;
            }
        }
        
        private bool isGhostField;
        
        private bool isGhostFieldSpecified;
        
        private bool readOnlyField;
        
        private bool readOnlyFieldSpecified;
        
        private string nEODeSCRMIDField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool IsGhost {
            get {
                return this.isGhostField;
            }
            set {
                this.isGhostField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsGhostSpecified {
            get {
                return this.isGhostFieldSpecified;
            }
            set {
                this.isGhostFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool ReadOnly {
            get {
                return this.readOnlyField;
            }
            set {
                this.readOnlyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ReadOnlySpecified {
            get {
                return this.readOnlyFieldSpecified;
            }
            set {
                this.readOnlyFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string NEODeSCRMID {
            get {
                return this.nEODeSCRMIDField;
            }
            set {
                this.nEODeSCRMIDField = value;
            }
        }

        public Rubrique() {
            this.Nature = new RubriqueNature();
            this.Nature.Value = NatureType.Alphanumerique;
        }

        #region Methods
        internal void Prepare(IEnumerable<DefaultConstraint> defaultConstraints, N4DSTextParameters formats, bool dontSetDefault) {
            if ((formats != null) && (!dontSetDefault)) {
                if (N4DS == null) N4DS = new RubriqueN4DS();

                if (string.IsNullOrEmpty(N4DS.Format))
                    switch (Nature.Value) {
                        case NatureType.Date:
                            N4DS.Format = formats.DateFormat;
                            break;
                        case NatureType.Decimal:
                            N4DS.Format = formats.DecimalFormat;
                            break;
                    }
            }

            if ((!dontSetDefault) && (defaultConstraints != null)) {
                DefaultConstraint reference = null;
                foreach (var dc in defaultConstraints)
                    if (dc.Nature == Nature.Value) {
                        reference = dc;
                        break;
                    }

                if (reference != null) {
                    if ((CommonConstraint == null) && (FilterConstraints == null)) {
                        CommonConstraint = new Constraint(reference);
                        if ((!(CommonConstraint.IsSigned)) && (!String.IsNullOrEmpty(Nature.SignRef))) {
                            CommonConstraint.IsSigned = true;
                        }
                    } else {

                        IList<Constraint> constraints = new List<Constraint>();
                        if (CommonConstraint != null) constraints.Add(CommonConstraint);
                        if (FilterConstraints != null) {
                            foreach (var filter in FilterConstraints) {
                                constraints.Add(filter);
                            }
                        }

                        foreach (var constraint in constraints) {
                            if (String.IsNullOrEmpty(constraint.MaxValue))
                                constraint.MaxValue = reference.MaxValue;
                            if (String.IsNullOrEmpty(constraint.MinValue))
                                constraint.MinValue = reference.MinValue;
                            if (!(constraint.IsSignedSpecified))
                                constraint.IsSigned = reference.IsSigned;
                            if ((!(constraint.IsSigned)) && (!String.IsNullOrEmpty(Nature.SignRef))) {
                                constraint.IsSigned = true;
                            }
                            if (String.IsNullOrEmpty(constraint.Characters))
                                constraint.Characters = reference.Characters;
                            if ((constraint.BadValues == null) || (constraint.BadValues.Length == 0))
                                constraint.BadValues = reference.BadValues;
                            if (!(constraint.IsIdentityInfoSpecified))
                                constraint.IsIdentityInfo = reference.IsIdentityInfo;
                            if (!(constraint.IsDoubleNameInfoSpecified))
                                constraint.IsDoubleNameInfo = reference.IsDoubleNameInfo;
                            if (!(constraint.IsEmailSpecified))
                                constraint.IsEmail = reference.IsEmail;
                            if ((constraint.Scripts == null) || (constraint.Scripts.Length == 0))
                                constraint.Scripts = reference.Scripts;
                        }
                    }
                }
            }
        }

        internal IEnumerable<Tools.Scripts.Script> GetScripts(string pathname) {
            var result = new List<Tools.Scripts.Script>();

            IEnumerable<Tools.Scripts.Script> scripts;
            scripts = GetCalcScripts(pathname);
            if (scripts != null) result.AddRange(scripts);
            scripts = GetConstraintScripts(pathname);
            if (scripts != null) result.AddRange(scripts);

            return result;
        }
        private string ScriptUniqueID(ScriptType type, int id) {
            switch (type) {
                case ScriptType.Calc:
                    return id < 0 ? String.Format("{0}_Calc", Code.Replace('.', '_')) : String.Format("{0}_Calc_{1}", Code.Replace('.', '_'), id);
                case ScriptType.Constraint:
                    return String.Format("{0}_Constraint_{1}", Code.Replace('.', '_'), id);
                default:
                    throw new NotImplementedException();
            }
        }
        private IEnumerable<Tools.Scripts.Script> GetConstraintScripts(string pathname) {
            if (CommonConstraint != null && CommonConstraint.Scripts != null)
                return GetConstraintScripts(new Constraint[] { CommonConstraint }, pathname);
            return GetConstraintScripts(FilterConstraints, pathname);
        }

        private IEnumerable<Tools.Scripts.Script> GetCalcScripts(string pathname) {
            if (this.CommonValue != null) {
                Tools.Scripts.Script script = GetCalcScript(this.CommonValue, pathname);
                if (script != null) return new Tools.Scripts.Script[] { script };
                return null;
            }
            return GetCalcScripts(this.FilterValues, pathname);
        }

        private ICollection<Tools.Scripts.Script> GetConstraintScripts(IEnumerable<Constraint> constraints, string pathname) {
            if (constraints == null) return null;

            var scripts = new List<Tools.Scripts.Script>();

            foreach (Constraint constraint in constraints) {
                if (constraint != null && constraint.Scripts != null) {
                    foreach (var script in constraint.Scripts)
                        if (!String.IsNullOrEmpty(script.Value)) {
                            int lineNumber = 0;
                            Tools.Scripts.Script newScript = new Tools.Scripts.Script();
                            newScript.ID = ScriptUniqueID(ScriptType.Constraint, script.ID);
                            newScript.Content = script.Value;
                            newScript.SourceFile = pathname;
                            newScript.SourceLine = lineNumber;
                            scripts.Add(newScript);
                        }
                }
            }
            return scripts;
        }
        private Tools.Scripts.Script GetCalcScript(Value val, string pathname) {
            if (val != null && val.IsCalculated) {
                Tools.Scripts.Script newScript = new Tools.Scripts.Script() {
                        ID=ScriptUniqueID(ScriptType.Calc, FilterValues == null ? -1 : Array.IndexOf(FilterValues, val)),
                        Content=val.Script,
                        SourceFile=pathname
                };
                return newScript;
            }
            return null;
        }
        private ICollection<Tools.Scripts.Script> GetCalcScripts(IEnumerable<Value> values, string pathname) {
            if (values == null) return null;

            List<Tools.Scripts.Script> scripts = new List<Tools.Scripts.Script>();
            foreach (Value val in values) {
                if (val.IsCalculated) scripts.Add(GetCalcScript(val, pathname));
            }
            return scripts;
        }

        public bool HasValuesList {
            get {
                return ((CommonList != null) || ((FilterLists != null) && (FilterLists.Length > 0)));
            }
        }

        public List GetValuesList(Context ctxt) {
            if (CommonList != null) return CommonList;
            if ((ctxt != null)) return (List)ctxt.GetClosestPattern(FilterLists);
            return (List)(new Context().GetClosestPattern(FilterLists));
        }

        public Existence GetExistence(Context ctxt) {
            if (CommonExistence != null)
                return CommonExistence;
            return (Existence)ctxt.GetClosestPattern(FilterExistences);
        }

        public Length GetLength(Context ctxt) {
            if (CommonLength != null)
                return CommonLength;

            Length result = (Length)ctxt.GetClosestPattern(FilterLengths);
            if (result == null) throw new NormeException(global::N4DS.Norme.Properties.Resources.BadNorme);
            return result;
        }
        public Constraint GetConstraint(Context ctxt) {
            if (CommonConstraint != null)
                return CommonConstraint;
            return (Constraint)ctxt.GetClosestPattern(FilterConstraints);
        }

        public Value GetValue(Context ctxt) {
            if (CommonValue != null)
                return CommonValue;
            return (Value)ctxt.GetClosestPattern(FilterValues);
        }

        public IEnumerable<Tools.Scripts.Script> GetConstraintScripts(Context ctxt) {
            var constraint = GetConstraint(ctxt);
            return GetConstraintScripts(new Constraint[] {constraint }, String.Empty);
        }

        public IEnumerable<Processor> GetConstraintProcessors(Context ctxt, ScriptsAssembly assembly, IObject target) {
            if (assembly!=null)
                return assembly.GetProcessors(Tools.Scripts.Script.IDList(GetConstraintScripts(ctxt)), target);
            return new Processor[0];
        }

        public Tools.Scripts.Script GetCalcScript(Context ctxt) {
            return GetCalcScript(GetValue(ctxt), String.Empty);
        }

        public Processor GetCalcProcessor(Context ctxt, ScriptsAssembly assembly, IObject target) {
            if (assembly != null)
                return assembly.GetProcessor(GetCalcScript(ctxt).ID, target);
            return null;
        }

        public bool IsNeeded(Context ctxt) {
            var existence = GetExistence(ctxt);
            return ((existence != null) && (existence.Usage == RubriqueUsage.Obligatoire));
        }

        public bool IsDeleted(Context ctxt) {
            var existence = GetExistence(ctxt);
            return ((existence != null) && (existence.Usage == RubriqueUsage.Supprimee));
        }

        public bool IsUnused(Context ctxt) {
            var existence = GetExistence(ctxt);
            return ((existence != null) && (existence.Usage == RubriqueUsage.NonUtilisee));
        }

        public bool IsCalculated(Context ctxt) {
            var value = GetValue(ctxt);
            return ((value != null) && (value.IsCalculated));
        }

        public static String MakeSQLParamName(string name) {
            return String.Format("@{0}", name);
        }
        public String SQLParamName { get { return MakeSQLParamName(SQLName); } }

        public String SQLCreate {
            get {
                if (String.IsNullOrEmpty(SQLName)) return null;
                string sqltype;
                switch (Nature.Value) {
                    case NatureType.Alphanumerique:
                    case NatureType.Date:
                    case NatureType.Time:
                    case NatureType.FixedCodeList:
                        sqltype = "TEXT";
                        break;
                    case NatureType.Decimal:
                        sqltype = "REAL";
                        break;
                    case NatureType.Integer:
                        sqltype = "INTEGER";
                        break;
                    default:
                        throw new NotImplementedException();
                }
                return String.Format("\"{0}\" {1}", SQLName.Replace("\"", "\"\""), sqltype);
            }
        }
        #endregion

        public override string ToString() {
            return this.Description;
        }


        private enum ScriptType { Constraint, Calc }
    }
    #region Helpers
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "N4DSNorme")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class RubriqueNature {
        private string signRefField;

        private int fixedCodeLengthField;

        private bool fixedCodeLengthFieldSpecified;

        private NatureType valueField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string SignRef {
            get {
                return this.signRefField;
            }
            set {
                this.signRefField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int FixedCodeLength {
            get {
                return this.fixedCodeLengthField;
            }
            set {
                this.fixedCodeLengthField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FixedCodeLengthSpecified {
            get {
                return this.fixedCodeLengthFieldSpecified;
            }
            set {
                this.fixedCodeLengthFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlTextAttribute()]
        public NatureType Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="N4DSNorme")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class DefaultConstraint : Constraint {

        private NatureType natureField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public NatureType Nature {
            get {
                return this.natureField;
            }
            set {
                this.natureField = value;
            }
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="N4DSNorme")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SortBy {

        private SortOrder orderField;

        private bool orderFieldSpecified;

        private bool withCodeField;

        private bool withCodeFieldSpecified;

        private string valueField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public SortOrder Order {
            get {
                return this.orderField;
            }
            set {
                this.orderField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OrderSpecified {
            get {
                return this.orderFieldSpecified;
            }
            set {
                this.orderFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool WithCode {
            get {
                return this.withCodeField;
            }
            set {
                this.withCodeField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool WithCodeSpecified {
            get {
                return this.withCodeFieldSpecified;
            }
            set {
                this.withCodeFieldSpecified = value;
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

        #region Construction
        public SortBy() {
            Order = SortOrder.ASC;
            this.Value = string.Empty;
            WithCode = false;
        }

        public SortBy(string val, SortOrder order, bool withCode) {
            Value = val;
            Order = order;
            WithCode = withCode;
        }
        #endregion
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="N4DSNorme")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FilterCardinalite))]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class Cardinalite {

        private int minField;

        private string maxField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Min {
            get {
                return this.minField;
            }
            set {
                this.minField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Max {
            get {
                return this.maxField;
            }
            set {
                this.maxField = value;
            }
        }

        #region Methods
        #region Construction
        public Cardinalite() {
            this.Min = 0;
            this.Max = "0";
        }

        public Cardinalite(Cardinalite other) {
            this.Min = other.Min;
            this.Max = other.Max;
        }
        #endregion
        #region Dynamics
        [System.Xml.Serialization.XmlIgnore]
        public int MinCount {
            get { return Min; }
            set { Min = value; }
        }

        [System.Xml.Serialization.XmlIgnore]
        public int MaxCount {
            get {
                if ((Max == "n") || (Max == "N")) return int.MaxValue;
                int result;
                if (int.TryParse(Max, out result)) return result;
                throw new NormeException(Properties.Resources.BadNorme);
            }
            set {
                if (value == int.MaxValue) {
                    Max = "n";
                    return;
                }
                Max = value.ToString();
            }
        }
        #endregion

        #region Helpers
        public static string ToString(int min, string max) {
            return String.Format("({0},{1})", min, max);
        }

        public static string ToString(int min, int max) {
            return ToString(min, max.ToString());
        }
        #endregion

        public override string ToString() {
            return ToString(this.Min, this.Max);
        }
        #endregion
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="N4DSNorme")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class FilterCardinalite : Cardinalite, IContextPattern {

        private string filterField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Filter {
            get {
                return this.filterField;
            }
            set {
                this.filterField = value;
            }
        }

        #region Construction
        public FilterCardinalite() {
        }
        public FilterCardinalite(Cardinalite other) : base(other) {
        }

        public FilterCardinalite(FilterCardinalite other) : this((Cardinalite)other) {
            this.Filter = other.Filter;
        }

        #endregion
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="N4DSNorme")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class VirtualGroup {

        private string groupNameField;

        private bool replieField;

        private bool replieFieldSpecified;

        public string GroupName {
            get {
                return this.groupNameField;
            }
            set {
                this.groupNameField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Replie {
            get {
                return this.replieField;
            }
            set {
                this.replieField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ReplieSpecified {
            get {
                return this.replieFieldSpecified;
            }
            set {
                this.replieFieldSpecified = value;
            }
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="N4DSNorme")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class DelayHeader {

        private string declareTitleField;

        private string declareSubTitleField;

        private string detailledPromptField;

        private string declareBottomField;

        private string declareSumField;

        private string checkIncludeField;

        private string checkExcludeField;

        public string DeclareTitle {
            get {
                return this.declareTitleField;
            }
            set {
                this.declareTitleField = value;
            }
        }

        public string DeclareSubTitle {
            get {
                return this.declareSubTitleField;
            }
            set {
                this.declareSubTitleField = value;
            }
        }

        public string DetailledPrompt {
            get {
                return this.detailledPromptField;
            }
            set {
                this.detailledPromptField = value;
            }
        }

        public string DeclareBottom {
            get {
                return this.declareBottomField;
            }
            set {
                this.declareBottomField = value;
            }
        }

        public string DeclareSum {
            get {
                return this.declareSumField;
            }
            set {
                this.declareSumField = value;
            }
        }

        public string CheckInclude {
            get {
                return this.checkIncludeField;
            }
            set {
                this.checkIncludeField = value;
            }
        }

        public string CheckExclude {
            get {
                return this.checkExcludeField;
            }
            set {
                this.checkExcludeField = value;
            }
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="N4DSNorme")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SousGroupeSQL {

        private string nameField;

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
    #endregion
}
