/*
 * Marks a find result as either a sous-groupe alone or a rubrique together with its parent
 * sous-groupe; the find engine compares positions through Equals to detect its starting point.
 */
using N4DS.Database.Properties;

namespace N4DS.Database.Find
{
    /// <summary>
    /// Position where a rubrique or sous-groupe has been found
    /// </summary>
    public class Position : System.IEquatable<Position>
    {

        private SousGroupe _sousgroupe;
        private Rubrique _rubrique;

        public Position() {
        }

        public Position(SousGroupe ssgrp) {
            _sousgroupe = ssgrp;
        }

        public Position(Rubrique rub) {
            _rubrique = rub;
            // Recording the parent as well means a rubrique position equals only another position
            // for the same rubrique, never the bare position of its sous-groupe.
            _sousgroupe = rub.Parent;
        }


        /// <summary>
        /// Element parent, null for root
        /// </summary>
        public SousGroupe SousGroupe
        {
            get { return _sousgroupe; }
            set { _sousgroupe = value; }
        }


        /// <summary>
        /// Rubrique trouvée, null si sous-groupe
        /// </summary>
        public Rubrique Rubrique {
            get { return _rubrique; }
            set
            {
                _rubrique = value;
            }
        }

        public Position Clone() {
            // Shallow copy: the clone refers to the same sous-groupe and rubrique objects.
            return new Position() { SousGroupe = this.SousGroupe, Rubrique = this.Rubrique };
        }

        #region IEquatable<Position> Members

        public bool Equals(Position other) {
            // Compares both members by reference; other must not be null.
            return this.SousGroupe == other.SousGroupe  && this.Rubrique == other.Rubrique;
        }

        #endregion
    }
}
