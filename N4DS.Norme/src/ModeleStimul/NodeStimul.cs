/*
 * Describes one file of a model tree. Its backslash-separated ID gives a depth and a short
 * duplicate name, and its display data and message filters come from a sibling .prop.xml file when
 * one can be read. Nodes are equal when their IDs match without regard to case, so they work as
 * dictionary keys. MatchMessage decides whether the node applies to a message, alone or together
 * with a set of models.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace N4DS.Norme.ModeleStimul  {

    public class NodeStimul : IEquatable<NodeStimul> {
        #region Properties

        private string[] IDItems {
            get {
                // A null or empty ID gives null here, and Depth then throws, so Depth needs a
                // non-empty ID.
                return (string.IsNullOrEmpty(ID)) ? null : ID.Split('\\');
            }
        }
        public string ID { get; private set; }
        public string DuplicateID {
            get {
                // For ID "A\B\x.doc" this gives "x"; Depth is 2 because the file segment is not
                // counted.
                return (IDItems == null || IDItems.Length <= 0) ? null : System.IO.Path.GetFileNameWithoutExtension(IDItems[IDItems.Length - 1]);
            }
        }
        public string Path { get; private set; }
        public string Name { get; private set; }
        public string Description { get; private set; }
        public string Blocs { get; private set; }
        public int Position { get; private set; }
        public int Depth { get { return IDItems.Length - 1; /* we do not count the file itself */ } }

        public string[] OnlyForMessages { get; private set; }
        public string[] NotForMessages { get; private set; }
        public OnlyForProduct OnlyForProduct { get; private set; }
        #endregion

        #region Constructor
        /// <summary>
        /// Creates a new <see cref="NodeStimul"/> and loads its <c>.prop.xml</c> file if any.
        /// </summary>
        /// <param name="id">Computed ID of the file.</param>
        /// <param name="path">Real path of the file.</param>
        public NodeStimul(string id, string path) {
            ID = id;
            Path = path;
            Name = System.IO.Path.GetFileNameWithoutExtension(path);
            // For "dir\plan.doc" the properties file is "dir\plan.prop.xml".
            string propFile = System.IO.Path.ChangeExtension(path, "prop.xml");
            if (System.IO.File.Exists(propFile)) {
                // Read, XML and serializer errors are swallowed: the node keeps its file name and
                // whatever properties were set before the failure.
                try {
                    using (XmlTextReader reader = new XmlTextReader(propFile)) {
                        // With no resolver, references to external DTDs or entities in the file
                        // are not fetched.
                        reader.XmlResolver = null;
                        XmlSerializer serializer = new XmlSerializer(typeof(ModeleStimulProp));
                        // When the root element does not fit, nothing is read; then, as with no
                        // file at all, OnlyForProduct keeps its type's default value rather than
                        // All.
                        if (serializer.CanDeserialize(reader)) {
                            ModeleStimulProp propData = (ModeleStimulProp) serializer.Deserialize(reader);
                            // A blank display name keeps the file name as Name.
                            if (!string.IsNullOrWhiteSpace(propData.DisplayName))
                                Name = propData.DisplayName;
                            Description = propData.Description;
                            Position = propData.position;
                            Blocs = propData.Blocs;
                            if (propData.NotFor != null)
                                NotForMessages = propData.NotFor.Message;
                            else
                                NotForMessages = null;

                            if (propData.OnlyFor != null) {
                                OnlyForProduct = propData.OnlyFor.Product;
                                OnlyForMessages = propData.OnlyFor.Message;
                            } else {
                                OnlyForProduct = OnlyForProduct.All;
                                OnlyForMessages = null;
                            }
                        }
                    }
                }
                catch (System.IO.IOException) { }
                catch (System.InvalidOperationException) { }
                catch (System.Xml.XmlException) { }
            }
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Returns a <see cref="string"/> containing the file name <b><u>without</u></b>
        /// its extension.
        /// </summary>
        /// <returns>A <see cref="string"/> containing the file name <b><u>without</u></b>
        /// its extension.</returns>
        public override string ToString() { return Name; }

        public bool Equals(NodeStimul other) {
            return (other == null) ? false : ID.Equals(other.ID, StringComparison.InvariantCultureIgnoreCase);
        }

        public override bool Equals(object obj) {
            return obj != null && obj is NodeStimul && this.Equals((NodeStimul)obj);
        }

        /// <summary>
        /// Hashes with the same case-insensitive comparer as Equals, so equal nodes share a hash.
        /// </summary>
        public override int GetHashCode() {
            return StringComparer.InvariantCultureIgnoreCase.GetHashCode(ID);
        }
        #endregion

        /// <summary>
        /// Checks run in this order: an exact, case-sensitive hit in NotFor excludes the node, and
        /// OL-only nodes never match. A non-empty OnlyFor list must contain the message; otherwise
        /// the node matches. With NotFor ["X"] and OnlyFor ["X","Y"], "Y" matches and "X" and "Z"
        /// do not.
        /// </summary>
        public bool MatchMessage(string message) {
            if (NotForMessages != null && NotForMessages.Length > 0)
                foreach (string mess in NotForMessages)
                    if (mess == message)
                        return false;

            if (OnlyForProduct == OnlyForProduct.OL) return false;

            if (OnlyForMessages != null && OnlyForMessages.Length > 0) {
                foreach (string mess in OnlyForMessages)
                    if (mess == message)
                        return true;
                return false;
            }
            return true;
        }

        /// <summary>
        /// The node must match and at least one model must match too; an empty model set gives
        /// false.
        /// </summary>
        public bool MatchMessage(string message, IEnumerable<ModeleStimul> modeles) {
            if (MatchMessage(message)) {
                foreach (ModeleStimul modele in modeles) {
                    if (modele.MatchMessage(message)) {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
