/*
 * Holds the contribution bases of one Bulletin, building each one through AddDSNMonth together
 * with its parent, and offers contract-number housekeeping and lookups by key.
 */
using FixDSN_Maladie_doublee.XSchema;
using System;
using System.Linq;

namespace FixDSN_Maladie_doublee.Entities
{
    public class BaseAssujettieCollection : ChildEntityCollection<Bulletin, BaseAssujettie, XSchema.XBaseAssujettie>
    {
        #region Properties

        public string CommonContrat
        {
            get
            {
                // Returns the TargetContrat shared by every base, or null when they differ or the
                // collection is empty; "C1","C1" gives "C1" while "C1","C2" gives null. The
                // comparison here is case-sensitive.
                string commonContrat = null;

                foreach (var BaseAssujettie in this)
                {
                    if (commonContrat == null)
                        commonContrat = BaseAssujettie.TargetContrat;
                    else if (commonContrat != BaseAssujettie.TargetContrat)
                        return null;
                }
                return commonContrat;
            }
        }

        #endregion

        internal BaseAssujettieCollection()
        { }

        protected override BaseAssujettie AllocEntity(Bulletin s, XSchema.XBaseAssujettie xml)
        {
            return new BaseAssujettie(s, xml);
        }

        internal void ForceTargetContrats()
        {
            foreach (var BaseAssujettie in this)
            {
                BaseAssujettie.Contrat = BaseAssujettie.TargetContrat;
            }
        }

        internal void RemoveNumerosContrats()
        {
            foreach (var BaseAssujettie in this)
            {
                BaseAssujettie.Contrat = null;
            }
        }

        public BaseAssujettie FindMatching(BaseAssujettie source, decimal montant)
        {
            // A base matches when it has the same key as the source's LastDSNXml and an equal
            // Montant. The first hit wins, and null means no match.
            return this.Where(entity => entity.IsMatching(source.LastDSNXml, montant)).FirstOrDefault();
        }

        public BaseAssujettie FindMatching(string contrat, string code, DateTime? begin, DateTime? end)
        {
            return this.Where(entity => entity.IsMatching(code, contrat, begin, end)).FirstOrDefault();
        }


    }
}
