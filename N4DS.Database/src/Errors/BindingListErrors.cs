/*
 * Keeps a sorted, filtered BindingList of errors for display, fed from per-rubric and per-subgroup
 * error lists. Refresh and Delete record an owner's latest errors and queue that owner. Rebind
 * later drains the queues and patches the list: it removes errors that are gone and inserts new
 * ones at their sorted position. BeginUpdate fires once before the first change in a pass, and
 * EndUpdate fires when a Rebind or SetFilter pass ends. One OptimizedLock guards the dictionaries,
 * the queues and the list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using Tools;

namespace N4DS.Database.Errors
{
    /// <summary>
    /// Provides a wrapper for XtraGridErrors;
    /// </summary>
    public class BindingListErrors
    {
        public delegate void BeginUpdateAction();
        public delegate void EndUpdateAction();

        private delegate void DeleteRubriqueAction(Rubrique rub);
        private delegate void DeleteSousGroupeAction(SousGroupe ssgrp);
        private delegate void RefreshRubriqueAction(Rubrique rub);
        private delegate void RefreshSousGroupeAction(SousGroupe ssgrp);

        #region Members
        /// <summary>
        /// Stored, unfiltered errors per owner. Refresh removes owners whose error list is null or
        /// empty, so every entry here holds at least one error.
        /// </summary>
        private Dictionary<SousGroupe, IList<ErrorBase>> _ssgrpErrors = new Dictionary<SousGroupe, IList<ErrorBase>>();
        private Dictionary<Rubrique, IList<ErrorBase>> _rubErrors = new Dictionary<Rubrique, IList<ErrorBase>>();
        
        /// <summary>
        /// Kept in CompareTo order by Rebind. Once the per-owner scans find a match, they stop at
        /// the next entry of the same kind that belongs to another owner, so they rely on one
        /// owner's entries being adjacent here.
        /// </summary>
        private BindingList<ErrorBase> _bindingList = new BindingList<ErrorBase>();
        
        /// <summary>
        /// Owners waiting for the next Rebind. The dictionaries serve as sets, and their values are
        /// always null.
        /// </summary>
        private IDictionary<SousGroupe, object> _rebindSousGroupes = new Dictionary<SousGroupe, object>();
        private IDictionary<Rubrique, object> _rebindRubrique = new Dictionary<Rubrique, object>();

        private OptimizedLock OptimizedLock = new OptimizedLock();

        /// <summary>
        /// Null until SetFilter is called. While it is null, FilteredList keeps every error.
        /// </summary>
        private ErrorFilter _filter;
        #endregion

        #region Properties

        /// <summary>
        /// The binding list used to display errors and filter
        /// </summary>
        public BindingList<ErrorBase> BindingList
        {
            get
            {
                return _bindingList;
            }
        }

        #region Event handling

        /// <summary>
        /// Makes BeginUpdate fire only once per batch. OnEndUpdate resets it.
        /// </summary>
        private bool _beginUpdateCalled = false;

        private void OnBeginUpdate()
        {
            if (!_beginUpdateCalled && BeginUpdate != null)
                BeginUpdate();
            _beginUpdateCalled = true;
        }

        private void OnEndUpdate()
        {
            // EndUpdate fires only if BeginUpdate fired, so a pass that changes nothing raises
            // neither event.
            if (_beginUpdateCalled && EndUpdate != null)
                EndUpdate();
            _beginUpdateCalled = false;
        }
        #endregion


        /// <summary>
        /// This event is triggered each time the BindingList<ErrorBase> is about to be modified
        /// </summary>
        public BeginUpdateAction BeginUpdate;

        /// <summary>
        /// This event is triggered when the Critical section is exited, after the BindingList<ErrorBase> has been updated
        /// </summary>
        public EndUpdateAction EndUpdate;

        /// <summary>
        /// Access to the error Filter
        /// </summary>
        public ErrorFilter Filter
        {
            get
            {
                return _filter;
            }
        }
        /// <summary>
        /// Returns the type of the error that has the highest message type currently in the list
        /// </summary>
        public MessageType FilterWorstType
        {
            get
            {
                using (OptimizedLock.AcquireReaderLock())
                {
                    // An empty list yields Information, the same as a list that holds only
                    // informations.
                    var worst = ErrorBase.StrongestError(_bindingList);

                    if (worst != null)
                        return worst.ErrorType;
                    else
                        return MessageType.Information;
                }
            }
        }

        /// <summary>
        /// Returns the type of the error that has the highest message type, filtered or not
        /// </summary>
        public MessageType TotalWorstType
        {
            get
            {
                using (OptimizedLock.AcquireReaderLock())
                {
                    var worst = ErrorBase.StrongestError(AllErrors);

                    if (worst != null)
                        return worst.ErrorType;
                    else
                        return MessageType.Information;
                }
            }
        }

        /// <summary>
        /// Concatenates all stored errors, ignoring the filter. It takes no lock itself; callers
        /// hold the reader lock.
        /// </summary>
        private List<ErrorBase> AllErrors
        {
            get
            {
                var all = new List<ErrorBase>();
                foreach (var e in _rubErrors)
                    all.AddRange(e.Value);
                foreach (var e in _ssgrpErrors)
                    all.AddRange(e.Value);
                return all;
            }
        }

        public bool HasError
        {
            get
            {
                using (OptimizedLock.AcquireReaderLock())
                {
                    // Looks at all stored errors, ignoring the filter. Only Error and ErrorFPOC
                    // make this true; warnings do not.
                    foreach (var e in _rubErrors)
                        if (HasListError(e.Value))
                            return true;
                    foreach (var e in _ssgrpErrors)
                        if (HasListError(e.Value))
                            return true;
                    return false;
                }
            }
        }
        #region Count properties

        public int ErrorCount
        {
            get
            {
                using (OptimizedLock.AcquireReaderLock())
                {
                    return ErrorBase.ErrorCount(_bindingList);
                }
            }
        }
        public int WarningCount
        {
            get
            {
                using (OptimizedLock.AcquireReaderLock())
                {
                    return ErrorBase.WarningCount(_bindingList);
                }
            }
        }
        public int InformationCount
        {
            get
            {
                using (OptimizedLock.AcquireReaderLock())
                {
                    return ErrorBase.InformationCount(_bindingList);
                }
            }
        }

        /// <summary>
        /// Counts across all stored errors rather than the filtered list.
        /// </summary>
        public int TotalCount
        {
            get
            {
                using (OptimizedLock.AcquireReaderLock())
                {
                    var all = AllErrors;
                    return ErrorBase.ErrorCount(all) + ErrorBase.WarningCount(all) + ErrorBase.InformationCount(all);
                }
            }
        }

        /// <summary>
        /// Counts only what passed the filter and is currently bound.
        /// </summary>
        public int FilterCount
        {
            get
            {
                using (OptimizedLock.AcquireReaderLock())
                {
                    return _bindingList.Count;
                }
            }
        }

        public string DisplayFilterCount
        {
            get
            {
                return GetDisplayCount(FilterCount, FilterWorstType);
            }
        }

        public string DisplayTotalCount
        {
            get
            {
                return GetDisplayCount(TotalCount, TotalWorstType);
            }
        }

        /// <summary>
        /// Zero gives the no-error text whatever the worst type is. One gives the singular text and
        /// more gives the plural text with the count, so 3 with worst type Warning formats
        /// StatusBarInfosWarnings with 3. FPOC types map like their plain counterparts, and any
        /// other type throws.
        /// </summary>
        private static string GetDisplayCount(int count, MessageType worst)
        {
            if (count == 0)
                return Properties.Resources.StatusBarInfosNoError;

            if (count == 1)
                switch (worst)
                {
                    case MessageType.ErrorFPOC:
                    case MessageType.Error:
                        return Properties.Resources.StatusBarInfosError;
                    case MessageType.WarningFPOC:
                    case MessageType.Warning:
                        return Properties.Resources.StatusBarInfosWarning;
                    case MessageType.InformationFPOC:
                    case MessageType.Information:
                        return Properties.Resources.StatusBarInfosInformation;
                    default:
                        throw new NotImplementedException();
                }
            else
                switch (worst)
                {
                    case MessageType.ErrorFPOC:
                    case MessageType.Error:
                        return String.Format(Properties.Resources.StatusBarInfosErrors, count);
                    case MessageType.WarningFPOC:
                    case MessageType.Warning:
                        return String.Format(Properties.Resources.StatusBarInfosWarnings, count);
                    case MessageType.InformationFPOC:
                    case MessageType.Information:
                        return String.Format(Properties.Resources.StatusBarInfosInformations, count);
                    default:
                        throw new NotImplementedException();
                }
        }

        public System.Drawing.Color GetDisplayFilterColor(System.Drawing.Color defColor)
        {
            return GetDisplayColor(defColor, FilterWorstType);
        }

        public System.Drawing.Color GetDisplayTotalColor(System.Drawing.Color defColor)
        {
            return GetDisplayColor(defColor, TotalWorstType);
        }

        /// <summary>
        /// Informations keep the caller's default color, warnings show blue, and errors show red.
        /// </summary>
        public static System.Drawing.Color GetDisplayColor(System.Drawing.Color defColor, MessageType w)
        {
            switch (w)
            {
                case MessageType.InformationFPOC:
                case MessageType.Information:
                    return defColor;
                case MessageType.WarningFPOC:
                case MessageType.Warning:
                    return System.Drawing.Color.Blue;
                case MessageType.ErrorFPOC:
                case MessageType.Error:
                    return System.Drawing.Color.Red;
                default:
                    throw new NotImplementedException();
            }
        }
        #endregion
        #endregion

        #region Methods
        /// <summary>
        /// Updates the bindingList from ErrorsList
        /// </summary>
        public void Rebind()
        {
            // Snapshots and then replaces both queues under the writer lock, so Refresh or Delete
            // calls made during this pass queue for the next one. Each owner is then rebound under
            // its own writer lock, which lets other threads in between owners.
            Dictionary<SousGroupe, object> tmpRebindSsgrp;
            Dictionary<Rubrique, object> tmpRebindRub;
            
            using (OptimizedLock.AcquireWriterLock())
            {
                tmpRebindSsgrp = new Dictionary<SousGroupe, object>(_rebindSousGroupes);
                tmpRebindRub = new Dictionary<Rubrique, object>(_rebindRubrique);
                _rebindSousGroupes = new Dictionary<SousGroupe, object>();
                _rebindRubrique = new Dictionary<Rubrique, object>();
            }

            if (tmpRebindSsgrp.Count > 0)
                foreach (SousGroupe ssgrp in tmpRebindSsgrp.Keys)
                    using (OptimizedLock.AcquireWriterLock())
                        Rebind(ssgrp);

            if (tmpRebindRub.Count > 0)
            {
                var c = 0;
                foreach (Rubrique rub in tmpRebindRub.Keys)
                {
                    c++;
                    // At most 1999 rubrics are rebound per call, because c reaches 2000 on the
                    // 2000th rubric. From that one on, rubrics go back into the queue, so 2500
                    // pending gives 1999 rebound and 501 requeued.
                    if (c >= 2000)
                    {
                        using (OptimizedLock.AcquireWriterLock())
                            if (!_rebindRubrique.ContainsKey(rub))
                                _rebindRubrique.Add(rub, null);

                        continue;
                    }

                    using (OptimizedLock.AcquireWriterLock())
                        Rebind(rub);
                }
            }

            // Fires EndUpdate once for the whole pass, and only if something changed.
            OnEndUpdate();
        }

        /// <summary>
        /// Returns the position of rub's first bound error, or -1 if it has none or all of its
        /// errors were filtered out.
        /// </summary>
        public int GetBindErrorIndex(Rubrique rub)
        {
            using (OptimizedLock.AcquireReaderLock())
            {
                for (int i = 0; i < _bindingList.Count; ++i)
                {
                    var err = _bindingList[i] as ErrorRubrique;

                    // Match by reference (NOT equal operator) to find the same rubric
                    if (err != null && err.Rubrique == rub)
                        return i;
                }
                return -1;
            }
        }

        /// <summary>
        /// Apply the filter to the BindingList<ErrorBase>
        /// </summary>
        /// <param name="filter">The error filter</param>
        public void SetFilter(ErrorFilter filter)
        {
            // Copies the filter, so later edits to the caller's object have no effect. It then
            // drains the queues and rebinds every stored owner under the new filter.
            using (OptimizedLock.AcquireWriterLock())
            {
                _filter = new ErrorFilter(filter);
                Rebind();
                foreach (SousGroupe ssgrp in _ssgrpErrors.Keys)
                    Rebind(ssgrp);
                foreach (Rubrique rub in _rubErrors.Keys)
                    Rebind(rub);

                OnEndUpdate();
            }
        }

        /// <summary>
        /// Stores the subgroup's own Errors list, not a copy, replacing the previous one. The owner
        /// is queued even when nothing changed, so the next Rebind syncs the list.
        /// </summary>
        internal void Refresh(SousGroupe ssgrp)
        {
            using (OptimizedLock.AcquireWriterLock())
            {
                var errs = ssgrp.Errors;
                if (errs != null && errs.Count > 0)
                {
                    if (!_ssgrpErrors.ContainsKey(ssgrp))
                        _ssgrpErrors.Add(ssgrp, errs);
                    else
                        _ssgrpErrors[ssgrp] = errs;
                }
                else
                    _ssgrpErrors.Remove(ssgrp);

                if (!_rebindSousGroupes.ContainsKey(ssgrp))
                    _rebindSousGroupes.Add(ssgrp, null);
            }
        }

        /// <summary>
        /// Same as the subgroup overload, for a single rubric.
        /// </summary>
        internal void Refresh(Rubrique rub)
        {
            using (OptimizedLock.AcquireWriterLock())
            {
                var errs = rub.Errors;
                if (errs != null && errs.Count > 0)
                {
                    if (!_rubErrors.ContainsKey(rub))
                        _rubErrors.Add(rub, errs);
                    else
                        _rubErrors[rub] = errs;
                }
                else
                    _rubErrors.Remove(rub);

                if (!_rebindRubrique.ContainsKey(rub))
                    _rebindRubrique.Add(rub, null);
            }
        }

        /// <summary>
        /// Drops the stored errors but queues the rubric, so the next Rebind removes its entries
        /// from the list.
        /// </summary>
        internal void Delete(Rubrique rub)
        {
            using (OptimizedLock.AcquireWriterLock())
            {
                _rubErrors.Remove(rub);
                if (!_rebindRubrique.ContainsKey(rub))
                    _rebindRubrique.Add(rub, null);
            }
        }

        internal void Delete(SousGroupe ssgrp)
        {
            using (OptimizedLock.AcquireWriterLock())
            {
                _ssgrpErrors.Remove(ssgrp);
                if (!_rebindSousGroupes.ContainsKey(ssgrp))
                    _rebindSousGroupes.Add(ssgrp, null);
            }
        }

        private bool HasListError(IEnumerable<ErrorBase> list)
        {
            foreach (var err in list)
            {
                switch (err.ErrorType)
               {
                   case MessageType.ErrorFPOC:
                   case MessageType.Error:
                       return true;
               }
            }
            return false;
        }

        /// <summary>
        /// Null passes through as null. Without a filter, a full copy is returned. With a filter,
        /// errors are gathered by type order (Error, ErrorFPOC, Warning, and so on), then by tool
        /// order, with tool names matched case-insensitively; errors from unlisted tools, and all
        /// errors when Tools is empty, are dropped. With MergeRubrics, the first match returns at
        /// once. For example, a Warning from tool A and an Error from tool B, with Tools [A, B],
        /// keep only the Error. The result is always a new list, so Rebind can remove from it.
        /// </summary>
        private IList<ErrorBase> FilteredList(IList<ErrorBase> list)
        {
            if (list == null)
                return null;

            List<ErrorBase> result;
            if (_filter == null) // No filter : every error is OK
                result = new List<ErrorBase>(list);
            else
            {
                result = new List<ErrorBase>();
                foreach (MessageType type in new MessageType[] { 
                                                    MessageType.Error, MessageType.ErrorFPOC, 
                                                    MessageType.Warning, MessageType.WarningFPOC,
                                                    MessageType.Information, MessageType.InformationFPOC })
                    foreach (string tool in _filter.Tools)
                        foreach (ErrorBase err in list)
                            if (err.ErrorType == type && err.Tool.Equals(tool, StringComparison.InvariantCultureIgnoreCase))
                            {
                                result.Add(err);
                                if (_filter.MergeRubrics) // MergeRubrics : one error per rubric max
                                    return result;
                            }
            }

            result.Sort();
            return result;
        }


        /// <summary>
        /// Collects the positions of rub's current entries and stops at the first other rubric's
        /// entry after a match. It then diffs them against the stored errors, or against null when
        /// the rubric has none.
        /// </summary>
        private void Rebind(Rubrique rub)
        {
            IList<ErrorBase> errs;
            if (!_rubErrors.TryGetValue(rub, out errs))
                errs = null;

            IDictionary<ErrorBase, int> indexes = new Dictionary<ErrorBase, int>();

            for (int i = 0; i < _bindingList.Count; ++i)
            {
                var err = _bindingList[i] as ErrorRubrique;

                // Match by reference (NOT equal operator) to find the same rubric
                if (err != null)
                {
                    if (err.Rubrique == rub)
                        indexes.Add(err, i);
                    else if (indexes.Count > 0)
                        break;
                }
            }
            Rebind(indexes, errs);
        }

        /// <summary>
        /// Same scan as the rubric overload, over ErrorSousGroupe entries.
        /// </summary>
        private void Rebind(SousGroupe ssgrp)
        {
            IList<ErrorBase> errs;
            if (!_ssgrpErrors.TryGetValue(ssgrp, out errs))
                errs = null;

            IDictionary<ErrorBase, int> indexes = new Dictionary<ErrorBase, int>();

            for (int i = 0; i < _bindingList.Count; ++i)
            {
                var err = _bindingList[i] as ErrorSousGroupe;

                if (err != null)
                {
                    if (err.SousGroupe == ssgrp)
                        indexes.Add(err, i);
                    else if (indexes.Count > 0)
                        break;
                }

            }

            Rebind(indexes, errs);
        }


        /// <summary>
        /// Old entries missing from the new filtered list are removed, using Contains, which relies
        /// on Equals. Entries still present are taken out of the new list, so only errors that are
        /// really new get inserted. The stored indexes are not used, because Remove searches for
        /// the item.
        /// </summary>
        private void Rebind(IDictionary<ErrorBase, int> oldErrors, IList<ErrorBase> newErrors)
        {
            newErrors = FilteredList(newErrors);

            foreach (var oldErr in oldErrors)
                if (newErrors == null || !newErrors.Contains(oldErr.Key))
                {
                    OnBeginUpdate();
                    _bindingList.Remove(oldErr.Key);
                }
                else
                    newErrors.Remove(oldErr.Key);

            if (newErrors != null)
                foreach (var err in newErrors)
                {
                    int index;
                    
                    // Inserts before the first entry that compares greater than or equal, keeping
                    // the list sorted. With [a, c] and a < b < c, b goes in at index 1. Each
                    // insert is a linear scan.
                    for (index = 0; index < _bindingList.Count; ++index)
                        if (_bindingList[index].CompareTo(err) >= 0)
                            break;

                    OnBeginUpdate();
                    _bindingList.Insert(index, err);
                }
        }

        #endregion

        /// <summary>
        /// Valeurs des filtres applicables pour la binding List
        /// </summary>
        public class ErrorFilter
        {
            #region Members
            private bool _mergeRubrics;

            private List<string> _tools;
            #endregion

            #region Constructors
            /// <summary>
            /// A default filter merges rubrics and lists no tools, so applying it shows no errors
            /// until tools are added.
            /// </summary>
            public ErrorFilter()
            {
                _mergeRubrics = true;
                _tools = new List<string>();
            }

            /// <summary>
            /// The tool list is copied, so the stored filter does not share the caller's list.
            /// </summary>
            public ErrorFilter(ErrorFilter other)
            {
                _mergeRubrics = other._mergeRubrics;
                _tools = new List<string>(other._tools);
            }

            #endregion

            #region Properties
            /// <summary>
            /// Don't add the errors for a single rubric more than once
            /// </summary>
            public bool MergeRubrics
            {
                get { return _mergeRubrics; }
                set { _mergeRubrics = value; }
            }

            /// <summary>
            /// Include error messages from these tools in the ErrorList
            /// </summary>
            public List<string> Tools
            {
                get { return _tools; }
                set { _tools = value; }
            }
            #endregion
        }
    }
}
