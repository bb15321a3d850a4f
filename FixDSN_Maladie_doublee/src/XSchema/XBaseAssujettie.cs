/*
 * Exposes one "S21.G00.78" sub-group of a bulletin as editable properties, each getter and setter
 * going through XNode's rubric read and write helpers. Composant and cotisation children are read
 * lazily and cached. The Add methods append a new sub-group element and clear the matching cache,
 * so the next read rebuilds it from the XML. The Has methods report whether a child with a given
 * code exists, optionally with a nonzero amount or an extra test.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;

namespace FixDSN_Maladie_doublee.XSchema
{
    public class XBaseAssujettie : XNode
    {
        #region Scalar Properties

        public XBulletin Bulletin { get; private set; }

        public string Code
        {
            get { return Value("S21.G00.78.001"); }
            set { Set("S21.G00.78.001", value); }
        }

        public decimal? Montant
        {
            get { return Decimal("S21.G00.78.004"); }
            set { Set("S21.G00.78.004", value); }
        }

        public DateTime? DebutRattachement
        {
            get { return DateTime("S21.G00.78.002"); }
            set { Set("S21.G00.78.002", value); }
        }

        public DateTime? FinRattachement
        {
            get { return DateTime("S21.G00.78.003"); }
            set { Set("S21.G00.78.003", value); }
        }

        public string Contrat
        {
            get { return Value("S21.G00.78.006"); }
            set { Set("S21.G00.78.006", value); }
        }

        /// <summary>
        /// Falls back to the bulletin's CommonContrat when this base's own contract rubric is null,
        /// empty or whitespace, so the result can still be null when the bulletin has no single
        /// contract.
        /// </summary>
        public string TargetContrat
        {
            get
            {
                var c = Contrat;
                return string.IsNullOrWhiteSpace(c)
                    ? Bulletin.CommonContrat
                    : c;
            } // get
        } // TargetContrat

        #endregion

        #region Vector properties

        /// <summary>
        /// Filled on the first read of Composants with wrappers built at that moment; it must be
        /// cleared whenever a composant element is added, or the new one would not be seen.
        /// </summary>
        private XComposant[] _composants;
        public XComposant[] Composants
        {
            get
            {
                if (_composants == null)
                {
                    _composants = Elements("S21.G00.79")
                        .Select(x => new XComposant(this, x))
                        .ToArray();
                } // if
                return _composants;
            } // get
        } // Composants

        /// <summary>
        /// Same caching rule as _composants, for the cotisation sub-groups.
        /// </summary>
        private XCotisation[] _cotisations;
        public XCotisation[] Cotisations
        {
            get
            {
                if (_cotisations == null)
                {
                    _cotisations = Elements("S21.G00.81")
                        .Select(x => new XCotisation(this, x))
                        .ToArray();
                } // if
                return _cotisations;
            } // get
        } // Cotisations

        #endregion

        #region Constructor

        public XBaseAssujettie(XBulletin bulletin, XElement baseAssujettie)
            : base(baseAssujettie, bulletin.XmlNamespace)
        {
            Bulletin = bulletin;
        } // XBaseAssujettie

        #endregion

        #region Methods

        public XComposant AddComposant()
        {
            // Clearing first makes the next Composants read re-query the XML and include the
            // element added below.
            _composants = null;
            return new XComposant(this, AddElement("S21.G00.79"));
        } // AddComposant

        public XCotisation AddCotisation()
        {
            _cotisations = null;
            return new XCotisation(this, AddElement("S21.G00.81"));
        } // AddCotisation

        /// <summary>
        /// Matches Type with ordinal string equality; with bNotZero set, Montant must also differ
        /// from 0, and a missing Montant counts as a match because a null decimal? compared with !=
        /// 0 is true.
        /// </summary>
        public bool HasComposant(string code, bool bNotZero)
        {
            return Composants
                .Where(c =>
                {
                    if (string.Equals(c.Type, code))
                    {
                        if (bNotZero)
                        {
                            return c.Montant != 0;
                        } // if
                        return true;
                    }
                    return false;
                })
                .Any();
        } // HasComposant

        public bool HasCotisation(string code, bool bNotZero)
        {
            return Cotisations
                .Where(c =>
                {
                    if (string.Equals(c.Code, code))
                    {
                        if (bNotZero)
                        {
                            return c.Montant != 0;
                        } // if
                        return true;
                    }
                    return false;
                })
                .Any();
        } // HasCotisation

        /// <summary>
        /// criteria only runs for cotisations whose Code already matches, since &amp;&amp; stops at
        /// the first false.
        /// </summary>
        public bool HasCotisation(string code, Func<XCotisation, bool> criteria)
        {
            return Cotisations
                .Where(c => string.Equals(c.Code, code) && criteria(c))
                .Any();
        } // HasCotisation

        /// <summary>
        /// The contract prefix appears only when Contrat is non-empty; dates use the current
        /// culture's short date pattern and print as empty text when null.
        /// </summary>
        public override string ToString()
        {
            if (string.IsNullOrEmpty(Contrat))
            {
                return string.Format("{0} ({1:d}->{2:d}", Code, DebutRattachement, FinRattachement);
            }
            else
            {
                return string.Format("{0}: {1} ({2:d}->{3:d}", Contrat, Code, DebutRattachement, FinRattachement);
            } // if
        } // ToString

        #endregion
    } // Class XBaseAssujettie
}
