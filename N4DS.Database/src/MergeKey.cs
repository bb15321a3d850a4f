using System;
using System.Collections.Generic;

namespace N4DS.Database {
    /// <summary>
    /// Field which tells which sous-group is the same in an other Fichier
    /// </summary>
    public class MergeKey : IEquatable<MergeKey> {

        private List<IComparable> _fields;

        public MergeKey(string code) {
            _fields = new List<IComparable>(new IComparable[] { code });
        }

        public void AddItem(IComparable item) {
            _fields.Add(item);
        }

        #region IEquatable<MergeKey> Membres

        public bool Equals(MergeKey other) {

            /// Test iif on compare un MergeKey au même MergeKey ...
            if (object.ReferenceEquals(other, this)) {
                return true;
            }

            if (this._fields.Count != other._fields.Count) {
                return false;
            }

            for(int i = 0; i < this._fields.Count; ++i) {
                // On prend chaque valeur de la clé
                // ET à condition que les deux valeurs soient diffèrentes de chaîne vide ...
                // donc c-a-d qui ne sont pas des clés joker
                if (!String.IsNullOrEmpty(this._fields[i].ToString())
                    && !String.IsNullOrEmpty(other._fields[i].ToString())
                    && this._fields[i].CompareTo(other._fields[i]) != 0) {
                    /// .. on reste au début de la boucle si la différence de valeurs de clé n'existe pas.. sinon sortie de la boucle
                    return false;
                }
            }
            return true;
        }

        #endregion

        /// <summary>
        /// Hashcode of the key: empty fields match any value, so only the group code and the
        /// number of fields are hashed.
        /// </summary>
        public override int GetHashCode() {
            return this._fields[0].ToString().GetHashCode() ^ this._fields.Count;
        }


        /// <summary>
        /// String representation of the key
        /// </summary>
        public override string ToString() {
            return string.Format("[{0}]", string.Join(",", this._fields));
        }
    }
}
