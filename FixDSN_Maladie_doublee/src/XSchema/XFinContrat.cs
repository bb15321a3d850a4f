/*
 * Read-only view of one "S21.G00.62" sub-group under a contract, exposing its date rubric;
 * ToString formats the date in short form and leaves it blank when the rubric is absent.
 */
using System;
using System.Xml.Linq;

namespace FixDSN_Maladie_doublee.XSchema
{
    public class XFinContrat : XNode
    {
        #region Scalar properties

        public XContrat Contrat { get; private set; }

        public DateTime? Date
        {
            get { return DateTime("S21.G00.62.001"); }
        }

        #endregion

        #region Constructor

        public XFinContrat(XContrat contrat, XElement finContrat)
            : base(finContrat, contrat.XmlNamespace)
        {
            Contrat = contrat;
        }

        #endregion

        public override string ToString()
        {
            return string.Format("Fin le {0:d}", Date);
        } // ToString
    } // Class XFinContrat
}
