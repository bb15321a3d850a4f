using System.Collections.Generic;
using System.Text;

namespace Tools
{
    /// <summary>
    /// A class to manage dialog boxes' file filters.
    /// </summary>
    public class FileFilter
    {
        private bool _everyCompatible = false;

        private Dictionary<string, string> _singleFilters =
            new Dictionary<string, string>();
        private bool _everyFile = true;

        private bool _showPatterns = true;

        /// <summary>
        /// An empty filter
        /// </summary>
        public FileFilter ()
        {

        }

        /// <summary>
        /// A filter with exactly one choice
        /// </summary>
        /// <param name="name">the name of the filter</param>
        /// <param name="pattern">the pattern used for the name</param>
        public FileFilter (string name, string pattern)
        {
            this.Add (name, pattern);
        }

        /// <summary>
        /// A copy of another filter
        /// </summary>
        public FileFilter (FileFilter other)
        {
            this._everyFile = other._everyFile;
            this._everyCompatible = other._everyCompatible;
            this._showPatterns = other._showPatterns;
            this.Add (other);
        }

        /// <summary>
        /// If true, include a choice of «all files» 
        /// </summary>
        public bool EveryFile { get => this._everyFile; set => this._everyFile = value; }
        /// <summary>
        /// If true, include a choice of «all compatible files»
        /// </summary>
        public bool EveryCompatible { get => this._everyCompatible; set => this._everyCompatible = value; }
        /// <summary>
        /// If true, displays the patterns
        /// </summary>
        public bool ShowPatterns { get => this._showPatterns; set => this._showPatterns = value; }

        /// <summary>
        /// Returns the internal string used by the system services
        /// </summary>
        public string Filter
        {
            get
            {
                StringBuilder result = new StringBuilder ();

                List<string> exts = new List<string> ();
                foreach (KeyValuePair<string, string> item in this._singleFilters)
                {
                    AddFilter (result, exts, item.Key, item.Value);
                }

                if (EveryFile)
                {
                    AddFilter (result, null, Properties.Resources.EveryFile, "*.*");
                }

                if (EveryCompatible)
                {
                    StringBuilder compatibles = new StringBuilder ();
                    compatibles.Append (Properties.Resources.EveryCompatible);
                    compatibles.Append ('|');
                    bool firstExtension = true;

                    foreach (string ext in exts)
                    {
                        if (firstExtension)
                        {
                            firstExtension = false;
                        }
                        else
                        {
                            compatibles.Append (';');
                        }

                        compatibles.Append (ext);
                    }

                    return compatibles.ToString () + '|' + result.ToString ();
                }
                else
                {
                    return result.ToString ();
                }
            }
        }

        /// <summary>
        /// Adds a choice
        /// </summary>
        /// <param name="name">the name of the filter</param>
        /// <param name="pattern">the pattern used for the name</param>
        ///
        /// <remarks>Throws a NotImplementedException when a filter is added with the same name 
        /// and a differing pattern</remarks>
        public void Add (string name, string pattern)
        {
            if (this._singleFilters.ContainsKey (name))
            {
                if (this._singleFilters[name] != pattern)
                {
                    throw new System.NotImplementedException ("Plusieurs extensions pour le même nom de filtre");
                }
            }
            else
            {
                this._singleFilters.Add (name, pattern);
            }
        }

        /// <summary>
        /// Adds the other filter to this one.
        /// </summary>
        /// <param name="other">One chosen filter</param>
        public void Add (FileFilter other)
        {
            foreach (KeyValuePair<string, string> item in other._singleFilters)
            {
                this.Add (item.Key, item.Value);
            }
        }

        /// <summary>
        /// Determines if the given pathname meets the condition of the filter.
        /// </summary>
        public bool IsAccepted (string pathname)
        {
            if (EveryFile)
            {
                return true;
            }

            string name = System.IO.Path.GetFileName (pathname);
            foreach (KeyValuePair<string, string> pair in this._singleFilters)
            {
                foreach (string sub in pair.Value.Split (';'))
                {
                    string pat = sub.Replace (".", "\\.").Replace ("*", ".*").Replace ("?", ".");
                    System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex ("^" + pat + "$");
                    if (reg.Match (name).Success)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        private void AddFilter (StringBuilder result, List<string> exts, string name, string pattern)
        {
            if (result.Length > 0)
            {
                result.Append ('|');
            }

            result.Append (this.Description (name, pattern));
            result.Append ('|');
            result.Append (pattern);
            if (exts != null && !exts.Contains (pattern))
            {
                exts.Add (pattern);
            }
        }

        private string Description (string name, string pattern)
        {
            if (this.ShowPatterns)
            {
                return name + " (" + pattern + ')';
            }
            else
            {
                return name;
            }
        }

        /// <summary>
        /// Returns the internal string.
        /// </summary>
        /// <returns>the result or Filter.</returns>
        public override string ToString ()
        {
            return this.Filter;
        }
    }
}
