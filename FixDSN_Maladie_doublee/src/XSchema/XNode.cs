/*
 * Base for every wrapper: it holds one XML element and a resolver binding the "n" prefix. Rubrics
 * are stored as Rubriques/Rubrique[@Code]/Value children, and sub-groups as
 * SousGroupes/SousGroupe[@Code]. Typed getters parse the text of Value. Typed setters format their
 * value and pass it to the string Set, which creates or removes XML structure as needed. Derived
 * classes build their child collections from Elements and add children through AddElement.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;

namespace FixDSN_Maladie_doublee.XSchema
{
    public class XNode
    {
        public XElement Xml { get; private set; }
        public IXmlNamespaceResolver XmlNamespace { get; private set; }

        public XNode(XElement node, IXmlNamespaceResolver xmlNamespace)
        {
            Xml = node;
            XmlNamespace = xmlNamespace;
        } // XNode

        protected string Value(string rub)
        {
            // Yields null when the rubric or its Value child is missing, through the
            // null-conditional; the code is placed inside double quotes in the XPath, so it must
            // not contain a double quote itself.
            return Xml.XPathSelectElement("./n:Rubriques/n:Rubrique[@Code=\"" + rub + "\"]/n:Value", XmlNamespace)?.Value;
        } // Value

        /// <summary>
        /// A missing Rubriques container is created first. A missing rubric is created only for a
        /// non-empty value; null or "" then returns, leaving just the container. An existing rubric
        /// is removed when value is null, while "" keeps it with empty Value text.
        /// </summary>
        protected void Set(string rub, string value)
        {
            // look for the Rubriques element
            var rubriques = Xml.XPathSelectElement("./n:Rubriques", XmlNamespace);
            if (rubriques == null)
            {
                rubriques = new XElement(XName.Get("Rubriques", XmlNamespace.LookupNamespace("n")));
                Xml.Add(rubriques);
            } // if

            var rubrique = rubriques.XPathSelectElement("./n:Rubrique[@Code=\"" + rub + "\"]", XmlNamespace);
            if (rubrique == null)
            {
                if (string.IsNullOrEmpty(value))
                {
                    return;
                }
                rubrique = new XElement(
                    XName.Get("Rubrique", XmlNamespace.LookupNamespace("n")),
                    new XAttribute("Code", rub));
                rubriques.Add(rubrique);
            }
            else if (value == null)
            {
                rubrique.Remove();
                return;
            } // if

            var valueElem = rubrique.XPathSelectElement("./n:Value", XmlNamespace);
            if (valueElem == null)
            {
                valueElem = new XElement(XName.Get("Value", XmlNamespace.LookupNamespace("n")), value);
                rubrique.Add(valueElem);
            }
            else
            {
                valueElem.Value = value;
            } // if
        } // Set

        #region Scalar properties

        /// <summary>
        /// Parses with the invariant culture, so "12.50" reads as 12.50 whatever the UI culture;
        /// blank or missing text gives null, and non-numeric text throws FormatException.
        /// </summary>
        protected decimal? Decimal(string rub)
        {
            string s = Value(rub);
            if (!string.IsNullOrWhiteSpace(s))
            {
                return System.Decimal.Parse(s, CultureInfo.InvariantCulture);
            }
            else
            {
                return null;
            } // if
        } // Decimal

        protected void Set(string rub, decimal? value)
        {
            // A null value reaches the string Set as null, which removes an existing rubric; 12.5m
            // is written as "12.5".
            Set(rub, value.HasValue ? value.Value.ToString(CultureInfo.InvariantCulture) : null);
        } // Set

        protected int? Integer(string rub)
        {
            var s = Value(rub);
            if (!string.IsNullOrWhiteSpace(s))
            {
                return int.Parse(s, CultureInfo.InvariantCulture);
            }
            else
            {
                return null;
            } // if
        } // Integer

        protected void Set(string rub, int? value)
        {
            Set(rub, value.HasValue ? value.Value.ToString(CultureInfo.InvariantCulture) : null);
        } // Set

        protected DateTime? DateTime(string rub)
        {
            var s = Value(rub);
            if (!string.IsNullOrWhiteSpace(s))
            {
                // Unlike Decimal and Integer, this parse uses the current culture, while the
                // setter below writes a fixed yyyy-MM-dd form.
                return System.DateTime.Parse(s);
            }
            else
            {
                return null;
            } // if
        } // DateTime

        protected void Set(string rub, DateTime? value)
        {
            // Only the date part is written, so any time of day is dropped on the round trip.
            Set(rub, value.HasValue ? value.Value.ToString("yyyy-MM-dd") : null);
        }

        #endregion

        protected IEnumerable<XElement> Elements(string group)
        {
            return Xml.XPathSelectElements("./n:SousGroupes/n:SousGroupe[@Code=\"" + group + "\"]", XmlNamespace);
        } // Elements

        /// <summary>
        /// Appends a new empty SousGroupe with the given code at the end of SousGroupes, creating
        /// that container if absent; it touches no wrapper cache, which is why the derived Add
        /// methods handle their own.
        /// </summary>
        public XElement AddElement(string group)
        {
            XElement sousGroupes = Xml.XPathSelectElement("./n:SousGroupes", XmlNamespace);
            if (sousGroupes == null)
            {
                sousGroupes = new XElement(XName.Get("SousGroupes", XmlNamespace.LookupNamespace("n")));
                Xml.Add(sousGroupes);
            } // if
            var sousGroupe = new XElement(XName.Get("SousGroupe", XmlNamespace.LookupNamespace("n")),
                new XAttribute("Code", group));
            sousGroupes.Add(sousGroupe);
            return sousGroupe;
        } // AddElement

        // Copy all "rubric" from another node (no sub-group copy)
        public void CopyRubricsFrom(XNode other)
        {
            // Reads the other node's rubrics with this node's resolver, so both must share the "n"
            // namespace. Each rubric goes through Set: existing codes are overwritten and new ones
            // appended. A rubric whose Value is empty is not created here, and a rubric lacking a
            // Value child throws NullReferenceException.
            XElement[] rubriques = other.Xml.XPathSelectElements("./n:Rubriques/n:Rubrique", XmlNamespace)?.ToArray();
            if (rubriques != null && rubriques.Any())
            {
                foreach (var item in rubriques)
                {
                    Set(item.Attribute("Code").Value, item.Element(XName.Get("Value", XmlNamespace.LookupNamespace("n"))).Value);
                } // foreach
            } // if
        } // CopyRubricsFrom
    } // Class XNode
}
