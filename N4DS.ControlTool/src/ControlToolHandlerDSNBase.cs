/*
 * Shared analysis for DSN control tools whose report is XML. Analyze loads the report and sends
 * each anomaly description, from received and from non-received declarations, to AddAnomalie.
 * AddAnomalie maps the anomaly to a field by line number. If the XML cannot be processed, the
 * whole file text is reported as a single error.
 */
using System;
using N4DS.Database;
using N4DS.Database.Errors;
using N4DS.Norme;
using Rubrique = N4DS.Database.Rubrique;
using SousGroupe = N4DS.Database.SousGroupe;
using System.Xml;
using System.Xml.XPath;
using System.IO;
using System.Collections.Generic;

namespace N4DS.ControlTool
{
    internal abstract class ControlToolHandlerDSNBase : ControlToolHandler
    {
        public ControlToolHandlerDSNBase(ControlToolDescription tool) : base(tool) { }

        /// <summary>
        /// Reads message, categorie and numero_ligne from one description node. The line number
        /// must be a key of lineToRub, otherwise the exception ends the loop in Analyze.
        /// </summary>
        private void AddAnomalie(ControlToolsErrors result, XPathNavigator node, Dictionary<int, Rubrique> lineToRub)
        {
            String message = node.SelectSingleNode("message").Value;
            String category = node.SelectSingleNode("categorie").Value;
            int line = Int32.Parse(node.SelectSingleNode("numero_ligne").Value);
            Rubrique rub = lineToRub[line];

            // Si la correspondance est incorrecte ET que l'absence de la rubrique est rapportée ailleurs,
            // privilégie la seconde correspondance
            if (message.StartsWith("Absence de la rubrique", StringComparison.InvariantCulture))
            {
                // Strips the 23-character prefix "Absence de la rubrique " and trailing dots or
                // blanks. "Absence de la rubrique S21.G00.06.001." gives "S21.G00.06.001", which
                // is then looked up in the same sub-group as the reported line.
                string rubriqueS10 = message.Substring(23).Trim(new char[] { '.', ' ', '\t' });
                SousGroupe parent = rub.Parent;
                Rubrique rubriqueNew = parent.GetRubriqueDirect(rubriqueS10);
                if (rubriqueNew != null)
                {
                    rub = rubriqueNew;
                }
            }
            // Only the category "non-bloquant" gives a Warning. Every other category gives an
            // Error.
            result.Add(Description, rub, message, (category == "non-bloquant") ? MessageType.Warning : MessageType.Error);
        }

        /// <summary>
        /// Analyse fichier controle
        /// </summary>
        /// <param name="filebilan">Fichier Bilan Normalisé</param>
        public override ControlToolsErrors Analyze(String filebilan, Dictionary<int, Rubrique> lineToRub)
        {
            if (!File.Exists(filebilan))
            {
                return null;
            }
            ControlToolsErrors result = null;
            result = new ControlToolsErrors();
            try
            {
                XmlReaderSettings settings = new XmlReaderSettings();
                // DTDs are ignored and no resolver is set, so loading the report never fetches
                // external entities.
                settings.DtdProcessing = DtdProcessing.Ignore;
                settings.XmlResolver = null;
                XPathDocument doc;
                using (XmlReader reader = XmlReader.Create(filebilan, settings))
                    doc = new XPathDocument(reader);
                XPathNavigator nav = doc.CreateNavigator();
                // Réceptionnées de l'URSSAF
                XPathNodeIterator iter = nav.Select("//envoi_anomalie//description");
                while (iter.MoveNext())
                    AddAnomalie(result, iter.Current, lineToRub);
                // Non réceptionnées de l'URSSAF
                iter = nav.Select("//declaration_anomalie//description");
                while (iter.MoveNext())
                    AddAnomalie(result, iter.Current, lineToRub);
            }
            catch (Exception)
            {
                try
                {
                    String allText = File.ReadAllText(filebilan);
                    if (String.IsNullOrEmpty(allText))
                        result = null;
                    else
                        result.Add(Description, lineToRub[1].Parent, allText);
                    return result;
                }
                catch (Exception)
                {
                    // Datas corrupted
                    return null;
                }
            }
            return result;
        }
    }
}
