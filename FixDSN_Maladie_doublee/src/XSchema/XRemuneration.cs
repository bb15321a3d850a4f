/*
 * Wraps one "S21.G00.51" sub-group of a bulletin with editable period, contract, type, hours and
 * amount rubrics. XBulletin.CommonContrat reads NumeroContrat from these to settle the bulletin's
 * contract. Dates are written as yyyy-MM-dd and numbers with the invariant culture through the
 * XNode setters.
 */
using System;
using System.Xml.Linq;

namespace FixDSN_Maladie_doublee.XSchema
{
    public class XRemuneration : XNode
    {
        #region Scalar properties

        public XBulletin Bulletin { get; private set; }

        public DateTime? DebutPeriode
        {
            get { return DateTime("S21.G00.51.001"); }
            set { Set("S21.G00.51.001", value); }
        }

        public DateTime? FinPeriode
        {
            get { return DateTime("S21.G00.51.002"); }
            set { Set("S21.G00.51.002", value); }
        }

        public string NumeroContrat
        {
            get { return Value("S21.G00.51.010"); }
            set { Set("S21.G00.51.010", value); }
        }

        public string Type
        {
            get { return Value("S21.G00.51.011"); }
            set { Set("S21.G00.51.011", value); }
        }

        public decimal? Heures
        {
            get { return Decimal("S21.G00.51.012"); }
            set { Set("S21.G00.51.012", value); }
        }

        public decimal? Montant
        {
            get { return Decimal("S21.G00.51.013"); }
            set { Set("S21.G00.51.013", value); }
        }

        #endregion

        #region Constructor

        public XRemuneration(XBulletin bulletin, XElement remuneration)
            : base(remuneration, bulletin.XmlNamespace)
        {
            Bulletin = bulletin;
        }

        #endregion

        /// <summary>
        /// Both dates use the short date pattern and print as empty text when absent, so a missing
        /// FinPeriode leaves nothing between "-&gt;" and the colon.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0:d}->{1:d}: {2}", DebutPeriode, FinPeriode, Type);
        }
    } // Class XRemuneration
}
