/*
 * Holds one group of a payroll declaration tree and keeps it consistent with the standard's
 * structure it was built from. Groups are created from a standard structure, filling in mandatory
 * rubrics and children, then cloned, moved, sorted, delayed or deleted; each change updates the
 * owning Fichier's rubric count, lock-protected lists and error registry. Lookups walk the tree
 * through Parent links upward and through snapshot child lists downward. Checking runs cardinality
 * checks, then value checks, then error refresh, and stops early once the Fichier's generation
 * changes. Anomalies returned by the receiving body are matched to employee, contract or
 * individual groups and their rubrics by CRM identifiers and field values.
 */
namespace N4DS.Database {
    using System.Xml.Serialization;
    using System.ComponentModel;
    using N4DS.Database.Errors;
    using System.Text;
    using System.Collections.Generic;
    using N4DS.Norme;
    using Tools;
    using System;
    using System.Collections.ObjectModel;
    using System.Text.RegularExpressions;
    using N4DS.Database.Properties;
    using NEODeS.CRM;

    public partial class SousGroupe : IComparable<SousGroupe>, INotifyPropertyChanged, IGetValue<string, string>, IComparable, N4DS.Norme.IContextProvider {
        /// <summary>
        /// Cardinality errors for this group; CheckCardinalites clears and refills the list on
        /// every pass.
        /// </summary>
        [NonSerialized]
        private List<ErrorSousGroupeStructure> _errorsStructure = new List<ErrorSousGroupeStructure>();

        /// <summary>
        /// Errors from the external control tool; KeepControlToolErrors replaces them and adding or
        /// removing children clears them.
        /// </summary>
        [NonSerialized]
        private List<ErrorSousGroupeControlTool> _errorsControlTool = new List<ErrorSousGroupeControlTool>();

        /// <summary>
        /// Used only while this group has no parent; every attached group locks through its
        /// Fichier's lock instead (see the OptimizedLock property).
        /// </summary>
        [NonSerialized]
        OptimizedLock _optimizedLock = new OptimizedLock();

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged only when at least one handler is attached.
        /// </summary>
        void NotifyPropertyChanged(string info) {
            if (PropertyChanged != null) {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        /// <summary>
        /// The sender must be a Rubrique. DisplayString is announced as changed only when the
        /// changed rubric's code appears in the display pattern, so edits to other rubrics cause no
        /// refresh.
        /// </summary>
        public void OnChildPropertyChanged(object sender, PropertyChangedEventArgs e) {
            Rubrique r = sender as Rubrique;

            List<string> rubs = DisplayPattern.GetRubriquesInPattern(this.Structure.DisplayPattern);
            if (rubs.Contains(r.Code)) {
                NotifyPropertyChanged("DisplayString");
            }
        }

        /// <summary>
        /// Every instance starts with a fresh GUID as ID; FixGuids and CloneTo with keepID can
        /// replace it later.
        /// </summary>
        private SousGroupe() {
            this.ID = Guid.NewGuid().ToString();
            this.Code = string.Empty;
        }

        /// <summary>
        /// Builds a root group that has no parent, with no default values.
        /// </summary>
        public static SousGroupe Create(Fichier fichier, N4DS.Norme.SousGroupe structure, bool createChilds) {
            return Create(fichier, null, structure, createChilds, new Dictionary<string, object>());
        }

        /// <summary>
        /// Builds a group under parent and takes the Fichier from that parent; the result is not
        /// added to parent.SousGroupes, so the caller must add it.
        /// </summary>
        public static SousGroupe Create(SousGroupe parent, N4DS.Norme.SousGroupe structure, bool createChilds) {
            return Create(parent.Fichier, parent, structure, createChilds, new Dictionary<string, object>());
        }

        /// <summary>
        /// Always builds the full subtree and presets every rubric whose code is a key of
        /// defaultValues.
        /// </summary>
        internal static SousGroupe Create(Fichier fichier, N4DS.Norme.SousGroupe structure, Dictionary<string, object> defaultValues) {
            return Create(fichier, null, structure, true, defaultValues);
        }

        /// <summary>
        /// Returns null when structure is null. When createChilds is false, Rubriques and
        /// SousGroupes stay null, which CloneTo relies on to fill them itself.
        /// </summary>
        static SousGroupe Create(Fichier fichier, SousGroupe parent, N4DS.Norme.SousGroupe structure, bool createChilds, Dictionary<string, object> defaultValues) {
            if (structure == null) return null;

            SousGroupe sg = new SousGroupe();
            sg.Parent = parent;
            sg.Code = structure.Code;
            sg.Structure = structure;
            sg.Fichier = fichier;

            // Each rubric of the structure is created and counted in fichier.TotalRubricCount, so
            // fichier must not be null on this path.
            if (createChilds) {
                sg.Rubriques = new List<Rubrique>();
                if (structure.Rubriques != null) {
                    foreach (N4DS.Norme.Rubrique elt in structure.Rubriques) {
                        var rub = Rubrique.Create(sg, elt);
                        sg.Rubriques.Add(rub);

                        // The same defaultValues map is passed down the recursion, so a code such
                        // as "X" presets every rubric coded "X" in the whole new subtree.
                        if (defaultValues != null) {
                            if (defaultValues.ContainsKey(rub.Code)) {
                                rub.TypedValue = defaultValues[rub.Code];
                            }
                        }

                        fichier.TotalRubricCount++;
                    }
                }
                sg.SousGroupes = new List<SousGroupe>();
                if (structure.SousGroupes != null) {
                    // Only the mandatory minimum of each child group is built: a child with
                    // MinCount 2 gets two instances and one with MinCount 0 gets none, each built
                    // recursively with the same options.
                    foreach (N4DS.Norme.SousGroupe elt in structure.SousGroupes) {
                        N4DS.Norme.Cardinalite cardinalite = elt.GetCardinalite(sg);
                        for (int i = 0; i < cardinalite.MinCount; i++) {
                            sg.SousGroupes.Add(Create(fichier, sg, elt, createChilds, defaultValues));
                        }
                    }
                }
            }
            return sg;
        }

        /// <summary>
        /// Standard structure this group was built from; being XmlIgnore, it is never written to or
        /// read from XML.
        /// </summary>
        [XmlIgnore, NonSerialized]
        N4DS.Norme.SousGroupe _structure;
        [XmlIgnore]
        public N4DS.Norme.SousGroupe Structure {
            get {
                return _structure;
            }
            set {
                _structure = value;
            }
        }

        [XmlIgnore]
        public string NEODeSCRMID {
            get {
                return this.Structure.NEODeSCRMID;
            }
        }

        /// <summary>
        /// Owning declaration file; it supplies the shared lock, the rubric counter, the error
        /// registry and the standard references.
        /// </summary>
        [XmlIgnore, NonSerialized]
        Fichier _fichier;
        [XmlIgnore]
        public Fichier Fichier {
            get {
                return _fichier;
            }
            set {
                _fichier = value;
            }
        }

        /// <summary>
        /// Back link to the containing group; null for a root group.
        /// </summary>
        [XmlIgnore, NonSerialized]
        SousGroupe _parent;
        [XmlIgnore]
        public SousGroupe Parent {
            get {
                return _parent;
            }
            set {
                _parent = value;
            }
        }

        /// <summary>
        /// Follows Parent links up to the group that has no parent.
        /// </summary>
        [XmlIgnore]
        public SousGroupe Root {
            get {
                if (this.Parent == null) {
                    return this;
                } else {
                    return this.Parent.Root;
                }
            }
        }

        /// <summary>
        /// Climbs until it reaches a root, a group whose structure declares a VirtualGroup, or an
        /// employee or company group, and returns that group.
        /// </summary>
        [XmlIgnore]
        public SousGroupe VirtualGroup {
            get {
                if (Parent == null || Structure.VirtualGroup != null || Structure.Code.Equals(this.Fichier.Structure.References.SousGroupeSalarie) || Structure.Code.Equals(this.Fichier.Structure.References.SousGroupeEntreprise)) {
                    return this;
                } else {
                    return Parent.VirtualGroup;
                }
            }
        }

        /// <summary>
        /// Computed lazily and cached only on the virtual group itself; other groups always ask
        /// their virtual group.
        /// </summary>
        [NonSerialized, XmlIgnore]
        Location _location;
        [XmlIgnore]
        public Location Location {
            get {
                if (_location == null) {
                    if (this.VirtualGroup == this) {
                        _location = new Location(this);
                    } else {
                        return this.VirtualGroup.Location;
                    }
                }
                return _location;
            }
        }

        [XmlIgnore]
        public string CompareCode {
            get {
                return this.Structure.CompareCode;
            }
        }

        /// <summary>
        /// Compares Code with the company group code set by the file's standard references.
        /// </summary>
        [XmlIgnore]
        public bool IsEntreprise {
            get {
                return Code == Fichier.Structure.References.SousGroupeEntreprise;
            }
        }

        /// <summary>
        /// Returns this group or its nearest ancestor that is a company group, or null when neither
        /// is one.
        /// </summary>
        [XmlIgnore]
        public SousGroupe Entreprise {
            get {
                if (this.IsEntreprise) return this;

                for (SousGroupe target = this.Parent; target != null; target = target.Parent) {
                    if (target.IsEntreprise) {
                        return target;
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Display string of the enclosing company group, or an empty string when there is none.
        /// </summary>
        [XmlIgnore]
        public string NomEntreprise {
            get {
                var entr = this.Entreprise;
                if (entr != null) {
                    return entr.DisplayString;
                }
                return string.Empty;
            }
        }

        [XmlIgnore]
        public bool IsEmploye {
            get {
                return Code == Fichier.Structure.References.SousGroupeSalarie;
            }
        }

        /// <summary>
        /// Same upward search as Entreprise, using the employee group code.
        /// </summary>
        [XmlIgnore]
        public SousGroupe Employe {
            get {
                if (this.IsEmploye) return this;

                for (SousGroupe target = this.Parent; target != null; target = target.Parent) {
                    if (target.IsEmploye) {
                        return target;
                    }
                }

                return null;
            }
        }

        [XmlIgnore]
        public string NomEmploye {
            get {
                var entr = this.Employe;
                if (entr != null) {
                    return entr.DisplayString;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Looks for the period-start rubric in this group first, then in each ancestor in turn;
        /// null when no group on the path has it.
        /// </summary>
        [XmlIgnore]
        public Rubrique PeriodeSalarieDebut {
            get {
                Rubrique r = this.GetRubriqueDirect(Fichier.Structure.References.RubriquePeriodeSalarieDebut);
                if (r != null) {
                    return r;
                } else if (Parent != null) {
                    return Parent.PeriodeSalarieDebut;
                } else {
                    return null;
                }
            }
        }

        [XmlIgnore]
        public Rubrique PeriodeSalarieFin {
            get {
                Rubrique r = this.GetRubriqueDirect(Fichier.Structure.References.RubriquePeriodeSalarieFin);
                if (r != null) {
                    return r;
                } else if (Parent != null) {
                    return Parent.PeriodeSalarieFin;
                } else {
                    return null;
                }
            }
        }

        /// <summary>
        /// First NIR rubric found on the path from this group up to the root; empty string when
        /// none has it.
        /// </summary>
        [XmlIgnore]
        public string NIR {
            get {
                Rubrique r = this.GetRubriqueDirect(Fichier.Structure.References.RubriqueNIRSalarie);
                if (r != null) {
                    return r.SafeValue;
                } else if (Parent != null) {
                    return Parent.NIR;
                } else {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Codes are tried in the order the references list them, and the first non-empty value
        /// wins; e.g. with codes ["A","B"] and A empty, B's value is returned. Only when this group
        /// has none does the search move to the parent.
        /// </summary>
        [XmlIgnore]
        public string Matricule {
            get {
                foreach (string code in Fichier.Structure.References.RubriquesMatriculeSalarie) {
                    Rubrique r = this.GetRubriqueDirect(code);
                    if (r != null && !string.IsNullOrEmpty(r.SafeValue)) {
                        return r.SafeValue;
                    }
                }
                if (Parent != null) {
                    return Parent.Matricule;
                } else {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// A group without a file or standard can always be deleted. A root is protected when its
        /// code is one of the standard's root nodes. A child needs the siblings left after removal
        /// to still meet MinCount: with MinCount 1 and two occurrences, 2 - 1 &gt;= 1 allows
        /// deletion, while with one occurrence it does not.
        /// </summary>
        [XmlIgnore]
        public bool CanDelete {
            get {
                if (Fichier == null || Fichier.Structure == null) return true;

                if (this.Parent == null) {
                    return !Array.Exists<global::N4DS.Norme.RootNode>(Fichier.Structure.References.RootNodes,
                        node => node.Code == this.Code);
                } else {
                    return ((Parent.GetSousGroupeOccurencesCount(Code) - 1) >= this.Cardinalite.MinCount);
                }
            }
        }

        /// <summary>
        /// Only groups whose structure keeps a fixed position can move, and not when they are
        /// already first among siblings with the same code.
        /// </summary>
        [XmlIgnore]
        public bool CanMoveUp {
            get {
                return this.Structure.FixedPos && this.Parent != null && this.Parent.GetDirectChildPosition(this) > 0;
            }
        }

        /// <summary>
        /// Position counts only same-code siblings; with three of them, positions 0 and 1 can move
        /// down but 2 cannot.
        /// </summary>
        [XmlIgnore]
        public bool CanMoveDown {
            get {
                return this.Structure.FixedPos && this.Parent != null && this.Parent.GetDirectChildPosition(this) < (this.Parent.GetSousGroupeOccurencesCount(this.Code) - 1);
            }
        }

        /// <summary>
        /// Returns a copy taken under the reader lock, so callers can iterate and recurse while the
        /// live list changes; never null.
        /// </summary>
        [XmlIgnore]
        public IEnumerable<SousGroupe> SafeSousGroupes {
            get {
                using (this.OptimizedLock.AcquireReaderLock()) {
                    if (this.SousGroupes == null) {
                        return new SousGroupe[0];
                    } else {
                        SousGroupe[] nodes = new SousGroupe[this.SousGroupes.Count];
                        this.SousGroupes.CopyTo(nodes);
                        return nodes;
                    }
                }
            }
        }

        /// <summary>
        /// Copy of the rubric list taken under the reader lock; an empty array when Rubriques is
        /// null.
        /// </summary>
        [XmlIgnore]
        public IList<Rubrique> SafeRubriques {
            get {
                using (this.OptimizedLock.AcquireReaderLock()) {
                    if (this.Rubriques == null) {
                        return new Rubrique[0];
                    } else {
                        return new List<Rubrique>(this.Rubriques);
                    }
                }
            }
        }

        /// <summary>
        /// For groups that occur at most once, the code alone is the key. For repeatable groups,
        /// the values of the rubrics whose merge action is Unique are added, so two groups with
        /// equal unique values share a key; when no rubric is Unique, the ID is added so every
        /// occurrence stays distinct.
        /// </summary>
        [XmlIgnore]
        public MergeKey MergeKey {
            get {
                MergeKey key = new MergeKey(Code);
                if (this.Cardinalite.MaxCount > 1) {
                    bool uniqueMode = false;
                    foreach (Rubrique r in SafeRubriques) {
                        N4DS.Norme.Rubrique rub = r.Structure;
                        if (rub.MergeActionSpecified && rub.MergeAction == global::N4DS.Norme.MergeAction.Unique) {
                            uniqueMode = true;
                            key.AddItem((IComparable)r.TypedValue);
                        }
                    }

                    if (!uniqueMode) {
                        key.AddItem(this.ID.ToString());
                    }
                }

                return key;
            }
        }

        /// <summary>
        /// Chains the merge keys from the root down to this group.
        /// </summary>
        [XmlIgnore]
        public MergePath MergePath {
            get {
                if (this.Parent != null) {
                    return new MergePath(this.Parent.MergePath, MergeKey);
                } else {
                    return new MergePath(MergeKey);
                }
            }
        }

        /// <summary>
        /// Uses the structure's display pattern; when it yields nothing, falls back to
        /// DisplayNameWhenEmpty, then to the code.
        /// </summary>
        [XmlIgnore]
        public string DisplayString {
            get {
                if (this.Structure == null) {
                    return Code;
                }
                string displayable = new DisplayPattern(this.Structure.DisplayPattern).GetDisplayString(this);
                if (!string.IsNullOrEmpty(displayable)) {
                    return displayable;
                } else {
                    if (!string.IsNullOrEmpty(this.Structure.DisplayNameWhenEmpty)) {
                        return this.Structure.DisplayNameWhenEmpty;
                    } else {
                        return Code;
                    }
                }
            }
        }

        /// <summary>
        /// Duplication is offered only when the parent can take one more occurrence of this code;
        /// the addable list holds every child type whose count is still below its maximum.
        /// </summary>
        [XmlIgnore]
        public AccessibleActions AccessibleActions {
            get {
                AccessibleActions result = new AccessibleActions();
                result.CanBeDeleted = this.CanDelete;
                result.CanBeDuplicated = this.Parent != null && this.Parent.CanAddSousGroupe(this.Code);
                result.SousGroupe = this;
                if (this.Structure != null && this.Structure.SousGroupes != null) {
                    List<AddableSousGroupe> addable = new List<AddableSousGroupe>();
                    foreach (N4DS.Norme.SousGroupe ssg in this.Structure.SousGroupes) {
                        if (CanAddSousGroupe(ssg.Code)) {
                            addable.Add(new AddableSousGroupe(ssg, this));
                        }
                    }
                    result.AddableSousGroupeList = addable;
                }
                return result;
            }
        }

        /// <summary>
        /// All attached groups share the Fichier's lock, so a lock taken on any child also guards
        /// its siblings and its parent's lists.
        /// </summary>
        OptimizedLock OptimizedLock {
            get {
                if (this.Parent == null)
                    return _optimizedLock;
                else
                    return this.Fichier.OptimizedLock;
            }
        }

        /// <summary>
        /// The cardinality comes from the structure evaluated against this group; null when there
        /// is no structure.
        /// </summary>
        [XmlIgnore]
        public N4DS.Norme.Cardinalite Cardinalite {
            get {
                if (this.Structure != null) {
                    return this.Structure.GetCardinalite(this);
                } else {
                    return null;
                }
            }
        }

        /// <summary>
        /// Merges structure errors, control tool errors, generator messages (wrapped as generator
        /// errors) and CRM errors under the reader lock; returns null rather than an empty list
        /// when there are none.
        /// </summary>
        [XmlIgnore]
        public List<ErrorBase> Errors {
            get {
                List<ErrorBase> result = new List<ErrorBase>();
                using (this.OptimizedLock.AcquireReaderLock()) {
                    foreach (ErrorSousGroupe rubrique in this._errorsStructure) {
                        result.Add(rubrique);
                    }
                    foreach (ErrorSousGroupe rubrique in this._errorsControlTool) {
                        result.Add(rubrique);
                    }

                    if (this.Messages != null) {
                        foreach (Message msg in this.Messages) {
                            if (msg.Source == global::N4DS.Database.MessageSource.Generator) {
                                result.Add(new ErrorSousGroupeGenerator(this, msg));
                            }
                        }
                    }

                    if (this.CRMErrors != null) {
                        result.AddRange(this.CRMErrors);
                    }
                }
                if (result.Count > 0) return result;
                else return null;
            }
        }

        /// <summary>
        /// Anomalies from the receiving body that are attached to this group itself; filled by
        /// AddAnomalie and only created on first use.
        /// </summary>
        [XmlIgnore]
        public IList<ErrorSousGroupeCRM> CRMErrors {
            get;
            set;
        }

        /// <summary>
        /// Cache of the sort value, kept only while the file's contexts are sealed;
        /// ResetSealedContexts clears it.
        /// </summary>
        [NonSerialized, XmlIgnore]
        string _sortValue;
        [XmlIgnore]
        public string SortValue {
            get {
                if (this.Fichier.SealedContexts && _sortValue != null) {
                    return _sortValue;
                } else {
                    // Fixed-position groups sort by their rank among same-code siblings, padded to
                    // eight digits so that string order matches number order: rank 3 gives
                    // "00000003", which sorts before "00000012".
                    if (this.Structure.FixedPos && this.Parent != null) {
                        return this.Parent.GetDirectChildPosition(this).ToString("00000000");
                    } else {
                        string result = null;
                        // Joins the non-empty sort values of the SortBy rubrics with single
                        // spaces, e.g. values "2010" and "B" give "2010 B"; a missing rubric
                        // contributes nothing.
                        if (this.Structure.SortBys != null) {
                            StringBuilder builder = new StringBuilder();
                            foreach (N4DS.Norme.SortBy sort in this.Structure.SortBys) {
                                Rubrique value = GetRubriqueDirect(sort.Value);
                                string strValue = string.Empty;
                                if (value != null) {
                                    strValue = value.GetSortValue(sort.WithCode);
                                }
                                if (!string.IsNullOrEmpty(strValue)) {
                                    if (builder.Length > 0) {
                                        builder.Append(' ');
                                    }
                                    builder.Append(strValue);
                                }
                            }
                            result = builder.ToString();
                        }
                        // A null result, when the structure has no SortBys, is not treated as
                        // cached and is computed again on the next call.
                        if (this.Fichier.SealedContexts) {
                            _sortValue = result;
                        }
                        return result;
                    }
                }
            }
        }

        /// <summary>
        /// True when at least one direct rubric is declared; child groups are not looked at.
        /// </summary>
        [XmlIgnore]
        public bool HasDeclaredRub {
            get {
                foreach (Rubrique r in SafeRubriques) {
                    if (r.IsDeclared) {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Passes the parent's structure, or null for a root, to the structure's SQL builder.
        /// </summary>
        [XmlIgnore]
        public string SQLInsertString {
            get {
                N4DS.Norme.SousGroupe parent = null;
                if (this.Parent != null) {
                    parent = this.Parent.Structure;
                }
                return this.Structure.GetSQLInsertString(parent);
            }
        }

        /// <summary>
        /// A group counts as delayed when it or any ancestor has Delayed set.
        /// </summary>
        [XmlIgnore]
        public bool IsDelayed {
            get {
                return Delayed || (Parent != null && Parent.IsDelayed);
            }
        }

        /// <summary>
        /// True when this group's structure or any descendant's can be delayed.
        /// </summary>
        [XmlIgnore]
        public bool HaveDelayable {
            get {
                if (Structure.CanBeDelayed) {
                    return true;
                } else {
                    foreach (SousGroupe ssg in SafeSousGroupes) {
                        if (ssg.HaveDelayable) {
                            return true;
                        }
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Children are sorted with CompareTo and rubrics with their own ordering; each list is
        /// sorted as a copy under the reader lock, and the lock is upgraded only to swap the sorted
        /// copy in. Progress advances by the structure's rubric count, then the children are sorted
        /// in turn.
        /// </summary>
        public void Sort(IProgression progress) {
            using (OptimizedLock.Reader r = this.OptimizedLock.AcquireReaderLock())
                if (SousGroupes != null) {
                    List<SousGroupe> result = new List<SousGroupe>(this.SousGroupes);
                    result.Sort();
                    r.UpgradeToWriterLock();
                    this.SousGroupes = result;
                }
            int count = 0;
            using (OptimizedLock.Reader r = this.OptimizedLock.AcquireReaderLock()) {
                if (Rubriques != null) {
                    count = this.Structure.Rubriques.Length;
                    List<Rubrique> result = new List<Rubrique>(Rubriques);
                    result.Sort();
                    r.UpgradeToWriterLock();
                    this.Rubriques = result;
                }
            }
            if (progress != null) {
                progress.CurrentValue += count;
            }

            foreach (SousGroupe child in SafeSousGroupes) {
                child.Sort(progress);
            }
        }

        /// <summary>
        /// Parent must not be null; the parent swaps this group with its previous same-code
        /// sibling.
        /// </summary>
        public void MoveUp() {
            this.Parent.MoveChildUp(this);
        }

        public void MoveDown() {
            this.Parent.MoveChildDown(this);
        }

        /// <summary>
        /// Does nothing when the value is unchanged. DelayedSpecified follows the value, so the
        /// XmlSerializer writes the Delayed attribute only when it is true.
        /// </summary>
        public void SetDelayed(bool delay) {
            if (Delayed != delay) {
                Delayed = delay;
                DelayedSpecified = delay;
                Fichier.NotifyDelaySousGroupe(this);
            }
        }

        /// <summary>
        /// Replaces an ID that does not parse as a GUID, or parses as the empty GUID, then does the
        /// same for every descendant.
        /// </summary>
        public void FixGuids() {
            Guid vrld = Guid.Empty;
            Guid.TryParse(ID, out vrld);
            if (vrld == Guid.Empty) ID = Guid.NewGuid().ToString();
            using (OptimizedLock.Writer w = this.OptimizedLock.AcquireWriterLock()) {
                if (this.SousGroupes != null) {
                    foreach (SousGroupe ssg in this.SafeSousGroupes) {
                        ssg.FixGuids();
                    }
                }
            }
        }

        /// <summary>
        /// False when the code is not a direct child type in the standard; otherwise one more
        /// occurrence must stay within MaxCount, so with MaxCount 3 and three present the answer is
        /// false.
        /// </summary>
        public bool CanAddSousGroupe(string code) {
            if (!this.Structure.ContainsSousGroupeDirect(code)) return false;
            return this.GetSousGroupeOccurencesCount(code) + 1 <= this.Structure.GetSousGroupe(code).GetCardinalite(this).MaxCount;
        }

        /// <summary>
        /// The code is resolved to the structure that owns it and the child structure itself; the
        /// owner must be this group's structure, otherwise InvalidOperationException is thrown.
        /// </summary>
        public SousGroupe AddSousGroupe(string sousGroupeCode) {
            N4DS.Norme.SousGroupe localSG, remoteSG;
            Structure.GetSousGroupe(sousGroupeCode, out localSG, out remoteSG);
            SousGroupe sg = null;
            if (localSG == Structure) {
                sg = SousGroupe.Create(this, remoteSG, true);
                if (sg != null) {
                    using (this.OptimizedLock.AcquireWriterLock()) {
                        this.SousGroupes.Add(sg);

                        // A new child changes this group's content, so its messages and control
                        // tool errors no longer apply and are dropped before the error refresh.
                        Messages = null;
                        _errorsControlTool.Clear();
                    }
                    // NotifyAdd tells the file about the new subtree after it has been inserted
                    // into the list.
                    sg.NotifyAdd();
                    this.Fichier.RefreshErrors(this);
                }
            } else {
                throw new InvalidOperationException();
            }
            return sg;
        }

        /// <summary>
        /// Errors of this group's rubrics and of the group itself are removed from the file
        /// registry first, then every child is deleted depth first from a snapshot list.
        /// </summary>
        public void Delete() {
            foreach (Rubrique rub in SafeRubriques) {
                Fichier.Errors.Delete(rub);
            }
            Fichier.Errors.Delete(this);
            foreach (SousGroupe ssg in SafeSousGroupes) {
                ssg.Delete();
            }

            // Rubriques must not be null here; its count is subtracted from the file total before
            // the list is emptied.
            using (OptimizedLock.Writer w = this.OptimizedLock.AcquireWriterLock()) {
                Fichier.TotalRubricCount -= Rubriques.Count;
                Rubriques.Clear();
            }

            // A root is only emptied; a child is also removed from its parent, whose messages and
            // control tool errors are reset because its content changed.
            if (this.Parent != null) {
                using (OptimizedLock.Writer w = this.OptimizedLock.AcquireWriterLock()) {
                    this.Parent.SousGroupes.Remove(this);

                    Parent.Messages = null;
                    Parent._errorsControlTool.Clear();
                }
                this.Fichier.RefreshErrors(this.Parent);
            }

            this.Fichier.NotifyDeleteSousGroupe(this);
        }

        /// <summary>
        /// Clones under the same parent with new IDs and without messages; the clone's errors go to
        /// a collection that is then discarded.
        /// </summary>
        public SousGroupe Duplicate() {
            return AddCloneTo(this.Parent, new ErrorCollection());
        }

        /// <summary>
        /// Clones without messages and with new IDs, then notifies the file of the whole cloned
        /// subtree. The parent that received the clone is reset and refreshed in its own file.
        /// </summary>
        public SousGroupe AddCloneTo(SousGroupe parent, ErrorCollection errors) {
            SousGroupe clone = CloneTo(parent, errors, false, false);
            if (clone != null) {
                clone.NotifyAdd();
                if (parent != null) {
                    using (OptimizedLock.Writer w = parent.OptimizedLock.AcquireWriterLock()) {
                        parent.Messages = null;
                        parent._errorsControlTool.Clear();
                    }

                    parent.Fichier.RefreshErrors(parent);
                }
            }
            return clone;
        }

        /// <summary>
        /// Clones as a root into another file, keeping messages and, when asked, IDs.
        /// </summary>
        internal SousGroupe CloneTo(Fichier fich, ErrorCollection errors, bool keepID) {
            return CloneTo(fich, null, errors, true, keepID);
        }

        SousGroupe CloneTo(SousGroupe parent, ErrorCollection errors, bool keepMessages, bool keepID) {
            return CloneTo(parent.Fichier, parent, errors, keepMessages, keepID);
        }

        /// <summary>
        /// The code is looked up in the target file's standard; when it is absent, a NotExist error
        /// is recorded and null is returned, so that group and its whole subtree are left out of
        /// the copy.
        /// </summary>
        SousGroupe CloneTo(Fichier fich, SousGroupe parent, ErrorCollection errors, bool keepMessages, bool keepID) {
            N4DS.Norme.SousGroupe remote = fich.Structure.GetSousGroupe(Code);
            if (remote == null) {
                Error error = new Error();
                error.Type = Error.ErrorType.NotExist;
                error.Title = string.Format(Resources.ShowSousGroupe, Code);
                error.Message = string.Format(Resources.SubgroupNotExistentInStandard, Code, fich.Norme);
                errors.Add(error);
                return null;
            }

            // Built without children so the copied rubrics and groups can be filled in below
            // instead of default ones.
            SousGroupe copy = SousGroupe.Create(fich, parent, remote, false, new Dictionary<string, object>());
            if (keepID) copy.ID = ID;
            copy.Code = Code;
            copy.Fichier = fich;
            copy.Delayed = this.Delayed;
            copy.DelayedSpecified = this.DelayedSpecified;

            using (fich.OptimizedLock.AcquireWriterLock()) {
                // Messages are copied into a new list only when keepMessages is set and there is
                // at least one.
                if (keepMessages && this.Messages != null && this.Messages.Count > 0) {
                    copy.Messages = new List<Message>(this.Messages);
                }
            }

            copy.Rubriques = new List<Rubrique>();
            foreach (Rubrique rub in this.SafeRubriques) {
                // Rubrics that cannot be cloned return null and are skipped without changing the
                // count.
                Rubrique rubclone = rub.CloneTo(copy, errors, keepMessages);
                if (rubclone != null) {
                    copy.Rubriques.Add(rubclone);
                    fich.TotalRubricCount++;
                }
            }
            copy.SousGroupes = new List<SousGroupe>();
            // Each cloned child adds itself to copy.SousGroupes at the end of its own CloneTo
            // call.
            foreach (SousGroupe ssg in this.SafeSousGroupes) {
                ssg.CloneTo(copy, errors, keepMessages, keepID);
            }

            // Adds the rubrics and mandatory children the target standard requires but the source
            // lacked, without notifications since the caller notifies the whole subtree.
            copy.AddMissingItems(false);

            if (parent != null) {
                using (OptimizedLock.Writer w = this.OptimizedLock.AcquireWriterLock()) {
                    parent.SousGroupes.Add(copy);
                }
            }
            return copy;
        }

        /// <summary>
        /// True when other is any ancestor, not only the direct parent; false for the group itself
        /// and for a root.
        /// </summary>
        public bool IsChildOf(SousGroupe other) {
            if (this.Parent == null) return false;
            else if (this.Parent == other) return true;
            return this.Parent.IsChildOf(other);
        }

        /// <summary>
        /// First direct rubric with the given code, or null; child groups are not searched.
        /// </summary>
        public Rubrique GetRubriqueDirect(string rubCode) {
            foreach (Rubrique rub in SafeRubriques) {
                if (rub.Code == rubCode) return rub;
            }
            return null;
        }

        /// <summary>
        /// Depth first: this group's rubrics, then each child subtree in list order; the first
        /// match is returned.
        /// </summary>
        public Rubrique GetRubriqueRecursive(string rubCode) {
            Rubrique result = GetRubriqueDirect(rubCode);
            if (result != null) return result;
            foreach (SousGroupe sg in SafeSousGroupes) {
                Rubrique sgresult = sg.GetRubriqueRecursive(rubCode);
                if (sgresult != null) return sgresult;
            }
            return null;
        }

        public Rubrique GetRubriqueByCRMDirect(string crmID) {
            foreach (Rubrique rub in SafeRubriques) {
                if (rub.NEODeSCRMID == crmID) return rub;
            }
            return null;
        }

        /// <summary>
        /// Same depth-first search as GetRubriqueRecursive, matching on the CRM identifier instead
        /// of the code.
        /// </summary>
        public Rubrique GetRubriqueByCRMRecursive(string crmID) {
            Rubrique result = GetRubriqueByCRMDirect(crmID);
            if (result != null) return result;
            foreach (SousGroupe sg in SafeSousGroupes) {
                Rubrique sgresult = sg.GetRubriqueByCRMRecursive(crmID);
                if (sgresult != null) return sgresult;
            }
            return null;
        }

        /// <summary>
        /// Collects every match in this group and all descendants; returns null rather than an
        /// empty list when nothing matches.
        /// </summary>
        public IEnumerable<Rubrique> GetRubriquesRecursive(string code) {
            List<Rubrique> result = new List<Rubrique>();
            foreach (Rubrique rub in SafeRubriques) {
                if (rub.Code == code) result.Add(rub);
            }
            foreach (SousGroupe sg in SafeSousGroupes) {
                IEnumerable<Rubrique> sgresult = sg.GetRubriquesRecursive(code);
                if (sgresult != null) result.AddRange(sgresult);
            }
            if (result.Count > 0) return result;
            else return null;
        }

        /// <summary>
        /// Structure of the first direct child with that code; null when no such child exists yet.
        /// </summary>
        public N4DS.Norme.SousGroupe GetNormeEnfant(string codeEnfant) {
            SousGroupe result = GetFirstSousGroupeDirect(codeEnfant);
            if (result == null) {
                return null;
            }

            return result.Structure;
        }

        public SousGroupe GetFirstSousGroupeDirect(string ssgCode) {
            foreach (SousGroupe sg in SafeSousGroupes) {
                if (sg.Code == ssgCode) return sg;
            }
            return null;
        }

        /// <summary>
        /// Stops descending at a match, so a same-code group nested inside a matching group is not
        /// returned; null when nothing matches.
        /// </summary>
        public IEnumerable<SousGroupe> GetSousGroupesRecursive(string code) {
            List<SousGroupe> result = new List<SousGroupe>();
            foreach (SousGroupe sg in SafeSousGroupes) {
                if (sg.Code == code) {
                    result.Add(sg);
                } else {
                    IEnumerable<SousGroupe> sgresult = sg.GetSousGroupesRecursive(code);
                    if (sgresult != null) result.AddRange(sgresult);
                }
            }
            if (result.Count > 0) return result;
            else return null;
        }

        /// <summary>
        /// Unlike GetSousGroupesRecursive, it keeps descending below a match, and returns an empty
        /// array rather than null; this group itself is not tested.
        /// </summary>
        public SousGroupe[] GetSousGroupesByCRMRecursive(string crmID) {
            List<SousGroupe> result = new List<SousGroupe>();
            foreach (SousGroupe sg in SafeSousGroupes) {
                if (sg.NEODeSCRMID == crmID) result.Add(sg);
                IEnumerable<SousGroupe> subs = sg.GetSousGroupesByCRMRecursive(crmID);
                if (subs != null) result.AddRange(subs);
            }
            return result.ToArray();
        }

        /// <summary>
        /// Searches this group, its direct children, then each ancestor and that ancestor's direct
        /// children, nearest level first; deeper descendants are never searched.
        /// </summary>
        public Rubrique GetNearestRubrique(string rubCode) {
            Rubrique rub = GetRubriqueDirect(rubCode);
            if (rub != null) return rub;
            foreach (SousGroupe ssg in SousGroupes) {
                rub = ssg.GetRubriqueDirect(rubCode);
                if (rub != null) {
                    return rub;
                }
            }
            for (SousGroupe p = Parent; p != null; p = p.Parent) {
                rub = p.GetRubriqueDirect(rubCode);
                if (rub != null) {
                    return rub;
                }
                foreach (SousGroupe ssg in p.SousGroupes) {
                    rub = ssg.GetRubriqueDirect(rubCode);
                    if (rub != null) {
                        return rub;
                    }
                }
            }
            return null;
        }

        public int GetSafeRubriqueCount() {
            using (OptimizedLock.AcquireReaderLock()) {
                return Rubriques.Count;
            }
        }

        /// <summary>
        /// Counts rubrics in this subtree with no code filter.
        /// </summary>
        public int GetRubriquesOccurencesCount(bool countEmptyValue, bool countDelayed) {
            return GetRubriquesOccurencesCount(null, countEmptyValue, countDelayed);
        }

        /// <summary>
        /// When countDelayed is false, a delayed group skips its whole subtree, since IsDelayed
        /// also holds for every descendant. Empty rubrics are counted only when countEmptyValue is
        /// true, and reg, when given, must match the rubric code.
        /// </summary>
        public int GetRubriquesOccurencesCount(Regex reg, bool countEmptyValue, bool countDelayed) {
            int result = 0;
            if (countDelayed || !IsDelayed) {
                foreach (Rubrique rub in SafeRubriques) {
                    if (countEmptyValue || rub.IsDeclared) {
                        if (reg == null || reg.IsMatch(rub.Code)) {
                            result++;
                        }
                    }
                }

                foreach (SousGroupe ssg in SafeSousGroupes) {
                    result += ssg.GetRubriquesOccurencesCount(reg, countEmptyValue, countDelayed);
                }
            }
            return result;
        }

        public int GetGroupesOccurencesCount() {
            return GetGroupesOccurencesCount(null);
        }

        /// <summary>
        /// Counts every group in the subtree that has at least one declared rubric and whose code
        /// matches reg; a child is counted on its own even when its parent is not.
        /// </summary>
        public int GetGroupesOccurencesCount(Regex reg) {
            int result = 0;
            if (HasDeclaredRub) {
                if (reg == null || reg.IsMatch(Code)) {
                    result++;
                }
            }
            foreach (SousGroupe ssg in SafeSousGroupes) {
                result += ssg.GetGroupesOccurencesCount(reg);
            }
            return result;
        }

        /// <summary>
        /// Null when the structure has no extension with that ID.
        /// </summary>
        public N4DS.Norme.Extension GetExtensionDirect(string extID) {
            return Array.Find<N4DS.Norme.Extension>(Structure.Extensions, ext => ext.ID == extID);
        }

        /// <summary>
        /// Drops all messages, including the generator messages that Errors reports, then refreshes
        /// this group's errors in the file.
        /// </summary>
        public void FixGeneratorErrors() {
            using (this.OptimizedLock.AcquireWriterLock()) {
                this.Messages = null;
            }
            this.Fichier.RefreshErrors(this);
        }

        /// <summary>
        /// Case-insensitive substring test on the code and on the display string.
        /// </summary>
        public bool HasText(string text) {
            string cmptext = text.ToUpper();
            return Code.ToUpper().Contains(cmptext) || DisplayString.ToUpper().Contains(cmptext);
        }

        /// <summary>
        /// Adds only rubrics whose value, converted to text, is non-empty; the walk covers the
        /// whole subtree in list order.
        /// </summary>
        public void AddRubriquesToListRecursive(List<BindableRubrique> list) {
            foreach (Rubrique rub in SafeRubriques) {
                object value = rub.TypedValue;
                if (value != null && value.ToString().Length > 0) {
                    list.Add(new BindableRubrique(rub));
                }
            }
            foreach (SousGroupe ssg in SafeSousGroupes) {
                ssg.AddRubriquesToListRecursive(list);
            }
        }

        /// <summary>
        /// Clears this group's control tool errors, refreshes them in the file, then repeats for
        /// every child and every rubric.
        /// </summary>
        public void RemoveControlToolErrors() {
            using (OptimizedLock.AcquireWriterLock()) {
                _errorsControlTool.Clear();
            }

            Fichier.RefreshErrors(this);

            foreach (SousGroupe ssg in SafeSousGroupes) {
                ssg.RemoveControlToolErrors();
            }

            foreach (Rubrique rub in SafeRubriques) {
                rub.RemoveControlToolErrors();
            }
        }

        /// <summary>
        /// When errors is null this group's own list is left unchanged, but the null is still
        /// passed down to children and rubrics. Otherwise the list is replaced by the errors
        /// reported for this group.
        /// </summary>
        public void KeepControlToolErrors(ControlToolsErrors errors) {
            if (errors != null) {
                using (OptimizedLock.AcquireWriterLock()) {
                    _errorsControlTool.Clear();
                }

                if (errors != null) {
                    IEnumerable<ErrorSousGroupeControlTool> toadd = errors.GetErrors(this);
                    if (toadd != null) {
                        using (OptimizedLock.AcquireWriterLock()) {
                            _errorsControlTool.AddRange(toadd);
                        }
                    }
                }

                Fichier.RefreshErrors(this);
            }

            foreach (SousGroupe ssg in SafeSousGroupes) {
                ssg.KeepControlToolErrors(errors);
            }

            foreach (Rubrique rub in SafeRubriques) {
                rub.KeepControlToolErrors(errors);
            }
        }

        /// <summary>
        /// Children are prepared before this group's own rubrics, so values from deeper groups are
        /// added to mapValues first.
        /// </summary>
        public void PrepareReplaceRules(int stage, ReplaceRuleToApply rule, Dictionary<Rubrique, string> mapValues) {
            foreach (SousGroupe ssg in SafeSousGroupes) {
                ssg.PrepareReplaceRules(stage, rule, mapValues);
            }

            foreach (Rubrique rub in SafeRubriques) {
                rub.PrepareReplaceRules(stage, rule, mapValues);
            }
        }

        /// <summary>
        /// Each identification field must match the rubric carrying the same CRM identifier
        /// somewhere below this group; a field left null matches anything, and ordre is compared
        /// only when ordreSpecified is set.
        /// </summary>
        public bool IsMatching(declaration_identification_type declaration_identification) {
            return
                IsMatching(declaration_identification.nature, "nature") &&
                IsMatching(declaration_identification.type, "type") &&
                IsMatching(declaration_identification.fraction, "fraction") &&
                IsMatching(declaration_identification.ordreSpecified, declaration_identification.ordre, "ordre") &&
                IsMatching(declaration_identification.mois, "mois") &&
                IsMatching(declaration_identification.identifiant_metier, "identifiant_metier") &&
                IsMatching(declaration_identification.SIREN, "SIREN") &&
                IsMatching(declaration_identification.nic_siege, "nic_siege") &&
                IsMatching(declaration_identification.nic_affectation, "nic_affectation");
        }

        /// <summary>
        /// NIR and NTT come as a choice list whose names and values are paired by index; only pairs
        /// up to the shorter array are checked, and any mismatch ends the test with false.
        /// </summary>
        public bool IsMatching(salarie_identification_type salarie) {
            for (int i = 0; i < Math.Min(salarie.Items.Length, salarie.ItemsElementName.Length); i++) {
                switch (salarie.ItemsElementName[i]) {
                    case ItemsChoiceType.NIR:
                        if (!IsMatching(salarie.Items[i], "NIR")) return false;
                        break;
                    case ItemsChoiceType.NTT:
                        if (!IsMatching(salarie.Items[i], "NTT")) return false;
                        break;
                }
            }
            return
                IsMatching(salarie.nom_famille, "nom_famille") &&
                IsMatching(salarie.nom_usage, "nom_usage") &&
                IsMatching(salarie.prenoms, "prenoms") &&
                IsMatching(salarie.sexe, "sexe") &&
                IsMatching(salarie.date_naissance, "date_naissance") &&
                IsMatching(salarie.lieu_naissance, "lieu_naissance") &&
                IsMatching(salarie.code_pays, "code_pays") &&
                IsMatching(salarie.matricule, "matricule");
        }

        /// <summary>
        /// Same rules as the employee test, applied to a non-employee individual.
        /// </summary>
        public bool IsMatching(individu_non_salarie_identification_diff_type individu) {
            for (int i = 0; i < Math.Min(individu.Items.Length, individu.ItemsElementName.Length); i++) {
                switch (individu.ItemsElementName[i]) {
                    case ItemsChoiceType1.NIR:
                        if (!IsMatching(individu.Items[i], "NIR")) return false;
                        break;
                    case ItemsChoiceType1.NTT:
                        if (!IsMatching(individu.Items[i], "NTT")) return false;
                        break;
                }
            }
            return
                IsMatching(individu.nom_famille, "nom_famille") &&
                IsMatching(individu.nom_usage, "nom_usage") &&
                IsMatching(individu.prenoms, "prenoms") &&
                IsMatching(individu.sexe, "sexe") &&
                IsMatching(individu.date_naissance, "date_naissance") &&
                IsMatching(individu.lieu_naissance, "lieu_naissance") &&
                IsMatching(individu.code_pays, "code_pays") &&
                IsMatching(individu.matricule, "matricule");
        }

        /// <summary>
        /// A contract matches on its start date and contract number; a null field matches anything.
        /// </summary>
        public bool IsMatching(contrat_identification_type contrat) {
            return
                IsMatching(contrat.date_debut_contrat, "date_debut_contrat") &&
                IsMatching(contrat.num_contrat, "num_contrat");
        }

        /// <summary>
        /// A null sequence adds nothing.
        /// </summary>
        public void AddAnomalies(string name, IEnumerable<declaration_anomalie_type> anomalies) {
            if (anomalies != null) {
                foreach (declaration_anomalie_type anomalie in anomalies) {
                    AddAnomalie(name, anomalie);
                }
            }
        }

        /// <summary>
        /// An anomaly with an environment is attached to every group that the environment locates,
        /// and is dropped when none is found; without an environment it is attached to this group.
        /// </summary>
        public void AddAnomalie(string name, declaration_anomalie_type anomalie) {
            if (anomalie != null) {
                environnement_anomalie_type env = anomalie.environnement;
                if (env != null) {
                    SousGroupe[] locations = LocateEnvironnement(env);
                    if (locations != null) {
                        foreach (SousGroupe location in locations) {
                            location.AddAnomalie(name, anomalie as base_anomalie_type);
                        }
                    }
                } else {
                    AddAnomalie(name, anomalie as base_anomalie_type);
                }
            }
        }

        /// <summary>
        /// Needs a description. With values, the triggering rubric takes precedence over the
        /// associated rubrics; values that name neither attach nothing. Without values, the anomaly
        /// becomes a group-level CRM error.
        /// </summary>
        public void AddAnomalie(string name, base_anomalie_type anomalie) {
            if (anomalie != null && anomalie.description != null) {
                if (anomalie.valeurs != null) {
                    valeurs_anomalie_type valeurs = anomalie.valeurs;
                    if (valeurs.rubrique_declenchante != null) {
                        AddAnomalie(name, valeurs.rubrique_declenchante, anomalie.description);
                    } else if (valeurs.rubrique_associee != null && valeurs.rubrique_associee.Length > 0) {
                        foreach (rubrique_type rub in valeurs.rubrique_associee) {
                            AddAnomalie(name, rub, anomalie.description);
                        }
                    }
                } else {
                    AddAnomalie(name, anomalie.description);
                }
            }
        }

        /// <summary>
        /// Attaches the description to every rubric located below this group whose code and value
        /// match.
        /// </summary>
        public void AddAnomalie(string name, rubrique_type rubrique, description_anomalie_type description) {
            if (rubrique != null && description != null) {
                Rubrique[] locations = LocateRubriques(rubrique);
                if (locations != null) {
                    foreach (Rubrique location in locations) {
                        location.AddAnomalie(name, description);
                    }
                }
            }
        }

        /// <summary>
        /// Creates the CRM error list on first use, then appends one error for this group.
        /// </summary>
        public void AddAnomalie(string name, description_anomalie_type description) {
            if (description != null) {
                if (CRMErrors == null) {
                    CRMErrors = new List<ErrorSousGroupeCRM>();
                }
                CRMErrors.Add(new ErrorSousGroupeCRM(this, name, description));
            }
        }

        /// <summary>
        /// Employees take precedence over non-employee individuals. When a contract is given, it is
        /// searched only inside each matched employee, and an employee with no matching contract is
        /// dropped. Returns null when nothing was found.
        /// </summary>
        public SousGroupe[] LocateEnvironnement(environnement_anomalie_type environnement) {
            if (environnement != null) {
                List<SousGroupe> result = new List<SousGroupe>();
                if (environnement.salarie != null) {
                    foreach (salarie_identification_diff_type sal in environnement.salarie) {
                        SousGroupe sg = LocateSalarie(sal);
                        if (sg != null) {
                            if (environnement.contrat != null) {
                                SousGroupe sg2 = sg.LocateContrat(environnement.contrat);
                                if (sg2 != null) {
                                    result.Add(sg2);
                                }
                            } else {
                                result.Add(sg);
                            }
                        }
                    }
                } else if (environnement.individu_non_salarie != null) {
                    foreach (individu_non_salarie_identification_diff_type individu in environnement.individu_non_salarie) {
                        SousGroupe sg2 = LocateIndividu(individu);
                        if (sg2 != null) {
                            result.Add(sg2);
                        }
                    }
                }
                if (result.Count > 0) return result.ToArray();
            }
            return null;
        }

        /// <summary>
        /// First group below this one with CRM identifier "salarie" whose fields all match; later
        /// matches are ignored.
        /// </summary>
        public SousGroupe LocateSalarie(salarie_identification_diff_type salarie) {
            if (salarie != null) {
                SousGroupe[] sgs = GetSousGroupesByCRMRecursive("salarie");
                foreach (SousGroupe sg in sgs) {
                    if (sg.IsMatching(salarie)) return sg;
                }
            }
            return null;
        }

        public SousGroupe LocateContrat(contrat_identification_type contrat) {
            if (contrat != null) {
                SousGroupe[] sgs = GetSousGroupesByCRMRecursive("contrat");
                foreach (SousGroupe sg in sgs) {
                    if (sg.IsMatching(contrat)) return sg;
                }
            }
            return null;
        }

        public SousGroupe LocateIndividu(individu_non_salarie_identification_diff_type individu) {
            if (individu != null) {
                SousGroupe[] sgs = GetSousGroupesByCRMRecursive("individu");
                foreach (SousGroupe sg in sgs) {
                    if (sg.IsMatching(individu)) return sg;
                }
            }
            return null;
        }

        /// <summary>
        /// The identifier's underscores become dots before the code lookup, so "A_B_C" looks for
        /// rubrics coded "A.B.C"; only rubrics whose value matches are kept, and null is returned
        /// when none is.
        /// </summary>
        public Rubrique[] LocateRubriques(rubrique_type rubrique) {
            if (rubrique != null && !string.IsNullOrWhiteSpace(rubrique.identifiant)) {
                IEnumerable<Rubrique> targets = GetRubriquesRecursive(rubrique.identifiant.Replace("_", "."));
                if (targets != null) {
                    List<Rubrique> result = new List<Rubrique>();
                    foreach (Rubrique target in targets) {
                        if (target.IsMatchingCRMValue(rubrique.valeur)) {
                            result.Add(target);
                        }
                    }
                    if (result.Count > 0) return result.ToArray();
                }
            }
            return null;
        }

        /// <summary>
        /// Searches outward from this group: this group when mustCheck allows it, then each child
        /// subtree, then the parent. caller is the group the search came from, so it is never
        /// entered again and the walk cannot loop; the first rubric with the code that
        /// rubriqueFound accepts is returned.
        /// </summary>
        internal Rubrique QueryRubrique(string rubCode, Predicate<SousGroupe> mustCheck, Predicate<Rubrique> rubriqueFound, SousGroupe caller) {
            Rubrique result = null;
            if (mustCheck == null || mustCheck(this)) {
                result = QuerySousGroupeForRubrique(this, rubCode, rubriqueFound);
            }
            if (result == null) {
                foreach (SousGroupe sg in this.SafeSousGroupes) {
                    if (sg != caller) {
                        result = sg.QueryRubrique(rubCode, mustCheck, rubriqueFound, this);
                        if (result != null) break;
                    }
                }
                if (result == null && this.Parent != null && this.Parent != caller) {
                    result = Parent.QueryRubrique(rubCode, mustCheck, rubriqueFound, this);
                }
            }
            return result;
        }

        /// <summary>
        /// Checks only the direct rubrics of ssgrp; a null predicate accepts the first rubric with
        /// the code.
        /// </summary>
        internal static Rubrique QuerySousGroupeForRubrique(SousGroupe ssgrp, string rubCode, Predicate<Rubrique> rubriqueFound) {
            foreach (Rubrique rub in ssgrp.SafeRubriques) {
                if (rub.Code != rubCode) continue;
                if (rubriqueFound == null || rubriqueFound(rub)) return rub;
            }
            return null;
        }

        /// <summary>
        /// Notifies the file, for this group and every descendant (their rubrics were counted in
        /// the file total when they were created).
        /// </summary>
        internal void NotifyAdd() {
            this.Fichier.NotifyAddSousGroupe(this);

            foreach (SousGroupe ssg in SafeSousGroupes) {
                ssg.NotifyAdd();
            }
        }

        /// <summary>
        /// Returns this group when its code is unknown to the file's current standard, so the
        /// caller can delete it; children that come back from the recursion are deleted here.
        /// </summary>
        internal IEnumerable<SousGroupe> UpgradeNorme(ErrorCollection errors) {
            Collection<SousGroupe> result = new Collection<SousGroupe>();
            N4DS.Norme.SousGroupe remoteSsg = Fichier.Structure.GetSousGroupe(Code);
            if (remoteSsg == null) {
                result.Add(this);
                Error error = new Error();
                error.Type = Error.ErrorType.NotExist;
                error.Title = string.Format(Resources.ShowSousGroupe, Code);
                error.Message = string.Format(Resources.ErrorUnknownSubgroup, Code);
                errors.Add(error);
            } else {
                using (OptimizedLock.AcquireWriterLock()) {
                    if (SousGroupes != null) {
                        Collection<SousGroupe> removed = new Collection<SousGroupe>();
                        foreach (SousGroupe ssg in SousGroupes) {
                            foreach (SousGroupe res in ssg.UpgradeNorme(errors)) {
                                removed.Add(res);
                            }
                        }
                        foreach (SousGroupe ssg in removed) {
                            ssg.Delete();
                        }
                    }

                    // A rubric whose UpgradeNorme returns a non-empty code is removed and
                    // uncounted; the codes are gathered first so the list is not changed while it
                    // is being read.
                    if (Rubriques != null) {
                        List<string> codesToRemove = new List<string>();
                        foreach (Rubrique rub in Rubriques) {
                            codesToRemove.Add(rub.UpgradeNorme(errors));
                        }
                        foreach (string rubCode in codesToRemove) {
                            if (!string.IsNullOrEmpty(rubCode)) {
                                Rubriques.Remove(GetRubriqueDirect(rubCode));
                                Fichier.TotalRubricCount--;
                            }
                        }
                    }

                    // Rubrics that the new standard defines but the group lacks are created, then
                    // AddMissingItems adds mandatory children with notifications.
                    foreach (N4DS.Norme.Rubrique rub in remoteSsg.Rubriques) {
                        Rubrique rubrique = GetRubriqueDirect(rub.Code);
                        if (rubrique == null) {
                            Rubriques.Add(Rubrique.Create(this, rub));
                            Fichier.TotalRubricCount++;
                        }
                    }
                }
                AddMissingItems(true);
            }
            return result;
        }

        /// <summary>
        /// The order matters: cardinality errors and value errors are filled before the final
        /// refresh pushes them to the file.
        /// </summary>
        internal void Check(int generation, CleanupProgress progress) {
            CheckCardinalites(generation);
            CheckValues(generation, progress);
            RefreshErrors(generation, progress);
        }

        /// <summary>
        /// A non-zero generation that no longer equals the file's current one stops the pass;
        /// generation 0 never stops. Progress advances by the number of rubrics calculated in this
        /// group.
        /// </summary>
        internal void Calculate(int generation, IProgression progress) {
            IList<Rubrique> rubs = SafeRubriques;
            foreach (Rubrique rub in rubs) {
                if (generation != 0 && Fichier.Generation != generation) {
                    return;
                }
                rub.Calculate(generation);
            }
            if (progress != null) {
                progress.CurrentValue += rubs.Count;
            }
            foreach (SousGroupe ssg in SafeSousGroupes) {
                if (generation != 0 && Fichier.Generation != generation) {
                    return;
                }
                ssg.Calculate(generation, progress);
            }
        }

        /// <summary>
        /// Clears and rebuilds the structure errors for each child type that has a cardinality.
        /// Example: MinCount 1, MaxCount 3 and four occurrences give one TooManyOccurences error
        /// with Occurences 3; no occurrence would give NotEnoughOccurences with Occurences 1.
        /// </summary>
        internal void CheckCardinalites(int generation) {
            if (generation != 0 && Fichier.Generation != generation) {
                return;
            }

            using (this.OptimizedLock.AcquireWriterLock()) {
                _errorsStructure.Clear();
            }

            if (Structure.SousGroupes != null) {
                foreach (N4DS.Norme.SousGroupe ssg in Structure.SousGroupes) {
                    global::N4DS.Norme.Cardinalite cardinalite = ssg.GetCardinalite(this);
                    if (cardinalite != null) {
                        int count = GetSousGroupeOccurencesCount(ssg.Code);
                        if (count < cardinalite.MinCount) {
                            ErrorSousGroupeStructure error = new ErrorSousGroupeStructure(ErrorSousGroupeStructure.ErrorCause.NotEnoughOccurences, this, ssg);
                            error.Occurences = cardinalite.MinCount;

                            using (this.OptimizedLock.AcquireWriterLock()) {
                                _errorsStructure.Add(error);
                            }
                        }
                        if (count > cardinalite.MaxCount) {
                            ErrorSousGroupeStructure error = new ErrorSousGroupeStructure(ErrorSousGroupeStructure.ErrorCause.TooManyOccurences, this, ssg);
                            error.Occurences = cardinalite.MaxCount;

                            using (this.OptimizedLock.AcquireWriterLock()) {
                                _errorsStructure.Add(error);
                            }
                        }
                    }
                }
            }

            // Pushed to the file before the children are checked, then the check recurses while
            // the generation is still current.
            Fichier.RefreshErrors(this);

            foreach (SousGroupe ssg in SafeSousGroupes) {
                if (generation == 0 || Fichier.Generation == generation) {
                    ssg.CheckCardinalites(generation);
                } else {
                    return;
                }
            }
        }

        /// <summary>
        /// Fills each rubric's constraint errors and steps progress once per rubric; progress must
        /// not be null.
        /// </summary>
        internal void CheckValues(int generation, CleanupProgress progress) {
            if (generation != 0 && Fichier.Generation != generation) {
                return;
            }

            foreach (Rubrique rub in SafeRubriques) {
                if (generation != 0 && Fichier.Generation != generation) {
                    return;
                }
                rub.FillConstraintErrors();
                progress.Step();
            }

            foreach (SousGroupe ssg in SafeSousGroupes) {
                if (generation == 0 || Fichier.Generation == generation) {
                    ssg.CheckValues(generation, progress);
                } else {
                    return;
                }
            }
        }

        /// <summary>
        /// Refreshes this group, then the child subtrees, then this group's own rubrics, stepping
        /// progress once per rubric; progress must not be null.
        /// </summary>
        internal void RefreshErrors(int generation, CleanupProgress progress) {
            if (generation != 0 && Fichier.Generation != generation) {
                return;
            }

            Fichier.RefreshErrors(this);

            foreach (SousGroupe ssg in SafeSousGroupes) {
                ssg.RefreshErrors(generation, progress);
            }

            foreach (Rubrique rub in SafeRubriques) {
                if (generation == 0 || Fichier.Generation == generation) {
                    Fichier.RefreshErrors(rub);
                    progress.Step();
                } else {
                    return;
                }
            }
        }

        /// <summary>
        /// Cached context, kept only while the file's contexts are sealed.
        /// </summary>
        [NonSerialized, XmlIgnore]
        Context _SealedContext = null;
        /// <summary>
        /// Clears the cached contexts and sort values of the whole subtree so they are computed
        /// again.
        /// </summary>
        internal void ResetSealedContexts() {
            foreach (Rubrique rub in SafeRubriques) {
                rub.ResetSealedContexts();
            }

            foreach (SousGroupe ssg in SafeSousGroupes) {
                ssg.ResetSealedContexts();
            }

            _SealedContext = null;
            _sortValue = null;
        }

        /// <summary>
        /// Null when there is no file or standard. The context of a child is built from its
        /// parent's context with the same strategy; a root starts with no filtering. The result is
        /// cached while contexts are sealed.
        /// </summary>
        public Context GetContext(FilterInsideStrategy strategy) {
            if (Fichier == null || Fichier.Structure == null) return null;
            if (this.Fichier.SealedContexts && _SealedContext != null) {
                return _SealedContext;
            } else {
                Context result;
                if (this.Parent != null) {
                    result = CompleteContext(Parent.GetContext(strategy), strategy);
                } else {
                    result = CompleteContext(null, FilterInsideStrategy.DontFilter);
                }

                if (this.Fichier.SealedContexts) {
                    _SealedContext = result;
                }
                return result;
            }
        }

        /// <summary>
        /// Starts from a copy of the parent's keys, then adds keys defined by this group's rubrics.
        /// Non-repeatable children add all their keys; a repeatable child with ContextInside
        /// entries adds only the keys it names, and only under LookInside, so any other strategy
        /// takes nothing from repeatable children.
        /// </summary>
        private Context CompleteContext(Context parentContext, FilterInsideStrategy strategy) {
            Context result = new Context();

            if (parentContext != null) {
                result.CompleteWith(parentContext);
            }

            foreach (Rubrique elt in SafeRubriques) {
                if (!string.IsNullOrEmpty(elt.Structure.DefineContext)) {
                    result.SetKey(elt.Structure.DefineContext, elt.SafeValue);
                }
            }

            foreach (SousGroupe elt in SafeSousGroupes) {
                if (!elt.Structure.IsRepeatable) {
                    result.CompleteWith(elt.CompleteContext(null, FilterInsideStrategy.DontFilter));
                } else {
                    if (elt.Structure.ContextInside != null) {
                        Context s = new Context();
                        s.CompleteWith(elt.CompleteContext(null, FilterInsideStrategy.DontFilter));
                        switch (strategy) {
                            case FilterInsideStrategy.LookInside:
                                foreach (ContextInsideLookInsideFor look in elt.Structure.ContextInside) {
                                    result.SetKey(look.Name, s.GetValue(look.Name));
                                }
                                break;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Collects every delayable group of the subtree into result, grouped by structure; a list
        /// is created the first time a structure is met.
        /// </summary>
        public void GetDelayables(IDictionary<N4DS.Norme.SousGroupe, IList<SousGroupe>> result) {
            if (this.Structure.CanBeDelayed) {
                IList<SousGroupe> list;
                if (!result.TryGetValue(this.Structure, out list)) {
                    list = new List<SousGroupe>();
                    result.Add(this.Structure, list);
                }
                list.Add(this);
            }

            foreach (SousGroupe sg in SafeSousGroupes) {
                sg.GetDelayables(result);
            }
        }

        /// <summary>
        /// Creates rubrics the structure defines but this group lacks, and enough children to reach
        /// each MinCount: with MinCount 2 and one present, one child is added; with more than the
        /// minimum the loop bound is negative and nothing is added. notify makes each new child
        /// report itself to the file.
        /// </summary>
        void AddMissingItems(bool notify) {
            if (this.Structure.Rubriques != null) {
                using (OptimizedLock.AcquireWriterLock()) {
                    if (Rubriques == null) {
                        Rubriques = new List<Rubrique>();
                    }
                    foreach (global::N4DS.Norme.Rubrique rub in this.Structure.Rubriques) {
                        if (GetRubriqueDirect(rub.Code) == null) {
                            Rubrique r = Rubrique.Create(this, rub);
                            if (r != null) {
                                this.Rubriques.Add(r);
                                Fichier.TotalRubricCount++;
                            }
                        }
                    }
                }
            }
            if (this.Structure.SousGroupes != null) {
                using (OptimizedLock.AcquireWriterLock()) {
                    if (SousGroupes == null) {
                        SousGroupes = new List<SousGroupe>();
                    }
                    foreach (global::N4DS.Norme.SousGroupe ssg in this.Structure.SousGroupes) {
                        global::N4DS.Norme.Cardinalite cardinalite = ssg.GetCardinalite(this);
                        for (int i = cardinalite.MinCount - GetSousGroupeOccurencesCount(ssg.Code), k = 0; k < i; k++) {
                            SousGroupe child = Create(this, ssg, true);
                            if (child != null) {
                                SousGroupes.Add(child);
                                if (notify) {
                                    child.NotifyAdd();
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Counts only direct children with that code.
        /// </summary>
        private int GetSousGroupeOccurencesCount(string grpCode) {
            int result = 0;
            foreach (SousGroupe sg in SafeSousGroupes) {
                if (sg.Code == grpCode) {
                    result++;
                }
            }
            return result;
        }

        /// <summary>
        /// Rank among same-code siblings: in [A, B, A], the second A is at position 1. Throws
        /// InvalidOperationException when other is not a direct child.
        /// </summary>
        private int GetDirectChildPosition(SousGroupe other) {
            int position = 0;
            foreach (SousGroupe sg in SafeSousGroupes) {
                if (sg == other) return position;
                else if (sg.Code == other.Code) position++;
            }
            throw new InvalidOperationException();
        }

        /// <summary>
        /// Tracks the index of the last same-code sibling seen before child and moves child there.
        /// In [A1, B, A2, C, A3], moving A3 up gives [A1, B, A3, A2, C]; the first same-code
        /// sibling stays in place because the target index starts at 0.
        /// </summary>
        private void MoveChildUp(SousGroupe child) {
            using (OptimizedLock.AcquireWriterLock()) {
                int positionToInsert = 0;
                for (int i = 0; i < SousGroupes.Count; i++) {
                    SousGroupe tmp = SousGroupes[i];
                    if (tmp == child) {
                        SousGroupes.RemoveAt(i);
                        SousGroupes.Insert(positionToInsert, tmp);
                    } else {
                        if (tmp.Code == child.Code) {
                            positionToInsert = i;
                        }
                    }
                }
            }
            this.Fichier.NotifyMoveUpSousGroupe(child);
        }

        /// <summary>
        /// Scans backward, tracking the nearest same-code sibling after child. In [A1, B, A2, C,
        /// A3], moving A1 down records index 2, removes A1 so A2 shifts to index 1, and inserting
        /// at 2 gives [B, A2, A1, C, A3].
        /// </summary>
        private void MoveChildDown(SousGroupe child) {
            using (OptimizedLock.AcquireWriterLock()) {
                int positionToInsert = SousGroupes.Count - 1;
                for (int i = SousGroupes.Count - 1; i >= 0; i--) {
                    SousGroupe tmp = SousGroupes[i];
                    if (tmp == child) {
                        SousGroupes.RemoveAt(i);
                        SousGroupes.Insert(positionToInsert, tmp);
                    } else {
                        if (tmp.Code == child.Code) {
                            positionToInsert = i;
                        }
                    }
                }
            }
            this.Fichier.NotifyMoveDownSousGroupe(child);
        }

        /// <summary>
        /// A null value matches anything. When no rubric carries the CRM identifier, only an empty
        /// value matches; otherwise the raw value must equal the rubric's value exactly.
        /// </summary>
        private bool IsMatching(string crmValue, string crmID) {
            if (crmValue == null) return true;
            Rubrique rub = GetRubriqueByCRMRecursive(crmID);
            if (rub == null) {
                return string.IsNullOrEmpty(crmValue);
            } else {
                return crmValue == rub.Value;
            }
        }


        /// <summary>
        /// A value that is not specified matches anything; without a rubric only 0 matches,
        /// otherwise the value must equal the rubric's typed value.
        /// </summary>
        private bool IsMatching(bool specified, decimal crmValue, string crmID) {
            if (!specified) return true;
            Rubrique rub = GetRubriqueByCRMRecursive(crmID);
            if (rub == null) {
                return crmValue == 0;
            } else {
                return crmValue == (decimal)rub.TypedValue;
            }
        }


        #region IComparable

        public int CompareTo(object obj) {
            return CompareTo((SousGroupe)obj);
        }

        /// <summary>
        /// Roots sort before non-roots. For different parents, an ancestor sorts before its
        /// descendants; groups in different trees are ordered by their roots' compare codes; in the
        /// same tree, each side climbs to its ancestor just below the deepest common parent, and
        /// those two siblings are compared.
        /// </summary>
        public int CompareTo(SousGroupe other) {
            if (this.Parent == null && other.Parent != null) {
                return -1;
            }
            if (this.Parent != null && other.Parent == null) {
                return 1;
            }
            if (this.Parent != null && other.Parent != null && this.Parent != other.Parent) {
                if (IsChildOf(other)) {
                    return 1;
                } else if (other.IsChildOf(this)) {
                    return -1;
                } else {
                    SousGroupe thisRoot = Root;
                    SousGroupe otherRoot = other.Root;
                    if (thisRoot != otherRoot) {
                        return string.Compare(thisRoot.CompareCode, otherRoot.CompareCode);
                    } else {
                        // commonParent climbs from this group's parent until other lies below it,
                        // while thisChildOfCommon follows one step behind; the shared root
                        // guarantees the loop ends.
                        SousGroupe commonParent = this.Parent;
                        SousGroupe thisChildOfCommon = this;
                        while (!other.IsChildOf(commonParent)) {
                            thisChildOfCommon = commonParent;
                            commonParent = commonParent.Parent;
                        }
                        SousGroupe otherChildOfCommon = other;
                        while (otherChildOfCommon.Parent != commonParent) {
                            otherChildOfCommon = otherChildOfCommon.Parent;
                        }
                        return thisChildOfCommon.CompareTo(otherChildOfCommon);
                    }
                }
            } else {
                // Siblings, or two roots, compare by the standard's compare code first, then by
                // sort rules, then by ID so that distinct groups never compare equal.
                int result = string.Compare(CompareCode, other.CompareCode);
                if (result == 0) {
                    if (this.Structure.SortBys != null) {
                        bool sortSpecificRubriques = false;
                        foreach (N4DS.Norme.SortBy sortRub in this.Structure.SortBys) {
                            // If any SortBy is descending, every SortBy rubric is compared with
                            // its result negated; a group lacking the rubric sorts first.
                            sortSpecificRubriques = sortSpecificRubriques || (sortRub.OrderSpecified && sortRub.Order == N4DS.Norme.SortOrder.DESC);
                        }
                        if (sortSpecificRubriques) {
                            foreach (global::N4DS.Norme.SortBy sortrub in this.Structure.SortBys) {
                                Rubrique rub1 = GetRubriqueDirect(sortrub.Value);
                                Rubrique rub2 = other.GetRubriqueDirect(sortrub.Value);
                                if (rub1 == null && rub2 == null) {
                                    result = 0;
                                } else if (rub1 == null) {
                                    return -1;
                                } else if (rub2 == null) {
                                    return 1;
                                } else {
                                    result = rub1.CompareValue(rub2);
                                    if (result != 0) {
                                        return -result;
                                    }
                                }
                            }
                        } else {
                            // Otherwise the joined or positional SortValue strings are compared
                            // ordinally by string rules.
                            result = SortValue.CompareTo(other.SortValue);
                        }
                        if (result != 0) return result;
                    }
                    return ID.CompareTo(other.ID);
                } else {
                    return result;
                }
            }
        }
        #endregion //IComparable

        #region ToString

        public override string ToString() {
            return DisplayString;
        }

        #endregion

        #region IGetValue<string,string> Membres

        /// <summary>
        /// Display value of the first non-empty rubric with that code anywhere below this group, or
        /// an empty string.
        /// </summary>
        public string Get(string coderubrique) {
            Rubrique rubrq = GetRubriqueRecursive(coderubrique);
            if (rubrq != null && !string.IsNullOrEmpty(rubrq.SafeValue)) {
                return rubrq.DisplayValue;
            }
            return string.Empty;
        }

        #endregion
    }
}
