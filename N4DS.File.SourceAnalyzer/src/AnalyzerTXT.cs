/*
 * Recognizes comma-separated text declarations. It reads at most the first 1000 lines as
 * ISO-8859-1, looking for a line whose first field is one of the norm rubric codes and whose
 * second field, with quotes removed, names a known norm. The first such line decides the norm, and
 * the file is then handled by a text format object.
 */
using System;
using System.IO;
using N4DS.Norme.File;
using N4DS.Norme;

namespace N4DS.File.SourceAnalyzer
{
    /// <summary>
    /// Although not public, it is still found by StandardDetector, which scans every type in this
    /// assembly.
    /// </summary>
    class AnalyzerTXT : AnalyzerBase
    {
        #region Constructeur
        public AnalyzerTXT (NormeFileCollection normes) : base (normes) 
        {
        }
        #endregion

        #region Methods

        public override NormeFile GetNorme(string filePath)
        {
            NormeFile normeFile = null;
            bool normeFind = false;
            string line = string.Empty;

            try
            {
                using (StreamReader sr = new StreamReader(filePath, System.Text.Encoding.GetEncoding("ISO-8859-1")))
                {
                    int i = 0;
                    // The scan stops at the first match, at end of file, or after 1000 lines, so a
                    // large file without a match is not read in full.
                    while (i < 1000 && normeFind == false && (line = sr.ReadLine()) != null)
                    {
                        // Example: the line R1 , 'N1' gives rub R1 and norme N1 after trimming
                        // spaces and single quotes.
                        string[] split = line.Split(',');
                        if (split.Length >= 2)
                        {
                            string rub = split[0].Trim();
                            string norme = split[1].Trim().Trim('\'');
                            // A known rubric whose value names no norm does not end the scan, so
                            // later lines can still match.
                            if (NormeRubs.IndexOf(rub) != -1)
                            {
                                NormeFile file = Normes.GetNormeFile(norme);
                                if (file != null)
                                {
                                    normeFind = true;
                                    normeFile = file;
                                }
                            }
                        }
                        i++;
                    }
                }
            }
            catch (Exception)
            {
                // Any failure, including a missing file or an unknown encoding, yields null rather
                // than a partial result.
                return null;
            }
            return normeFile;
        }

        public override FileFormatBase AllocateFormat()
        {
            return new FileFormatN4DSText(null);
        }

        #endregion
    }
}
