/*
 * Views one "S21.G00.50" sub-group of a salarie as a bulletin with editable rubric properties.
 * BaseAssujetties and Remunerations are rebuilt from the XML on every read, so added elements show
 * up at once. Each read therefore yields new wrapper objects, each with its own empty caches.
 * CommonContrat derives a single contract number from the bases, the remunerations and the
 * salarie. The HasCotisation overloads search through every base.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace FixDSN_Maladie_doublee.XSchema
{
    public class XBulletin : XNode
    {
        #region Scalar Properties
        
        public XSalarie Salarie { get; private  set; }

        public DateTime? Versement
        {
            get { return DateTime("S21.G00.50.001"); }
            set { Set("S21.G00.50.001", value); }
        }

        public decimal? RNF
        {
            get { return Decimal("S21.G00.50.002"); }
            set { Set("S21.G00.50.002", value); }
        }

        public int? Numero
        {
            get { return Integer("S21.G00.50.003"); }
            set { Set("S21.G00.50.003", value); }
        }

        public decimal? Montant
        {
            get { return Decimal("S21.G00.50.004"); }
            set { Set("S21.G00.50.004", value); }
        }

        public decimal? TauxPAS
        {
            get { return Decimal("S21.G00.50.006"); }
            set { Set("S21.G00.50.006", value); }
        }

        public string TypeTauxPAS
        {
            get { return Value("S21.G00.50.007"); }
            set { Set("S21.G00.50.007", value); }
        }

        public decimal? MontantPAS
        {
            get { return Decimal("S21.G00.50.009"); }
            set { Set("S21.G00.50.009", value); }
        }

        #endregion

        #region Vector properties

        public XBaseAssujettie[] BaseAssujetties
        {
            get
            {
                return Elements("S21.G00.78")
                    .Select(x => new XBaseAssujettie(this, x))
                    .ToArray();
            } // get
        } // BaseAssujetties

        public XRemuneration[] Remunerations
        {
            get
            {
                return Elements("S21.G00.51")
                    .Select(x => new XRemuneration(this, x))
                    .ToArray();
            }
        } // Remunerations

        /// <summary>
        /// Collects distinct non-empty contract numbers from bases and remunerations. If none are
        /// found, it returns the salarie's contract only when exactly one exists. If exactly one is
        /// found, that is the result; otherwise null. Example: bases give "A", "A" and a
        /// remuneration gives "A", so the set is {"A"} and the result is "A". Adding a base with
        /// "B" makes two entries and yields null.
        /// </summary>
        public string CommonContrat
        {
            get
            {
                ISet<string> contrats = new HashSet<string>();
                foreach (var b in BaseAssujetties)
                {
                    if (!string.IsNullOrEmpty(b.Contrat))
                    {
                        contrats.Add(b.Contrat);
                    } // if
                } // foreach
                foreach (var r in Remunerations)
                {
                    if (!string.IsNullOrEmpty(r.NumeroContrat))
                    {
                        contrats.Add(r.NumeroContrat);
                    } // if
                } // foreach
                if (!contrats.Any())
                {
                    // Contrats is cached on the salarie, so Count() and First() read the same
                    // array.
                    if (Salarie.Contrats.Count() == 1)
                    {
                        return Salarie.Contrats.First().Numero;
                    }
                    else
                    {
                        return null;
                    } // if
                }
                else if (contrats.Count == 1)
                {
                    return contrats.First();
                }
                else
                {
                    return null;
                } // if
            } // get
        } // CommonContrat

        #endregion

        #region Constructor

        public XBulletin(XSalarie salarie, XElement Bulletin)
            : base(Bulletin, salarie.XmlNamespace)
        {
            Salarie = salarie;
        } // XBulletin

        #endregion

        #region Methods

        /// <summary>
        /// True as soon as any base holds a cotisation with this code, also requiring a nonzero
        /// amount when bNotZero is set.
        /// </summary>
        public bool HasCotisation(string code, bool bNotZero)
        {
            return BaseAssujetties
                .Where(b => b.HasCotisation(code, bNotZero))
                .Any();
        } // HasCotisation

        public bool HasCotisation(string code, Func<XCotisation, bool> criteria)
        {
            return BaseAssujetties
                .Where(b => b.HasCotisation(code, criteria))
                .Any();
        } // HasCotisation

        /// <summary>
        /// No cache needs updating here, because BaseAssujetties re-reads the XML on each access.
        /// </summary>
        public XBaseAssujettie AddBaseAssujettie()
        {
            return new XBaseAssujettie(this, AddElement("S21.G00.78"));
        } // AddBaseAssujettie

        public XRemuneration AddRemuneration()
        {
            return new XRemuneration(this, AddElement("S21.G00.51"));
        } // AddRemuneration

        public override string ToString()
        {
            // Without a number, only the payment date is shown, formatted with the current
            // culture's short date pattern.
            if (!Numero.HasValue)
            {
                return string.Format("Bulletin versé le {0:d}", Versement);
            }
            else
            {
                return string.Format("Bulletin {0} versé le {1:d}", Numero.Value, Versement);
            } // if
        } // ToString

        #endregion
    } // Class XBulletin
}
