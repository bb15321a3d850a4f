/*
 * Records the corrections made to one declaration and, on commit, saves the declaration and writes
 * those corrections to a CSV log beside it. Add appends actions in order and calls the ActionAdded
 * callback. Commit backs up the file, saves it, and writes the log only if the save succeeds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FixDSN_Maladie_doublee.Entities;

namespace FixDSN_Maladie_doublee.Engine
{
    public class FixLog : IEnumerable<FixLogAction>
    {
        public delegate void ActionAdd(FixLogAction action);

        public ActionAdd ActionAdded;


        /// <summary>
        /// True when at least one recorded action needs committing; an empty log gives false.
        /// </summary>
        public bool NeedCommit => _actions.Where(a => a.NeedCommit).Any();

        private Declaration Target { get; }

        private string TargetPathName => Target.PathName;

        private readonly List<FixLogAction> _actions = new List<FixLogAction>();

        public FixLog(Declaration target)
        {
            Target = target;
        }

        public void Add(FixLogAction action)
        {
            // Null actions are dropped before they reach the list or the callback.
            if (action == null) return;
            _actions.Add(action);
            // Runs after the append, so a handler that enumerates the log already sees the new
            // action.
            if (ActionAdded != null) ActionAdded(action);
        }

        public string Commit()
        {
            // The backup extension and the log file name share this one timestamp, so the two
            // files can be matched.
            var now = String.Format("Fix{0:yyyyMMdd+HHmmss}", DateTime.Now);

            // The backup replaces the file's extension and overwrites any existing copy. It stays
            // on disk even if the save below fails.
            File.Copy(TargetPathName, Path.ChangeExtension(TargetPathName, "neodesebp_backup_" + now), true);
            
            if (Target.Save(TargetPathName))
            {
                // The log is written in Windows-1252, one line per action in insertion order.
                var pathNameLog = Path.Combine(Path.GetDirectoryName(TargetPathName), Path.GetFileNameWithoutExtension(TargetPathName) + "_" + now + ".csv");

                using (var fs = File.Create(pathNameLog))
                    using (var txt = new StreamWriter(fs, System.Text.Encoding.GetEncoding("Windows-1252")))
                        foreach (var action in _actions)
                            txt.WriteLine(action);    

                return pathNameLog;
            }

            // Null tells the caller that the save failed and no log was written.
            return null;
        }

        public IEnumerator<FixLogAction> GetEnumerator()
        {
            return _actions.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _actions.GetEnumerator();
        }
    }
}
