/*
 * Appends one timestamped, semicolon-separated row of declaration values to a log file, writing a
 * header row first when the file has none. Before building the row, Append pads the incoming map
 * with an empty entry for every norme rubrique that has a log identifier. It does this by walking
 * sub-groups recursively through the EnsureFull overloads, so every known column exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace N4DS.File
{
    public class DeclarationLog
    {
        private string Path { get; set; }
        private Norme.Norme Norme { get; set; }
        
        public DeclarationLog(string path, Norme.Norme norme)
        {
            Path = path;
            Norme = norme;
        }

        /// <summary>
        /// Does nothing for an empty map. When a header exists, its column order decides the row:
        /// keys missing from the header are dropped and header columns absent from the map are
        /// written empty. Otherwise the map's sorted key order defines both the header and the row.
        /// </summary>
        public void Append(SortedDictionary<string, string> log)
        {
            if (log.Count > 0)
            {
                EnsureFull(log, Norme.SousGroupes);

                IEnumerable<string> lastLine = null;

                if (System.IO.File.Exists(Path))
                {
                    string[] fileLines = System.IO.File.ReadAllLines(Path);
                    if (fileLines.Length > 0)
                    {
                        // The first header field is Date, so value columns start at index 1. A
                        // header with a single field counts as missing, and a new header line is
                        // appended after the existing content.
                        string[] keys = fileLines[0].Split(new char[] { ';' });
                        if (keys.Length > 1)
                        {
                            Dictionary<string, string> last = new Dictionary<string, string>();
                            for (int i = 1; i < keys.Length; i++)
                            {
                                string key = keys[i];
                                if (log.ContainsKey(key))
                                    last.Add(key, log[key]);
                                else
                                    last.Add(key, string.Empty);
                            }
                            lastLine = last.Values;
                        }
                    }
                }

                List<string> lines = new List<string>();

                if (lastLine == null)
                {
                    StringBuilder headers = new StringBuilder("Date" + ';');
                    headers.Append(string.Join(";", log.Keys));
                    lines.Add(headers.ToString());

                    lastLine = log.Values;
                }

                StringBuilder sb = new StringBuilder();
                // The "s" pattern writes the local time in sortable ISO 8601 form for the Date
                // column.
                sb.AppendFormat("{0:s};", DateTime.Now);
                sb.Append(string.Join(";", lastLine));
                lines.Add(sb.ToString());

                System.IO.File.AppendAllLines(Path, lines);
            }
        }

        private void EnsureFull(SortedDictionary<string, string> log, IEnumerable<Norme.SousGroupe> sousGroupes)
        {
            if (sousGroupes != null)
            {
                foreach (Norme.SousGroupe ssGrp in sousGroupes)
                {
                    EnsureFull(log, ssGrp);
                }
            }
        }

        /// <summary>
        /// Sub-groups are visited only when this group's rubrique list is non-null, so a group
        /// without rubriques hides everything beneath it.
        /// </summary>
        private void EnsureFull(SortedDictionary<string, string> log, Norme.SousGroupe ssGrp)
        {
            if (ssGrp.Rubriques != null)
            {
                foreach (Norme.Rubrique rub in ssGrp.Rubriques)
                {
                    EnsureFull(log, rub);
                }
                EnsureFull(log, ssGrp.SousGroupes);
            }
        }

        private void EnsureFull(SortedDictionary<string, string> log, Norme.Rubrique rub)
        {
            if (!string.IsNullOrEmpty(rub.DeclarationLogID) && !log.ContainsKey(rub.DeclarationLogID))
                log.Add(rub.DeclarationLogID, string.Empty);
        }
    }
}
