/*
 * Views one "S21.G00.40" sub-group of a salarie as a contract with a read-only number and start
 * date. Its end and complementary retirement sub-groups are re-read from the XML on each access.
 * Elements added through AddFinContrat or AddRetraiteCompl therefore appear on the next read, with
 * no cache to reset.
 */
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;

namespace FixDSN_Maladie_doublee.XSchema
{
    public class XContrat : XNode
    {
        #region Scalar properties

        public XSalarie Salarie { get; private set; }

        public string Numero
        {
            get { return Value("S21.G00.40.009"); }
        }

        /// <summary>
        /// Beginning of contract
        /// </summary>
        public System.DateTime? Debut
        {
            // Parsed by XNode.DateTime with the current culture; null when the rubric is missing
            // or blank.
            get { return DateTime("S21.G00.40.001"); }
        }

        #endregion

        #region Vector properties

        public XFinContrat[] FinContrats
        {
            get
            {
                return Elements("S21.G00.62")
                    .Select(x => new XFinContrat(this, x))
                    .ToArray();
            } // get
        } // FinContrats

        public XRetraiteCompl[] RetraiteCompls
        {
            get
            {
                return Elements("S21.G00.71")
                    .Select(x => new XRetraiteCompl(this, x))
                    .ToArray();
            } // get
        } // RetraiteCompls

        #endregion

        #region Constructor

        public XContrat(XSalarie salarie, XElement contrat)
            : base(contrat, salarie.XmlNamespace)
        {
            Salarie = salarie;
        } // XContrat

        #endregion

        #region Methods

        public XFinContrat AddFinContrat()
        {
            return new XFinContrat(this, AddElement("S21.G00.62"));
        } // AddFinContrat

        public XRetraiteCompl AddRetraiteCompl()
        {
            return new XRetraiteCompl(this, AddElement("S21.G00.71"));
        } // AddRetraiteCompl

        /// <summary>
        /// Shows the number followed by the start date in short date form, leaving either part
        /// blank when its rubric is absent.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} ({1:d})", Numero, Debut);
        } // ToString

        #endregion
    } // Class XContrat
}
