/*
 * Root wrapper for one salarie element, built from an element and a namespace resolver rather than
 * from a parent wrapper; every child wrapper takes its resolver from here. Contract, bulletin and
 * ancienneté sub-groups are read once and cached. The Add methods create the XML sub-group and,
 * when a cache already exists, append the new wrapper to it. Cached arrays therefore keep the same
 * objects callers already hold, plus the new ones.
 */
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace FixDSN_Maladie_doublee.XSchema
{
    public class XSalarie : XNode
    {
        #region Scalar properties

        public string Prenoms
        {
            get { return Value("S21.G00.30.004"); }
        }

        public string NomUsage
        {
            get { return Value("S21.G00.30.003"); }
        }

        public string Matricule
        {
            get { return Value("S21.G00.30.019"); }
        }

        #endregion

        #region Vector properties

        /// <summary>
        /// Null until the first read of Contrats; XBulletin.CommonContrat goes through this cache
        /// for its single-contract fallback.
        /// </summary>
        private XContrat[] _contrats;
        public XContrat[] Contrats
        {
            get
            {
                if (_contrats == null)
                {
                    _contrats = Elements("S21.G00.40")
                        .Select(x => new XContrat(this, x))
                        .ToArray();
                }
                return _contrats;
            } // get
        } // Contrats

        private XBulletin[] _bulletins;
        public XBulletin[] Bulletins
        {
            get
            {
                if (_bulletins == null)
                {
                    _bulletins = Elements("S21.G00.50")
                        .Select(x => new XBulletin(this, x))
                        .ToArray();
                } // if
                return _bulletins;
            } // get
        } // Bulletins

        private XAnciennete[] _anciennetes;
        public XAnciennete[] Anciennetes
        {
            get
            {
                if (_anciennetes == null)
                {
                    _anciennetes = Elements("S21.G00.86")
                        .Select(x => new XAnciennete(this, x))
                        .ToArray();
                } // if
                return _anciennetes;
            }
        } // Anciennetes

        #endregion

        #region Constructor

        public XSalarie(XElement node, IXmlNamespaceResolver xmlNamespace)
            : base(node, xmlNamespace)
        {
        } // XSalarie

        #endregion

        #region Methods

        public XBulletin AddBulletin()
        {
            var r = new XBulletin(this, AddElement("S21.G00.50"));
            // If the cache has not been filled yet, nothing is appended; the first Bulletins read
            // will pick up the new element from the XML.
            if (_bulletins != null)
            {
                // Append builds a new array, so arrays returned earlier keep their old length and
                // do not include the new bulletin.
                _bulletins = _bulletins.Append(r).ToArray();
            } // if
            return r;
        } // AddBulletin

        public XContrat AddContrat()
        {
            var c = new XContrat(this, AddElement("S21.G00.40"));
            if (_contrats != null)
            {
                _contrats = _contrats.Append(c).ToArray();
            } // if
            return c;
        } // AddContrat

        public XAnciennete AddAnciennete()
        {
            var a = new XAnciennete(this, AddElement("S21.G00.86"));
            if (_anciennetes != null)
            {
                _anciennetes = _anciennetes.Append(a).ToArray();
            } // if
            return a;
        } // AddAnciennete

        /// <summary>
        /// Joins first names and usage name with a space; a missing rubric contributes empty text.
        /// </summary>
        public override string ToString()
        {
            return Prenoms + " " + NomUsage;
        } // ToString

        #endregion
    } // Class XSalarie
}
