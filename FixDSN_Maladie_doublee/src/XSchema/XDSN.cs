/*
 * Wraps one declaration XML file and reads its values through XPath queries that use the "n"
 * prefix. It builds the salarié and bulletin arrays only when first read. Load is the only
 * factory: it sets the document and the namespace manager that every query relies on, and it
 * returns null when the file cannot be read or parsed. Salaries and Bulletins are cached in
 * fields. AddSalarie appends to the first cache and clears the second, so the flattened bulletin
 * list is rebuilt on its next read. Save writes the document back, including any elements added
 * since loading.
 */
using FixDSN_Maladie_doublee;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.XPath;
using FixDSN_Maladie_doublee.Entities;

namespace FixDSN_Maladie_doublee.XSchema
{
  public class XDSN
  {
    XDocument _xml;
    XmlNamespaceManager _xmlNamespace;
    XSalarie[] _salaries;
    XBulletin[] _bulletins;

    public string PathName { get; set; }    

    string GenEngineText => Element("n:Fichier")?.Attribute("GenEngineVersion")?.Value;
    /// <summary>
    /// Gives null when the attribute is missing or blank. Text that is not a version string makes
    /// the Version constructor throw.
    /// </summary>
    public Version GenEngineVersion => string.IsNullOrWhiteSpace(GenEngineText) ? null : new Version(GenEngineText);

    public string Norme => Value("n:Fichier/n:Norme");
    /// <summary>
    /// The comparison ignores case, so "p20v01" is accepted as well.
    /// </summary>
    public bool IsSupportedNorme => string.Equals(Norme, "P20V01", StringComparison.InvariantCultureIgnoreCase);

    string MPDText => Value("n:Fichier/n:SousGroupes/n:SousGroupe[@Code =\"S10.G00.00\"]/n:SousGroupes/n:SousGroupe[@Code=\"S20.G00.05\"]/n:Rubriques/n:Rubrique[@Code=\"S20.G00.05.005\"]/n:Value");
    /// <summary>
    /// DateTime.Parse follows the current culture and throws on text that is not a date. A missing
    /// or blank value gives null.
    /// </summary>
    public DateTime? MPD => string.IsNullOrWhiteSpace(MPDText) ? (DateTime?)null : DateTime.Parse(MPDText);

    public string RaisonSocialeEmetteur
    {
      get
      {
        var siren = Value("n:Fichier/n:SousGroupes/n:SousGroupe[@Code=\"S10.G00.00\"]/n:SousGroupes/n:SousGroupe[@Code=\"S10.G00.01\"]/n:Rubriques/n:Rubrique[@Code=\"S10.G00.01.001\"]/n:Value");
        var nic = Value("n:Fichier/n:SousGroupes/n:SousGroupe[@Code=\"S10.G00.00\"]/n:SousGroupes/n:SousGroupe[@Code=\"S10.G00.01\"]/n:Rubriques/n:Rubrique[@Code=\"S10.G00.01.002\"]/n:Value");

        var sirenEntreprise = Value("n:Fichier/n:SousGroupes/n:SousGroupe[@Code =\"S10.G00.00\"]/n:SousGroupes/n:SousGroupe[@Code=\"S20.G00.05\"]/n:SousGroupes/n:SousGroupe[@Code=\"S21.G00.06\"]/n:Rubriques/n:Rubrique[@Code=\"S21.G00.06.001\"]/n:Value");
        var nicEtablissement = Value("n:Fichier/n:SousGroupes/n:SousGroupe[@Code =\"S10.G00.00\"]/n:SousGroupes/n:SousGroupe[@Code=\"S20.G00.05\"]/n:SousGroupes/n:SousGroupe[@Code=\"S21.G00.06\"]/n:SousGroupes/n:SousGroupe[@Code=\"S21.G00.11\"]/n:Rubriques/n:Rubrique[@Code=\"S21.G00.11.001\"]/n:Value");

        // Gives the S10.G00.01.003 value only when both S10.G00.01 values equal their S21.G00.06
        // and S21.G00.11 counterparts, and null otherwise. Two missing values compare equal as
        // nulls, so absent pairs still pass.
        return siren == sirenEntreprise && nic == nicEtablissement ? Value("n:Fichier/n:SousGroupes/n:SousGroupe[@Code=\"S10.G00.00\"]/n:SousGroupes/n:SousGroupe[@Code=\"S10.G00.01\"]/n:Rubriques/n:Rubrique[@Code=\"S10.G00.01.003\"]/n:Value") : null;
      }
    }

    /// <summary>
    /// The fallback climbs four folders. For Root\Dossier\Paye.2020\Bases NEODeS\DSN
    /// Mensuelle\f.neodesebp it yields "Dossier".
    /// </summary>
    public string RaisonSociale => !string.IsNullOrEmpty(RaisonSocialeEmetteur) ? RaisonSocialeEmetteur : Path.GetFileName(Path.GetDirectoryName(Path.GetDirectoryName(Path.GetDirectoryName(Path.GetDirectoryName(PathName)))));

    /// <summary>
    /// Returns only the first matching element, and null when nothing matches.
    /// </summary>
    XElement Element(string XPath) => _xml.XPathSelectElement(XPath, _xmlNamespace);

    string Value(string XPath) => Element(XPath)?.Value;

    /// <summary>
    /// A new wrapper is built on every access. If the S21.G00.11 group is absent, it wraps a null
    /// element.
    /// </summary>
    XNode EtablissementNode => new XNode(_xml.XPathSelectElement("n:Fichier/n:SousGroupes/n:SousGroupe[@Code =\"S10.G00.00\"]/n:SousGroupes/n:SousGroupe[@Code=\"S20.G00.05\"]/n:SousGroupes/n:SousGroupe[@Code=\"S21.G00.06\"]/n:SousGroupes/n:SousGroupe[@Code=\"S21.G00.11\"]", _xmlNamespace), _xmlNamespace);

    /// <summary>
    /// Cached after the first read, so later XML changes made other than through AddSalarie are not
    /// seen.
    /// </summary>
    public XSalarie[] Salaries =>  _salaries ?? (_salaries = EtablissementNode.Xml.XPathSelectElements("n:SousGroupes/n:SousGroupe[@Code=\"S21.G00.30\"]", _xmlNamespace).Select((x) => new XSalarie(x, _xmlNamespace)).ToArray());

    public XBulletin[] Bulletins
    {
      get
      {
        // Flattens the bulletins in salarié order and skips salariés whose Bulletins is null.
        if (_bulletins == null)
        {
          var bulletins = new List<XBulletin>();
          foreach (var list in Salaries.Where((s) => s.Bulletins != null).Select((s) => s.Bulletins))
            bulletins.AddRange(list);
          _bulletins = bulletins.ToArray();
        }
        return _bulletins;
      }
    }

    /// <summary>
    /// Relies on how XBulletin compares for equality, tested against the bulletin's LastDSNXml.
    /// </summary>
    internal bool ContainsBulletins(Bulletin b) => Bulletins.Contains(b.LastDSNXml);

    internal static XDSN Load(string dsnPathName)
    {
      try
      {
        using (var xmlReader = XmlReader.Create(dsnPathName))
        {
          var xml = new XDSN()
          {
            PathName = dsnPathName,
            _xml = XDocument.Load(xmlReader),
            _xmlNamespace = new XmlNamespaceManager(xmlReader.NameTable)
          };
          // XPath 1.0 ignores a default namespace, so every query must name elements through the
          // "n" prefix mapped just below.
          xml._xmlNamespace.AddNamespace(string.Empty, "http://tempuri.org/N4DSDatabase.xsd");
          xml._xmlNamespace.AddNamespace("n", "http://tempuri.org/N4DSDatabase.xsd");
          xml._xmlNamespace.PushScope();
          return xml;
        }
      }
      catch
      {
        // Any failure, such as a missing file or malformed XML, becomes null. Callers use
        // null-conditional access on the result.
        return null;
      }
    }

    internal bool Save(string dsnPathName)
    {
      try
      {
        // Any exception is turned into false rather than thrown.
        _xml.Save(dsnPathName, SaveOptions.None);
        return true;
      }
      catch
      {
        return false;
      }
    }

    public XSalarie AddSalarie()
    {
      var salarie = new XSalarie(EtablissementNode.AddElement("S21.G00.30"), _xmlNamespace);
      // The new salarié is appended only to a cache that already exists. Otherwise the next
      // Salaries read finds it in the XML.
      if (_salaries != null)
        _salaries = _salaries.Append(salarie).ToArray();
      // Cleared so that Bulletins is rebuilt to include the new salarié's bulletins.
      _bulletins = null;
      return salarie;
    }

    public bool HasCotisation(string code, bool bNotZero) => Bulletins.Any((b) => b.HasCotisation(code, bNotZero));
    public bool HasCotisation(string code, Func<XCotisation, bool> criteria) => Bulletins.Any((b) => b.HasCotisation(code, criteria));
    /// <summary>
    /// A null MPD formats as empty text. The month name follows the current culture.
    /// </summary>
    public override string ToString() => $"{RaisonSociale} - {MPD:MMMM yyyy} ({Path.GetFileNameWithoutExtension(PathName)})";

    /// <summary>
    /// Path comparison ignores case; other must not be null.
    /// </summary>
    public bool IsSameFile(XDSN other) => string.Equals(PathName, other.PathName, StringComparison.InvariantCultureIgnoreCase);
  }
}
