/*
 * Loads the sample P20V01 norme once, with its scripts compiled, and binds declarations to it.
 * Load reads a file and passes the text to Bind. Bind deserializes a raw Fichier and rebinds it to
 * the norme through CloneAs, which reports what it changes into the given error collection.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using N4DS.Database;
using N4DS.Norme.File;
using Tools;

namespace DatabaseTests
{
  /// <summary>The sample standard and declarations of the stubs/ install.</summary>
  public static class Sample
  {
    public static string Root => Path.Combine(RepoRoot.Dir, "stubs", "Paie");

    /// <summary>
    /// Lazy&lt;T&gt; runs the detection and PrepareAssembly once, on first use, and shares the
    /// result across tests.
    /// </summary>
    static readonly Lazy<NormeFile> norme = new Lazy<NormeFile>(() =>
    {
      var normes = new NormeFileCollection();
      normes.DetectNormes(Path.Combine(Root, "Normes"));
      var n = normes.GetNormeFile("P20V01");
      n.PrepareAssembly();
      return n;
    });

    public static NormeFile Norme => norme.Value;

    /// <summary>
    /// The month is pasted into the file name: "01" gives dsn202001.neodesebp.
    /// </summary>
    public static string Garage(string month) => Path.Combine(Root, "Dossiers", "Garage Martin", "Paye.2020", "Bases NEODeS", "DSN Mensuelle", "dsn2020" + month + ".neodesebp");

    /// <summary>Reads a declaration file and binds it to the sample norme, the way the native format does.</summary>
    public static Fichier Load(string path, ErrorCollection errors = null)
    {
      using (var reader = File.OpenText(path))
        return Bind(reader.ReadToEnd(), errors);
    }

    public static Fichier Bind(string xml, ErrorCollection errors = null)
    {
      var raw = (Fichier)new XmlSerializer(typeof(Fichier)).Deserialize(new StringReader(xml));
      // Without an error collection, a new one is used and its contents are discarded.
      return raw.CloneAs(Norme, errors ?? new ErrorCollection());
    }

    public static System.Collections.Generic.List<N4DS.Database.Errors.ErrorBase> RebindErrors(Fichier db)
    {
      for (int i = 0; i < 10; i++)
        db.Errors.Rebind();
      // The binding list is copied, so later rebinds do not change the list the test inspects.
      return new System.Collections.Generic.List<N4DS.Database.Errors.ErrorBase>(db.Errors.BindingList);
    }
  }
}
