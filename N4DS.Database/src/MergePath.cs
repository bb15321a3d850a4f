using System;
using System.Collections.Generic;

namespace N4DS.Database {
    /// <summary>
    /// Path of a subgroup from the Fichier root
    /// </summary>
    public class MergePath : IEquatable<MergePath> {

        /// <summary>
        /// Keys that tells if two subgroup are the same or not
        /// </summary>
        private IList<MergeKey> _Keys;

        /// <summary>
        /// Default contructor
        /// </summary>
        public MergePath() {
            _Keys = new List<MergeKey>();
        }

        /// <summary>
        /// Construstor with initial key
        /// </summary>
        public MergePath(MergeKey key)
            : this() {
            _Keys.Add(key);
        }

        /// <summary>
        /// Construstor from a parent path and an additional key
        /// </summary>
        public MergePath(MergePath path, MergeKey key) {
            _Keys = new List<MergeKey>(path._Keys);
            _Keys.Add(key);
        }

        #region IEquatable<MergePath> Membres

        /// <summary>
        /// Test if two Path matches the same file/instance
        /// </summary>
        public bool Equals(MergePath other) {
            if (_Keys.Count != other._Keys.Count) {
                /// Si le nombre de rubriques clé est différent, il est impossible de comparer les deux clés
                /// => Impossible de dire si les deux chemins correspondent au même SousGroupe
                return false;
            }

            /// Pour chaque clé on vérifie que la clé est identique
            for (int i = 0; i < _Keys.Count; ++i) {
                if (!_Keys[i].Equals(other._Keys[i])) {
                    return false;
                }
            }

            return true;
        }

        #endregion

        /// <summary>
        /// Hash code of the path
        /// </summary>
        public override int GetHashCode() {
            int code = 0;

            foreach (MergeKey key in _Keys) {
                code += key.GetHashCode();
            }

            return code;
        }

        public override string ToString() {
            return string.Join("/", _Keys);
        }
    }
}
