/*
 * Maps tool identifiers to Settings and writes the map by hand through IXmlSerializable, because
 * XmlSerializer does not handle Dictionary. WriteXml emits one Tool element per entry, with the
 * key in an ID attribute and the value serialized as a nested Settings element. ReadXml walks that
 * same shape back into the dictionary. The enclosing element is handled by the caller.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace N4DS.Norme.ControlTools
{
    [Serializable]
    public class SettingsCollection : IXmlSerializable
    {
        private Dictionary<string, Settings> _tools = new Dictionary<string, Settings>();
        public Dictionary<string, Settings> Tools
        {
            get
            {
                return _tools;
            }
            set
            {
                _tools = value;
            }
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // Clearing first makes a read replace the current content instead of merging into it.
            _tools.Clear();
            if (reader.ReadToDescendant("Tool"))
            {
                while (reader.IsStartElement("Tool"))
                {
                    string idTool = string.Empty;
                    for (bool moreAttributes = reader.MoveToFirstAttribute(); moreAttributes; moreAttributes = reader.MoveToNextAttribute())
                    {
                        if (reader.Name == "ID")
                        {
                            idTool = reader.Value;
                        }
                    }
                    // Moves back from the attributes to the Tool element so the descendant search
                    // starts from it.
                    reader.MoveToContent();
                    reader.ReadToDescendant("Settings");
                    XmlSerializer valueSerializer = new XmlSerializer(typeof(Settings));
                    // XmlSerializer names the root element after the type, so the Settings element
                    // written by WriteXml is the one read here, and deserializing consumes it.
                    Settings settings = valueSerializer.Deserialize(reader) as Settings;
                    // A Tool without an ID, or whose settings come back null, is consumed but
                    // dropped; a repeated ID makes Dictionary.Add throw ArgumentException.
                    if (!string.IsNullOrEmpty(idTool) && settings != null)
                    {
                        _tools.Add(idTool, settings);
                    }
                    // Consumes the closing Tool tag so IsStartElement can test the next sibling.
                    reader.ReadEndElement(); 
                }
            }
            // Steps past the node where the loop stopped, so the caller resumes after this
            // collection.
            reader.Read();
        }

        public void WriteXml(XmlWriter writer)
        {
            foreach (KeyValuePair<string, Settings> kvp in _tools)
            {
                writer.WriteStartElement("Tool");
                writer.WriteAttributeString("ID", kvp.Key);
                var vs = new XmlSerializer(typeof(Settings));
                vs.Serialize(writer, kvp.Value, new XmlSerializerNamespaces());
                writer.WriteEndElement();
            }
        }
    }
}
