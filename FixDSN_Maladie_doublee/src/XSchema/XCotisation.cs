/*
 * Wraps one "S21.G00.81" sub-group of a base, giving read and write access to its code, IdOPS,
 * assiette and amount rubrics; decimals are parsed and written with the invariant culture by
 * XNode.
 */
using System;
using System.Xml.Linq;

namespace FixDSN_Maladie_doublee.XSchema
{
    public class XCotisation : XNode
    {
        #region Scalar properties

        public XBaseAssujettie BaseAssujettie { get; private set; }

        public string Code
        {
            get { return Value("S21.G00.81.001"); }
            set { Set("S21.G00.81.001", value); }
        }

        public string IdOPS
        {
            get { return Value("S21.G00.81.002"); }
            set { Set("S21.G00.81.002", value); }
        }

        public decimal? Assiette
        {
            get { return Decimal("S21.G00.81.003"); }
            set { Set("S21.G00.81.003", value); }
        }

        public decimal? Montant
        {
            get { return Decimal("S21.G00.81.004"); }
            set { Set("S21.G00.81.004", value); }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Keeping the owning base lets callers reach the bulletin through BaseAssujettie.Bulletin.
        /// </summary>
        public XCotisation(XBaseAssujettie baseAssujettie, XElement cotisation)
            : base(cotisation, baseAssujettie.XmlNamespace)
        {
            BaseAssujettie = baseAssujettie;
        } // XCotisation

        #endregion

        /// <summary>
        /// Returns Code alone, which is null when that rubric is absent.
        /// </summary>
        public override string ToString()
        {
            return Code;
        } // ToString
    } // Class XCotisation
}
