/*
 * Builds XmlDocument trees whose elements carry a line number, by holding the reader's line
 * information during Load and reading it in CreateElement.
 */
namespace N4DS.Norme {
    using System.Xml;

    /// <summary>An XmlDocument whose elements remember the line they were read at.</summary>
    public class PositionXmlDocument : XmlDocument {
        private IXmlLineInfo lineInfo;

        public override void Load(XmlReader reader) {
            lineInfo = reader as IXmlLineInfo;
            try {
                base.Load(reader);
            } finally {
                lineInfo = null;
            }
        }

        public override XmlElement CreateElement(string prefix, string localName, string namespaceURI) {
            return new PositionXmlElement(prefix, localName, namespaceURI, this, lineInfo != null ? lineInfo.LineNumber : 0);
        }
    }

    public class PositionXmlElement : XmlElement {
        internal PositionXmlElement(string prefix, string localName, string namespaceURI, XmlDocument doc, int lineNumber)
            : base(prefix, localName, namespaceURI, doc) {
            LineNumber = lineNumber;
        }

        public int LineNumber { get; private set; }
    }
}
