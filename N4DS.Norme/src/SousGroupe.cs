namespace N4DS.Norme
{
    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="N4DSNorme")]
    public class SousGroupe {
        
        private SousGroupeSQL sQLField;
        
        private string displayNameWhenEmptyField;
        
        private string commentField;
        
        private string displayPatternField;
        
        private DelayHeader delayHeaderField;
        
        private VirtualGroup virtualGroupField;
        
        private bool locationField;
        
        private bool locationFieldSpecified;
        
        private Cardinalite commonCardinaliteField;
        
        private FilterCardinalite[] filterCardinalitesField;
        
        private SortBy[] sortBysField;
        
        private ContextInsideLookInsideFor[] contextInsideField;
        
        private SousGroupe[] sousGroupesField;
        
        private Rubrique[] rubriquesField;
        
        private Extension[] extensionsField;
        
        private SousGroupeDUCS dUCSField;
        
        private SousGroupeWinPaye winPayeField;
        
        private string[] sousGroupesRecapEnfantsField;
        
        private ModeleRecap[] modelesRecapField;
        
        private string codeField;
        
        private string sortCodeField;
        
        private bool canBeDelayedField;
        
        private bool canBeDelayedFieldSpecified;
        
        private bool replieField;
        
        private bool replieFieldSpecified;
        
        private FilterInsideStrategy filterInsideStrategyField;
        
        private bool filterInsideStrategyFieldSpecified;
        
        private bool fixedPosField;
        
        private bool fixedPosFieldSpecified;
        
        private string nEODeSCRMIDField;

        public SousGroupeSQL SQL {
            get {
                return this.sQLField;
            }
            set {
                this.sQLField = value;
            }
        }
        
        public string DisplayNameWhenEmpty {
            get {
                return this.displayNameWhenEmptyField;
            }
            set {
                this.displayNameWhenEmptyField = value;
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
        
        public string DisplayPattern {
            get {
                return this.displayPatternField;
            }
            set {
                this.displayPatternField = value;
            }
        }
        
        public DelayHeader DelayHeader {
            get {
                return this.delayHeaderField;
            }
            set {
                this.delayHeaderField = value;
            }
        }
        
        public VirtualGroup VirtualGroup {
            get {
                return this.virtualGroupField;
            }
            set {
                this.virtualGroupField = value;
            }
        }
        
        public bool Location {
            get {
                return this.locationField;
            }
            set {
                this.locationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LocationSpecified {
            get {
                return this.locationFieldSpecified;
            }
            set {
                this.locationFieldSpecified = value;
            }
        }
        
        public Cardinalite CommonCardinalite {
            get {
                return this.commonCardinaliteField;
            }
            set {
                this.commonCardinaliteField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("Cardinalite", IsNullable=false)]
        public FilterCardinalite[] FilterCardinalites {
            get {
                return this.filterCardinalitesField;
            }
            set {
                this.filterCardinalitesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public SortBy[] SortBys {
            get {
                return this.sortBysField;
            }
            set {
                this.sortBysField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("LookInsideFor", IsNullable=false)]
        public ContextInsideLookInsideFor[] ContextInside {
            get {
                return this.contextInsideField;
            }
            set {
                this.contextInsideField = value;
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
        public Rubrique[] Rubriques {
            get {
                return this.rubriquesField;
            }
            set {
                this.rubriquesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public Extension[] Extensions {
            get {
                return this.extensionsField;
            }
            set {
                this.extensionsField = value;
            }
        }
        
        public SousGroupeDUCS DUCS {
            get {
                return this.dUCSField;
            }
            set {
                this.dUCSField = value;
            }
        }
        
        public SousGroupeWinPaye WinPaye {
            get {
                return this.winPayeField;
            }
            set {
                this.winPayeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("SousGroupeRecapEnfant", IsNullable=false)]
        public string[] SousGroupesRecapEnfants {
            get {
                return this.sousGroupesRecapEnfantsField;
            }
            set {
                this.sousGroupesRecapEnfantsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public ModeleRecap[] ModelesRecap {
            get {
                return this.modelesRecapField;
            }
            set {
                this.modelesRecapField = value;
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
        public string SortCode {
            get {
                return this.sortCodeField;
            }
            set {
                this.sortCodeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool CanBeDelayed {
            get {
                return this.canBeDelayedField;
            }
            set {
                this.canBeDelayedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CanBeDelayedSpecified {
            get {
                return this.canBeDelayedFieldSpecified;
            }
            set {
                this.canBeDelayedFieldSpecified = value;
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
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public FilterInsideStrategy FilterInsideStrategy {
            get {
                return this.filterInsideStrategyField;
            }
            set {
                this.filterInsideStrategyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FilterInsideStrategySpecified {
            get {
                return this.filterInsideStrategyFieldSpecified;
            }
            set {
                this.filterInsideStrategyFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool FixedPos {
            get {
                return this.fixedPosField;
            }
            set {
                this.fixedPosField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FixedPosSpecified {
            get {
                return this.fixedPosFieldSpecified;
            }
            set {
                this.fixedPosFieldSpecified = value;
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
        
        #region (Manual code)
        /// <summary>Checking and Defaults applying.</summary>
        internal void Prepare(IEnumerable<DefaultConstraint> defaultConstraints, N4DSTextParameters formats, bool dontSetDefault) {
            if (CommonCardinalite == null && (FilterCardinalites == null || FilterCardinalites.Length == 0))
                throw new NormeException(Properties.Resources.BadNorme);
            if (SousGroupes != null)
                foreach (SousGroupe chSG in SousGroupes)
                    chSG.Prepare(defaultConstraints, formats, dontSetDefault);
            if (Rubriques != null)
                foreach (Rubrique chRub in Rubriques)
                    chRub.Prepare(defaultConstraints, formats, dontSetDefault);
        }
        internal void FillOwnersDico(Dictionary<string, SousGroupe> dico) {
            if (Rubriques != null)
                foreach (Rubrique rub in Rubriques)
                    if (!dico.ContainsKey(rub.Code))
                        dico.Add(rub.Code, this);
            if (SousGroupes != null)
                foreach (SousGroupe grpe in SousGroupes)
                    grpe.FillOwnersDico(dico);
        }
        /// <summary>Get all scripts to act in this group and in sub groups.</summary>
        /// <param name="pathname">Main script pathname</param>
        /// <returns>List of scripts</returns>
        internal List<Tools.Scripts.Script> GetScripts(string pathname) {
            List<Tools.Scripts.Script> ret = new List<Tools.Scripts.Script>();
            if (Rubriques != null)
                foreach (Rubrique r in Rubriques)
                    ret.AddRange(r.GetScripts(pathname));
            if (SousGroupes != null)
                foreach(SousGroupe g in SousGroupes) {
                    ret.AddRange(g.GetScripts(pathname));
                }
            return ret;
        }
        #endregion
        #region MaJ_Validator
        private Cardinalite _MaxCardinalite;
        private Nullable<bool> _IsRepeatable;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public Cardinalite MaxCardinalite {
            get {
                if (_MaxCardinalite == null) {
                    _MaxCardinalite = new Cardinalite();
                    _MaxCardinalite.MinCount = Int32.MaxValue;
                    _MaxCardinalite.MaxCount = 0;
                    if (CommonCardinalite != null) {
                        if (CommonCardinalite.MinCount < _MaxCardinalite.MinCount)
                            _MaxCardinalite.MinCount = CommonCardinalite.MinCount;
                        if (CommonCardinalite.MaxCount > _MaxCardinalite.MaxCount)
                            _MaxCardinalite.MaxCount = CommonCardinalite.MaxCount;
                    }
                    if (FilterCardinalites != null) {
                        foreach (Cardinalite fCard in FilterCardinalites) {
                            if (fCard.MinCount < _MaxCardinalite.MinCount)
                                _MaxCardinalite.MinCount = fCard.MinCount;
                            if (fCard.MaxCount > _MaxCardinalite.MaxCount)
                                _MaxCardinalite.MaxCount = fCard.MaxCount;
                        }
                    }
                    if (_MaxCardinalite.MinCount > _MaxCardinalite.MaxCount)
                        _MaxCardinalite.MinCount = _MaxCardinalite.MaxCount;
                }
                return _MaxCardinalite;
            }
        }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsRepeatable {
            get {
                if (!_IsRepeatable.HasValue) {
                    _IsRepeatable = (MaxCardinalite.MaxCount > 1);
                }
                return _IsRepeatable.Value;
            }
        }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string CompareCode {
            get {
                if (!String.IsNullOrEmpty(SortCode))
                    return SortCode;
                else
                    return Code;
            }
        }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CanHaveDelayeds {
            get {
                if (CanBeDelayed)
                    return true;
                if (SousGroupes != null)
                    foreach (SousGroupe sG in SousGroupes) {
                        if (sG.CanHaveDelayeds)
                            return true;
                    }
                return false;
            }
        }
        /// <summary>Return the cardinalities as computed with the context.</summary>
        /// <param name="ctxt">Current context (faked or real)</param>
        public Cardinalite GetCardinalite(IContextProvider ctxt) {
            if (CommonCardinalite != null)
                return CommonCardinalite;
            Cardinalite card = (Cardinalite)ctxt.GetContext(FilterInsideStrategy).GetClosestPattern(FilterCardinalites);
            if (card == null)
                card = new Cardinalite();
            return card;
        }
        public bool ContainsSousGroupeRecurse(SousGroupe grp) {
            if (SousGroupes == null)
                return false;
            if (Array.IndexOf(SousGroupes, grp) >= 0)
                return true;
            foreach (SousGroupe chSG in SousGroupes)
                if (chSG.ContainsSousGroupeRecurse(grp))
                    return true;
            return false;
        }

        public bool ContainsSousGroupeRecurse(string code) {
            if (SousGroupes != null) {
                foreach (SousGroupe chSG in SousGroupes) {
                    if (chSG.Code == code || chSG.ContainsSousGroupeRecurse(code))
                        return true;
                }
            }
            return false;
        }
        public bool ContainsSousGroupeDirect(SousGroupe grp) {
            return ContainsSousGroupeDirect(grp.Code);
        }
        public bool ContainsSousGroupeDirect(string code) {
            if (SousGroupes != null) {
                foreach (SousGroupe chSG in SousGroupes) {
                    if (chSG.Code == code)
                        return true;
                }
            }
            return false;
        }
        public SousGroupe GetSousGroupe(string code) {
            SousGroupe ret = null;
            SousGroupe parent = null;
            if (GetSousGroupe(code, out parent, out ret))
                return ret;
            return null;
        }
        public bool GetSousGroupe(string code, out SousGroupe parent, out SousGroupe result) {
            parent = this;
            result = null;
            if (SousGroupes == null || SousGroupes.Length == 0)
                return false;
            foreach (SousGroupe chSG in SousGroupes) {
                if (chSG.Code == code) {
                    parent = this;
                    result = chSG;
                    return true;
                }
                if (chSG.GetSousGroupe(code, out parent, out result))
                    return true;
            }
            return (result != null);
        }
        public bool GetSousGroupe(string code, out IEnumerable<SousGroupe> parents, out SousGroupe result) {
            parents = null;
            result = null;
            if (SousGroupes == null || SousGroupes.Length == 0)
                return false;
            foreach (SousGroupe chSG in SousGroupes) {
                if (chSG.Code == code) {
                    parents = new SousGroupe[] { this };
                    result = chSG;
                    return true;
                }
                if (chSG.GetSousGroupe(code, out parents, out result)) {
                    List<SousGroupe> p = new List<SousGroupe>(parents);
                    p.Insert(0, this);
                    parents = p;
                    return true;
                }
            }
            return (result != null);
        }
        public Rubrique GetRubrique(string rubCode) {
            Rubrique ret = null;
            if (Rubriques == null)
                return ret;
            foreach (Rubrique rub in Rubriques) {
                if (rub.Code == rubCode)
                    return rub;
            }
            return ret;
        }
        public Rubrique GetRubriqueByContext(string context) {
            if (Rubriques != null) {
                foreach (Rubrique rub in Rubriques) {
                    if (String.Equals(rub.DefineContext, context, StringComparison.InvariantCultureIgnoreCase))
                        return rub;
                }
            }
            if (SousGroupes != null) {
                foreach (SousGroupe gpe in SousGroupes) {
                    Rubrique ret = gpe.GetRubriqueByContext(context);
                    if (ret != null)
                        return ret;
                }
            }
            return null;
        }

        #region Database
        public string SQLNameAsForeign {
            get {
                if (SQL == null)
                    return null;
                return String.Format("_{0}Id", SQL.Name);
            }
        }
        internal IEnumerable<string> GetEverySQLCreateString(SousGroupe parent) {
            List<string> ret = new List<string>();
            ret.Add(GetSQLCreateString(parent));
            if (SousGroupes != null) {
                foreach (SousGroupe grpChild in SousGroupes) {
                    IEnumerable<string> childRets = grpChild.GetEverySQLCreateString(this);
                    if (childRets != null)
                        ret.AddRange(childRets);
                }
            }
            return ret;
        }
        internal string GetSQLCreateString(SousGroupe parent) {
            if (SQL == null || Rubriques == null)
                return null;
            IList<string> columns = new List<string>();
            if (parent != null && parent.SQL != null) {
                columns.Add(String.Format(@"""{0}"" INTEGER", parent.SQLNameAsForeign));
            }
            columns.Add(@"""_Delayed"" INTEGER");
            foreach (Rubrique rub in Rubriques) {
                string createStr = rub.SQLCreate;
                if (!String.IsNullOrEmpty(createStr))
                    columns.Add(createStr);
            }
            if (parent != null && parent.SQL != null) {
                columns.Add(String.Format(
                    @"FOREIGN KEY(""{0}"") REFERENCES ""{1}""(ROWID)",
                    parent.SQLNameAsForeign, parent.SQL.Name));
            }
            if (columns.Count > 0)
                return String.Format(
                    @"CREATE TABLE ""{0}""({1})", SQL.Name, String.Join(", ", columns));
            return null;
        }
        public string GetSQLInsertString(SousGroupe parent) {
            if (SQL == null || Rubriques == null)
                return null;
            IList<string> columns = new List<string>();
            IList<string> prms = new List<string>();
            if (parent != null) {
                columns.Add(String.Format(@"""{0}""", parent.SQLNameAsForeign));
                prms.Add(String.Format("{0}", Rubrique.MakeSQLParamName(parent.SQLNameAsForeign)));
            }
            columns.Add(@"""_Delayed""");
            prms.Add(String.Format("{0}", Rubrique.MakeSQLParamName("_Delayed")));
            
            foreach (Rubrique rub in Rubriques) {
                if (String.IsNullOrEmpty(rub.SQLName))
                    continue;
                if (rub.CommonExistence != null && rub.CommonExistence.Usage == RubriqueUsage.Supprimee)
                    continue;
                columns.Add(String.Format(@"""{0}""", rub.SQLName));
                prms.Add(String.Format("{0}", rub.SQLParamName));
            }
            if (columns.Count > 0)
                return String.Format(
                    @"INSERT INTO ""{0}""({1}) VALUES ({2})",
                    SQL.Name, String.Join(", ", columns), String.Join(", ", prms));
            return null;
        }
        #endregion        
        #region Object
        public override string ToString() {
            return DisplayNameWhenEmpty;
        }
        #endregion
        #endregion
    }
}
