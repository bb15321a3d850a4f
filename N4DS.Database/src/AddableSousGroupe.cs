namespace N4DS.Database
{
    /// <summary>
    /// Encapsulates a sousgroupe that can be added to an existing sousgroup
    /// </summary>
    public class AddableSousGroupe
    {
        #region Members
        private N4DS.Norme.SousGroupe sousGroupeDesc;
        
        private SousGroupe parentSousGroupe;
        #endregion
        #region Constructors

        /// <summary>
        /// Sets member data
        /// </summary>
        /// <param name="desc">The standard sousgroupe description</param>
        /// <param name="parent">The parent sousgroupe</param>
        public AddableSousGroupe(N4DS.Norme.SousGroupe desc, SousGroupe parent)
        {
            parentSousGroupe = parent;
            sousGroupeDesc = desc;
        }

        #endregion
        #region Properties

        /// <summary>
        /// The parent sousgroupe
        /// </summary>
        public SousGroupe ParentSousGroupe
        {
            get { return parentSousGroupe; }
            set { parentSousGroupe = value; }
        }


        /// <summary>
        /// The sousgroupe code
        /// </summary>
        public string Code
        {
            get { return sousGroupeDesc.Code; }
        }

        /// <summary>
        /// The sousgroupe description
        /// </summary>
        public string DisplayName
        {
            get { return sousGroupeDesc.DisplayNameWhenEmpty; }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Adds the sousgroupe to the parent.
        /// </summary>
        public void Process()
        {
            parentSousGroupe.AddSousGroupe(Code);
        }
        #endregion
    }
}
