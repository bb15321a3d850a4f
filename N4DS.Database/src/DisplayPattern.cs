using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;

namespace N4DS.Database {
    /// <summary>
    /// Display pattern of a Sous-groupe
    /// </summary>
    public class DisplayPattern {

        /// <summary>
        /// The pattern that will be used to display especific sous-groupes instance
        /// </summary>
        public string Pattern {
            get { return pattern; }
            set { pattern = value; }
        }

        private string pattern = string.Empty;

        /// <summary>
        /// Constructor
        /// </summary>
        public DisplayPattern(string pattern) {
            this.pattern = pattern;
        }

        /// <summary>
        /// Get the description string where fields are replaced with their values
        /// </summary>
        /// <param name="igetvalue">Object responsible for getting the values from fields (rubrique, mapping)</param>
        /// <returns>String generated from the pattern</returns>
        public string GetDisplayString(IGetValue<string, string> igetvalue) {
            /// Recherche d'une balise d'affichage de rubriques (commencant par $)
            string searchPos = pattern;
            string description = pattern;

            if (pattern == null) {
                return string.Empty;
            }

            if (pattern.IndexOf('$') == -1) {
                return pattern.Trim();
            }

            /// On ajoute tous les candidats de la description générée
            List<string> list = new List<string>();
            while (searchPos.IndexOf('$') != -1) {
                if (searchPos.IndexOf('*', searchPos.IndexOf('$')) != -1) {
                    list.Add(searchPos.Substring(searchPos.IndexOf('$'), searchPos.IndexOf('*', searchPos.IndexOf('$')) - searchPos.IndexOf('$') + 1));
                    searchPos = searchPos.Substring(searchPos.IndexOf('*', searchPos.IndexOf('$')) + 1);
                } else {
                     searchPos = searchPos.Substring(searchPos.IndexOf('$') + 1);
                }
            }

            /// On remplace les champs par leur valeur
            bool spaceOnly = true;
            if (igetvalue != null) {
                foreach (string field in list) {
                    string candidate = field.Trim(new char[] { '$', '*', ' ', '\t' });

                    if (!string.IsNullOrEmpty(candidate)) {
                        ISet<string> forbiden = new HashSet<string>(StringComparer.CurrentCultureIgnoreCase);
                        string rubriqueCode = candidate;

                        /// Optionnal constraints which describe values that should not be used (candidate rest on parsing to the end whereas forbidden topic is optionnal)
                        Regex regexRestrictions = new Regex(@"\[([^]]*)\]\s*(.*)");
                        Match match = regexRestrictions.Match(candidate);

                        if (match.Success) {
                            rubriqueCode = match.Groups[2].Value;
                            string[] restrictions = match.Groups[1].Value.Split(new char[] { ',' });

                            foreach (string restriction in restrictions) {
                                string restr = restriction.Trim();
                                if (!string.IsNullOrEmpty(restr) && restr[0] == '-') {
                                    string noNoter = restr.Substring(1).Trim(new char[] { '\"', '\'', ' ', '\t' });

                                    // add to the forbidden list
                                    if (!string.IsNullOrEmpty(noNoter)) {
                                        forbiden.Add(noNoter);
                                    }
                                }
                            }
                        }

                        string value = igetvalue.Get(rubriqueCode);
                        if (!string.IsNullOrEmpty(value) && !forbiden.Contains(value)) {
                            description = description.Replace(field, value);
                            spaceOnly = false;
                        } else {
                            description = description.Replace(field, string.Empty);
                        }
                    }
                }
            }

            if (spaceOnly) {
                return string.Empty;
            }

            return description.Trim();
        }


        /// <summary>
        /// Get the list of field codes contained in the indicated pattern
        /// </summary>
        public static System.Collections.Generic.List<string> GetRubriquesInPattern(string pattern) {
            // Recherche d'une balise d'affichage de rubriques (commencant par $)
            System.Collections.Generic.List<string> candidates = new System.Collections.Generic.List<string>();
            if (pattern == null) {
                return candidates;
            }

            string searchPos = pattern;
            while (searchPos.IndexOf('$') != -1) {
                if (searchPos.IndexOf('*', searchPos.IndexOf('$')) != -1) {
                    candidates.Add(searchPos.Substring(searchPos.IndexOf('$') + 1, searchPos.IndexOf('*', searchPos.IndexOf('$')) - searchPos.IndexOf('$') - 1));
                    searchPos = searchPos.Substring(searchPos.IndexOf('*', searchPos.IndexOf('$')) + 1);
                } else {
                    searchPos = searchPos.Substring(searchPos.IndexOf('$') + 1);
                }
            }

            return candidates;
        }
    }
}
