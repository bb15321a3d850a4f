/*
 * Wraps one ancienneté sub-group under a salarie as a read-only view, reading each property by
 * rubric code through the XNode helpers; ToString shows contract, type and value, leaving blanks
 * where a rubric is absent.
 */
using System;
using System.Xml.Linq;

namespace FixDSN_Maladie_doublee.XSchema
{
    public class XAnciennete : XNode
    {
        #region Scalar properties

        public XSalarie Salarie { get; private set; }

        public string Type
        {
            get { return Value("S21.G00.86.001"); }
        }

        public string Unite
        {
            get { return Value("S21.G00.86.002"); }
        }

        public decimal? Valeur
        {
            get { return Decimal("S21.G00.86.003"); }
        }

        public string Contrat
        {
            get { return Value("S21.G00.86.005"); }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// The resolver comes from the owning salarie, so XPath lookups here bind the "n" prefix
        /// the same way as on the parent.
        /// </summary>
        public XAnciennete(XSalarie salarie, XElement anciennete)
            : base(anciennete, salarie.XmlNamespace)
        {
            Salarie = salarie;
        } // XAnciennete

        #endregion

        public override string ToString()
        {
            return string.Format("Ancienneté ({0}): {1}={2}", Contrat, Type, Valeur);
        } // ToString
    } // Class XAnciennete
}
