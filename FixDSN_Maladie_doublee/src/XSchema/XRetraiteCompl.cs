/*
 * Read-only view of one "S21.G00.71" sub-group under a contract, exposing regime code and
 * reference rubrics, each null when missing; ToString prefixes the regime code with a fixed label.
 */
using System.Xml.Linq;

namespace FixDSN_Maladie_doublee.XSchema
{
    public class XRetraiteCompl : XNode
    {
        #region Scalar properties

        public XContrat Contrat { get; private set; }

        public string CodeRegime
        {
            get { return Value("S21.G00.71.002"); }
        }

        public string Reference
        {
            get { return Value("S21.G00.71.003"); }
        }

        #endregion

        #region Constructor

        public XRetraiteCompl(XContrat contrat, XElement retraiteCompl)
            : base(retraiteCompl, contrat.XmlNamespace)
        {
            Contrat = contrat;
        }

        #endregion

        public override string ToString()
        {
            return "Retraite complémentaire: " + CodeRegime;
        }
    } // Class XRetraiteCompl
}
