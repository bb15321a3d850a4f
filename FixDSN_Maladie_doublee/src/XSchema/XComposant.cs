/*
 * Wraps one "S21.G00.79" sub-group belonging to a base, reading and writing its type and amount
 * through the XNode rubric helpers; ToString returns the type alone, which is null when that
 * rubric is absent.
 */
using System;
using System.Xml.Linq;

namespace FixDSN_Maladie_doublee.XSchema
{
    public class XComposant : XNode
    {
        #region Scalar properties

        public XBaseAssujettie BaseAssujettie { get; private set; }

        public string Type
        {
            get { return Value("S21.G00.79.001"); }
            set { Set("S21.G00.79.001", value); }
        }

        public decimal? Montant
        {
            get { return Decimal("S21.G00.79.004"); }
            set { Set("S21.G00.79.004", value); }
        }

        #endregion

        #region Constructor

        public XComposant(XBaseAssujettie baseAssujettie, XElement Composant)
            : base(Composant, baseAssujettie.XmlNamespace)
        {
            BaseAssujettie = baseAssujettie;
        } // XComposant

        #endregion

        public override string ToString()
        {
            return Type;
        } // ToString
    } // Class XComposant
}
