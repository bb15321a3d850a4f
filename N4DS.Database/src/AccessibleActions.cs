namespace N4DS.Database {
    /// <summary>
    /// Accessible actions information for a specific element
    /// </summary>
    public class AccessibleActions {

        /// <summary>
        /// Sous-groupe the the accessible actions window is representing
        /// </summary>
        public SousGroupe SousGroupe {
            get { return sousGroupe; }
            set { sousGroupe = value; }
        }

        /// <summary>
        /// Flag indicating if the sous-groupe may be deleted or not
        /// </summary>
        public bool CanBeDeleted {
            get { return canBeDeleted; }
            set { canBeDeleted = value; }
        }

        /// <summary>
        /// Flag indicating if the sous-groupe may be duplicated or not
        /// </summary>
        public bool CanBeDuplicated {
            get { return canBeDuplicated; }
            set { canBeDuplicated = value; }
        }

        /// <summary>
        /// Flag indicating if the sous-groupe may have other sous-groupe or not
        /// </summary>
        public bool CanAddSousGroupe {
            get { return addableSousGroupeList != null && addableSousGroupeList.Count > 0; }
        }

        /// <summary>
        /// List of accessible actions through Fichier.AddSousGroupe method
        /// </summary>
        public System.Collections.Generic.ICollection<AddableSousGroupe> AddableSousGroupeList {
            get { return addableSousGroupeList; }
            internal set { addableSousGroupeList = value; }
        }

        /// <summary>
        /// Delete the current sous-groupe
        /// </summary>
        public void Delete() {
            if (canBeDeleted) {
                sousGroupe.Delete();
            }
        }

        /// <summary>
        /// Duplicate the current sous-groupe
        /// </summary>
        public void Duplicate() {
            if (canBeDuplicated) {
                sousGroupe.Duplicate();
            }
        }

        private SousGroupe sousGroupe;
        private bool canBeDeleted;
        private bool canBeDuplicated;
        private System.Collections.Generic.ICollection<AddableSousGroupe> addableSousGroupeList;
    }
}
