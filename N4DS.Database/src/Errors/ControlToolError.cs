/*
 * Collects control-tool errors keyed by the Rubrique or SousGroupe they concern, with each key
 * mapping to a list of error entries. The string overloads wrap the message in a ControlToolError
 * (severity Error when none is given) and pass it to the two core Add methods, which build the
 * entry and append it to that key's list. GetErrors reads one key's list back, MergeErrors folds
 * another collection into this one, and HasErrors reports whether either map holds any key.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace N4DS.Database.Errors
{
    public class ControlToolsErrors
    {
        public void Add(N4DS.Norme.ControlToolDescription tool, N4DS.Database.Rubrique rub, string anomalie)
        {
            Add(tool, rub, anomalie, MessageType.Error);
        }
        public void Add(N4DS.Norme.ControlToolDescription tool, N4DS.Database.Rubrique rub, string anomalie, MessageType severity)
        {
            this.Add(tool, rub, new ControlToolError { Severity = severity, Message = anomalie });
        }

        public void Add(N4DS.Norme.ControlToolDescription tool, N4DS.Database.SousGroupe grp, string anomalie)
        {
            Add(tool, grp, anomalie, MessageType.Error) ;
        }
        public void Add(N4DS.Norme.ControlToolDescription tool, N4DS.Database.SousGroupe grp, string anomalie, MessageType severity)
        {
            this.Add(tool, grp, new ControlToolError { Severity = severity, Message = anomalie });
        }
        public void Add(N4DS.Norme.ControlToolDescription tool, N4DS.Database.SousGroupe grp, ControlToolError anomalie)
        {
            // The list is created on the first error for a group and appended to after that, so
            // duplicates of the same message are kept.
            ErrorSousGroupeControlTool err = new ErrorSousGroupeControlTool(tool, grp, anomalie);
            if (!grpToErrs.ContainsKey(grp))
                grpToErrs.Add(grp, new List<ErrorSousGroupeControlTool> { err });
            else
                grpToErrs[grp].Add(err);
        }
        /// <summary>
        /// Same add-or-append pattern as the group overload, applied to the rubrique map.
        /// </summary>
        public void Add(N4DS.Norme.ControlToolDescription tool, N4DS.Database.Rubrique rub, ControlToolError anomalie)
        {
            ErrorRubriqueControlTool err = new ErrorRubriqueControlTool(tool, rub, anomalie);
            if (!rubToErrs.ContainsKey(rub))
                rubToErrs.Add(rub, new List<ErrorRubriqueControlTool> { err });
            else
                rubToErrs[rub].Add(err);
        }

        /// <summary>
        /// Returns null, not an empty sequence, when the group has no errors, so callers must check
        /// for null. Otherwise it hands back the stored list itself.
        /// </summary>
        public IEnumerable<ErrorSousGroupeControlTool> GetErrors(N4DS.Database.SousGroupe ssgrp)
        {
            if (grpToErrs.ContainsKey(ssgrp))
                return grpToErrs[ssgrp];
            return null;
        }

        public IEnumerable<ErrorRubriqueControlTool> GetErrors(N4DS.Database.Rubrique rub)
        {
            if (rubToErrs.ContainsKey(rub) )
                return rubToErrs[rub];

            return null;
        }

        public bool HasErrors
        {
            // Entries are never removed from either map, so any key that was added counts, even if
            // its list were later emptied.
            get { return rubToErrs.Count > 0 || grpToErrs.Count > 0; }
        }

        Dictionary<Database.Rubrique, List<ErrorRubriqueControlTool>> rubToErrs= new Dictionary<Database.Rubrique,List<ErrorRubriqueControlTool>>();
        Dictionary<Database.SousGroupe, List<ErrorSousGroupeControlTool>> grpToErrs= new Dictionary<Database.SousGroupe,List<ErrorSousGroupeControlTool>>();

        /// <summary>
        /// A key missing here takes the other collection's list object itself, so later Adds
        /// through either collection reach the same list. For a key already present, the incoming
        /// errors are appended only when niveau is 1. For example, if both hold R with 2 and 3
        /// errors, niveau 1 gives 5 and any other niveau keeps 2.
        /// </summary>
        public void MergeErrors(ControlToolsErrors errorsToAdd, int niveau)
        {
            try
            {
                foreach (KeyValuePair<Database.Rubrique, List<ErrorRubriqueControlTool>> kvp in errorsToAdd.rubToErrs)
                {
                    if (!rubToErrs.ContainsKey(kvp.Key))
                        rubToErrs.Add(kvp.Key, kvp.Value);
                    else
                        if (niveau == 1)
                            rubToErrs[kvp.Key].AddRange(kvp.Value);
                }
                foreach (KeyValuePair<Database.SousGroupe, List<ErrorSousGroupeControlTool>> kvp in errorsToAdd.grpToErrs)
                {
                    if (!grpToErrs.ContainsKey(kvp.Key))
                        grpToErrs.Add(kvp.Key, kvp.Value);
                    else
                        if (niveau == 1)
                            grpToErrs[kvp.Key].AddRange(kvp.Value);
                }
            }
            catch
            { }
        }

        public void Reverse()
        {
            // This rebuilds only the rubrique map, in reverse enumeration order. The group map is
            // left unchanged.
            if (rubToErrs != null && rubToErrs.Count > 0)
                rubToErrs = rubToErrs.Reverse().ToDictionary(kvp => kvp.Key, kvp => kvp.Value);
        }
    }
}

namespace N4DS.Database
{
    /// <summary>
    /// A single message with its severity, which each error entry carries.
    /// </summary>
    public class ControlToolError
    {
        public MessageType Severity { get; set; }

        public string Message { get; set; }
    }
}
