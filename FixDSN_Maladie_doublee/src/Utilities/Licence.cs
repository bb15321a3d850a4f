/*
 * Reads the licence number and web key from the licence XML file. The file is loaded on the first
 * read and kept in a static property for all later reads.
 */
using Microsoft.Win32;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;

namespace FixDSN_Maladie_doublee.Utilities
{
  public static class Licence
  {
    static XDocument Xml { get; set; }
    static void LoadXml()
    {
      // XDocument.Load throws when the file is missing or malformed, and that exception reaches
      // callers of Number and WebKey.
      if (Xml == null)
        Xml = XDocument.Load(SpecialPRIVIVANPath.LicenceXml);
    }
    public static int? Number
    {
      get
      {
        LoadXml();
        var node = Xml?.XPathSelectElement("/licences[@app='Paye']/licence[@exemajor='24' and @country='FR' and last()]/number")?.Value;
        // Empty or non-numeric text gives null.
        return !string.IsNullOrWhiteSpace(node) && int.TryParse(node, out var val) ? val : (int?)null;
      }
    }

    public static string WebKey
    {
      get
      {
        LoadXml();
        return Xml?.XPathSelectElement("/licences[@app='Paye']/licence[@exemajor='24' and @country='FR' and last()]/webkey")?.Value;        
      }
    }
  }
}
