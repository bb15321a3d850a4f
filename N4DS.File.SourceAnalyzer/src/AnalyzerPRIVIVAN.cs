/*
 * Recognizes XML database exports. The text of the first Norme element in the expected namespace
 * is looked up in the shared norm collection, and a recognized file is handled by a database
 * format object.
 */
using System;
using System.IO;
using N4DS.Norme.File;
using System.Xml;

namespace N4DS.File.SourceAnalyzer
{
	/// <summary>
	/// Description résumée de AnalyzerPRIVIVAN.
	/// </summary>
	public class AnalyzerPRIVIVAN : AnalyzerBase
	{
        public AnalyzerPRIVIVAN (NormeFileCollection normes) : base (normes) 
		{
		}
		#region analyzer
		public override NormeFile GetNorme(string filePath)
		{
            try
            {
                using (StreamReader sr = new StreamReader(filePath))
                using (XmlReader reader = new XmlTextReader(sr) { XmlResolver = null })
                {
                    // ReadToDescendant skips everything before the element; reaching the end
                    // without finding it means the file is not this format.
                    if (reader.ReadToDescendant("Norme", "http://tempuri.org/N4DSDatabase.xsd") == false)
                        return null;
                    // The element text is passed to the lookup as it is, without trimming.
                    string norme = reader.ReadString();
                    return Normes.GetNormeFile(norme);
                }
            }
            catch (IOException)
            {
                // An unreadable or non-XML file yields null, so StandardDetector moves on to the
                // next analyzer.
                return null;
            }
            catch (InvalidOperationException)
            {
                return null;
            }
            catch (XmlException)
            {
                return null;
            }
		}

        public override FileFormatBase AllocateFormat()
        {
            // StandardDetector sets the Norme of the returned format afterwards.
            return new FileFormatDB(null);
        }
		#endregion
	}
}
