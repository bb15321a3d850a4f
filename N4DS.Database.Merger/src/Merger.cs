/*
 * Merges several Fichier objects of one norme into a single Fichier by fusing matching subgroups
 * level by level and combining their rubriques. Merger pools the top-level subgroups of each added
 * file in one NodeMerger; Run builds an empty file, takes the fused roots, then clones, sorts and
 * calculates the result while reporting progress. Start performs Run on a background thread and
 * hands the result to the OnMergeEnd callback. NodeMerger groups siblings by code at the root and
 * by each subgroup's MergeKey below, then recurses into the pooled children.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using N4DS.Norme.File;
using N4DS.Norme;
using System.IO;
using System.Threading;
using Tools;

namespace N4DS.Database.Merger
{
    public class Merger
    {
        private NormeFile _norme;
        private IProgression _progress;

        /// <summary>
        /// Pool of root subgroups from every Add call; nothing here clears it, so a second Run
        /// merges the same pool again.
        /// </summary>
        private NodeMerger _merger = new NodeMerger();

        /// <summary>
        /// The Fichier passed is whatever Run returned, so it is null when no root subgroup was
        /// added.
        /// </summary>
        public delegate void MergeEnd(Fichier db, Merger merger, IProgression progress);
        private MergeEnd _onMergeEnd;

        public Merger(NormeFile n)
        {
            _norme = n;
        }

        public N4DS.Norme.File.NormeFile Norme
        {
            get { return _norme; }
        }

        public IProgression Progress
        {
            get { return _progress; }
            set { _progress = value; }
        }

        public MergeEnd OnMergeEnd
        {
            get { return _onMergeEnd; }
            set { _onMergeEnd = value; }
        }

        protected void NotifyMergeEnd(Fichier db)
        {
            if (OnMergeEnd != null)
                OnMergeEnd(db, this, Progress);
        }

        /// <summary>
        /// Does nothing without a Progress; the int.MaxValue sentinel is replaced by the current
        /// MaxValue so callers can mark a bar as full.
        /// </summary>
        protected void RefreshProgression(String message, int value)
        {
            if (Progress != null)
            {
                if (value == int.MaxValue)
                    value = Progress.MaxValue;
                Progress.RefreshProgression(message, value);
            }
        }

        private void ThreadRun()
        {
            NotifyMergeEnd(Run());
        }

        public void AddRoot(SousGroupe grp)
        {
            _merger.Add(grp);
        }

        /// <summary>
        /// Throws when the file's Norme name differs from this merger's norme; otherwise each
        /// top-level subgroup becomes a separate root to merge.
        /// </summary>
        public void Add(Fichier file)
        {
            if (_norme.Nom != file.Norme)
                throw new InvalidOperationException();

            foreach (var grp in file.SafeSousGroupes)
                AddRoot(grp);
        }

        /// <summary>
        /// Progress uses a 4-step scale during merging and cloning, then is rescaled to the clone's
        /// rubric count for sorting and calculating, ending at that total.
        /// </summary>
        public Fichier Run()
        {
            if (_progress != null)
                _progress.MaxValue = 4;

            RefreshProgression(N4DS.Database.Merger.Properties.Resources.Merging, 0);
            var newFile = Fichier.CreateEmpty(Norme);
            // forceMerge is true only at this root call, so roots from different files fuse
            // whenever their codes match; null means there were no roots, and Run returns null
            // before any cloning.
            var fusedGrps = _merger.Run(newFile, null, true);
            if (fusedGrps == null)
                return null;
            foreach (var grp in fusedGrps)
                newFile.SousGroupes.Add(grp);

            RefreshProgression(N4DS.Database.Merger.Properties.Resources.Cloning, 0);
            var clonedBDS = newFile.CloneAs(Norme, new ErrorCollection());
            if (_progress != null)
                _progress.MaxValue = clonedBDS.TotalRubricCount;

            RefreshProgression(N4DS.Database.Merger.Properties.Resources.SortFile, 0);
            clonedBDS.Sort(Progress);
            RefreshProgression(N4DS.Database.Merger.Properties.Resources.Calculate, 0);
            clonedBDS.Calculate(Progress);
            RefreshProgression(N4DS.Database.Merger.Properties.Resources.Finished, clonedBDS.TotalRubricCount);
            return clonedBDS;
        }

        /// <summary>
        /// Marked as a background thread so it does not keep the process alive; OnMergeEnd is then
        /// called on this thread, not the caller's.
        /// </summary>
        public Thread Start()
        {
            Thread th = new Thread(ThreadRun);
            th.Name = "N4DS Merge";
            th.IsBackground = true;
            th.Start();
            return th;
        }
    }

    /// <summary>
    /// Holds the sibling subgroups to be fused at one level of the tree; a new instance is built
    /// for each level during recursion.
    /// </summary>
    internal class NodeMerger
    {
        private List<SousGroupe> _groupes = new List<SousGroupe>();

        public bool IsEmpty
        {
            get { return _groupes.Count == 0; }
        }

        public void Add(SousGroupe grp)
        {
            _groupes.Add(grp);
        }

        public void AddRange(IEnumerable<SousGroupe> grps)
        {
            _groupes.AddRange(grps);
        }

        /// <summary>
        /// Buckets groups by key, creates one new group per bucket under the file (root) or under
        /// parent, merges the bucket's rubriques into it, then recurses on all the bucket's
        /// children; returns null when nothing was added.
        /// </summary>
        public IEnumerable<SousGroupe> Run(Fichier file, SousGroupe parent, bool forceMerge)
        {
            Dictionary<MergeKey, List<SousGroupe>> mergedGrps = new Dictionary<MergeKey, List<SousGroupe>>();

            MergeKey grpKey;
            foreach (var grp in _groupes)
            {
                if (forceMerge)
                {
                    // Compare on code only, to merge subgroups that may start differently
                    grpKey = new MergeKey(grp.Code);
                }
                else
                {
                    grpKey = grp.MergeKey;
                }
                if (!mergedGrps.ContainsKey(grpKey))
                {
                    mergedGrps.Add(grpKey, new List<SousGroupe>() { grp });
                }
                else
                {
                    mergedGrps[grpKey].Add(grp);
                }
            }

            List<SousGroupe> rslts = new List<SousGroupe>(mergedGrps.Count);
            foreach (var process in mergedGrps.Values)
            {
                // The first group of the bucket supplies the structure of the new group.
                var first = process[0];
                SousGroupe newGrp;
                if (parent == null)
                    newGrp = SousGroupe.Create(file, first.Structure, false);
                else
                    newGrp = SousGroupe.Create(parent, first.Structure, false);
                newGrp.Rubriques = new List<Rubrique>();
                newGrp.SousGroupes = new List<SousGroupe>();
                rslts.Add(newGrp);

                NodeMerger sub = new NodeMerger();

                foreach (var grp in process)
                {
                    sub.AddRange(grp.SafeSousGroupes);

                    foreach (var rub in grp.SafeRubriques)
                    {
                        // Rubriques are matched by code within the new group. Examples: with
                        // values "" then "7", the result is 7; with "3" then "5", it stays 3
                        // unless MergeAction is Add.
                        Rubrique newRub = newGrp.Rubriques.Find(found => rub.Code == found.Code);
                        var newRubValue = rub.SafeValue;
                        if (newRub == null)
                        {
                            // Nothing exists? Adding!
                            newRub = Rubrique.Create(newGrp, rub.Structure);
                            newRub.SafeValue = newRubValue;
                            newGrp.Rubriques.Add(newRub);
                        }
                        else if (String.IsNullOrEmpty(newRub.SafeValue))
                        {
                            // Nothing existed? Set new value.
                            newRub.SafeValue = newRubValue;
                        }
                        else if (rub.Structure.MergeActionSpecified && rub.Structure.MergeAction == MergeAction.Add)
                        {
                            // Value already existed, we add the values
                            if (!string.IsNullOrEmpty(newRubValue))
                            {
                                // With MergeAction Add, Decimal values 10.5 and 2 give 12.5, and
                                // Integer values 4 and 6 give 10; other natures keep the value
                                // already stored.
                                switch (newRub.Structure.Nature.Value)
                                {
                                    case NatureType.Decimal:
                                        newRub.TypedValue = (decimal)newRub.TypedValue + (decimal)rub.TypedValue;
                                        break;
                                    case NatureType.Integer:
                                        newRub.TypedValue = (int)newRub.TypedValue + (int)rub.TypedValue;
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                    }
                }

                // Children of every group in the bucket are merged together with forceMerge false,
                // so at deeper levels they are keyed by MergeKey instead of code alone.
                if (!sub.IsEmpty)
                {
                    var subsGrp = sub.Run(file, newGrp, false);
                    if (sub != null)
                        newGrp.SousGroupes.AddRange(subsGrp);
                }
            }

            // Null instead of an empty list, which is the case Merger.Run checks for.
            return (rslts.Count != 0) ? rslts : null;
        }
    }
}
