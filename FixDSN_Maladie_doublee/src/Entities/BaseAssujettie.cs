/*
 * Wraps one contribution base of a pay slip whose XML can repeat across several DSN months. Scalar
 * fields are read from the inherited LastDSNXml, while the composant and cotisation collections
 * are built lazily by merging the entries of every month. Additions write new XML into the first
 * month and then drop the matching cache, so the next read rebuilds it from the XML. Adding a
 * cotisation also clears the owning Bulletin's cotisation caches, because the Bulletin builds its
 * arrays from these lists. The IsMatching overloads define the identity key used when months are
 * merged and when bases are searched.
 */
using FixDSN_Maladie_doublee.XSchema;
using System;
using System.Linq;

namespace FixDSN_Maladie_doublee.Entities
{
    public class BaseAssujettie : ChildEntity<Bulletin, XSchema.XBaseAssujettie>, IEquatable<BaseAssujettie>
    {
        #region Properties

        public Bulletin Bulletin => Parent;
        public Salarie Salarie => Bulletin.Salarie;

        /// <summary>
        /// Each of these reads null when LastDSNXml is null, so callers get no value rather than an
        /// exception.
        /// </summary>
        public string Code => LastDSNXml?.Code;
        public decimal? Montant => LastDSNXml?.Montant;
        public DateTime? DebutRattachement => LastDSNXml?.DebutRattachement;
        public DateTime? FinRattachement => LastDSNXml?.FinRattachement;

        public string TargetContrat => LastDSNXml?.TargetContrat;
        public string Contrat
        {
            get => LastDSNXml?.Contrat;
            // The setter writes into LastDSNXml and needs it to be set.
            set { LastDSNXml.Contrat = value; }
        }

        ComposantCollection _composants = null;
        public ComposantCollection Composants
        {
            get
            {
                // Built once on first read: each month's composant XML is merged through
                // AddDSNMonth, so an entry matching one already added joins that entity instead of
                // creating a duplicate. AddComposant resets the field to force a rebuild.
                if (_composants == null)
                {
                    _composants = new ComposantCollection();
                    foreach (var bulletin in _dsnMonthxmls)
                        _composants.AddDSNMonth(this, bulletin.Composants);
                }
                return _composants;
            }
        }

        CotisationCollection _cotisations = null;
        public CotisationCollection Cotisations
        {
            get
            {
                if (_cotisations == null)
                {
                    _cotisations = new CotisationCollection();
                    foreach (var bulletin in _dsnMonthxmls)
                        _cotisations.AddDSNMonth(this, bulletin.Cotisations);
                }
                return _cotisations;
            }
        }

        #endregion

        public BaseAssujettie(Bulletin bulletin, XSchema.XBaseAssujettie BaseAssujettie)
            : base(bulletin, BaseAssujettie)
        { }

        #region Cotisations

        public Cotisation AddCotisation(string code, string idOPS, decimal assiette, decimal? montant)
        {
            // Both this list and the Bulletin-wide caches are cleared, because the Bulletin builds
            // its cotisation arrays from these lists. The new XML goes into the first month, and
            // First throws when no month is held.
            _cotisations = null;
            Bulletin.ClearCotisations();
            var cotisation = _dsnMonthxmls.First().AddCotisation(); ;
            cotisation.Code = code;
            cotisation.IdOPS = idOPS;
            cotisation.Assiette = assiette;
            cotisation.Montant = montant;
            return new Cotisation(this, cotisation);
        }

        public Cotisation[] GetCotisations(string code)
        {
            // Code comparison ignores case, so "ab1" and "AB1" return the same entries.
            return Cotisations.Where(cotisation => string.Equals(cotisation.Code, code, StringComparison.InvariantCultureIgnoreCase)).ToArray();
        }

        public bool HasCotisation(string code, bool bNotZero = false)
        {
            // With bNotZero false, any cotisation with the code counts; with it true, only one
            // whose Montant differs from zero counts, so a single entry with Montant 0 gives
            // false.
            return GetCotisations(code).Any(c => bNotZero ? c.Montant != 0m : true);
        }

        public bool HasCotisation(string code, Func<Cotisation, bool> criteria)
        {
            return GetCotisations(code).Any(c => criteria(c));
        }

        public Cotisation FindMatchingCotisation(Cotisation sourceCotisation)
        {
            return Cotisations.FindMatching(sourceCotisation);
        }

        public Cotisation FindMatchingCotisation(Cotisation sourceCotisation, decimal assiette, decimal montant)
        {
            return Cotisations.FindMatching(sourceCotisation, assiette, montant);
        }

        #endregion

        #region Composants

        public Composant AddComposant(string type, decimal montant)
        {
            _composants = null;
            var composant = _dsnMonthxmls.First().AddComposant(); ;
            composant.Type = type;
            composant.Montant = montant;
            return new Composant(this, composant);
        }

        public Composant[] GetComposants(string code)
        {
            return Composants.Where(composant => string.Equals(composant.Type, code, StringComparison.InvariantCultureIgnoreCase)).ToArray();
        }

        public bool HasComposant(string code, bool bNotZero = false)
        {
            return GetComposants(code).Any(c => bNotZero ? c.Montant != 0m : true);
        }

        public Composant FindMatchingComposant(Composant sourceComposant)
        {
            return Composants.FindMatching(sourceComposant);
        }

        #endregion

        public override bool IsMatching(XSchema.XBaseAssujettie other)
        {
            // Identity key: target contract and code are compared case-insensitively, and the
            // attachment start and end dates exactly, with two nulls counting as equal.
            var result = string.Equals(TargetContrat, other.TargetContrat, StringComparison.InvariantCultureIgnoreCase) &&
                         string.Equals(Code, other.Code, StringComparison.InvariantCultureIgnoreCase) &&
                         DebutRattachement == other.DebutRattachement &&
                         FinRattachement == other.FinRattachement;

            return result;
        }

        public bool IsMatching(XSchema.XBaseAssujettie other, decimal montant)
        {
            return IsMatching(other) && Montant == montant;
        }

        /// <summary>
        /// Same key as above but built from raw values. The argument order is code then contrat,
        /// while BaseAssujettieCollection.FindMatching takes contrat first.
        /// </summary>
        public bool IsMatching(string code, string contrat, DateTime? begin, DateTime? end)
        {
            var result = string.Equals(TargetContrat, contrat, StringComparison.InvariantCultureIgnoreCase) &&
                         string.Equals(Code, code, StringComparison.InvariantCultureIgnoreCase) &&
                         DebutRattachement == begin &&
                         FinRattachement == end;

            return result;
        }

        public bool Equals(BaseAssujettie other)
        {
            return Parent.Equals(other.Parent) && IsMatching(other);
        }

        public override string ToString()
        {
            return $"{Parent}: {LastDSNXml?.ToString() ?? string.Empty}";
        }
    }
}
