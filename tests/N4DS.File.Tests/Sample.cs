using System;
using System.IO;
using N4DS.Norme.File;
using Xunit;

// The editor test loads the normes anew: its scripts must not be compiled while another test compiles them.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FileTests
{
  /// <summary>The sample install of stubs/, and temp folders for what the tests write.</summary>
  public static class Sample
  {
    public static string Root => Path.Combine(RepoRoot.Dir, "stubs", "Paie");

    static readonly Lazy<NormeFileCollection> normes = new Lazy<NormeFileCollection>(() =>
    {
      var c = new NormeFileCollection();
      c.DetectNormes(Path.Combine(Root, "Normes"));
      return c;
    });

    public static NormeFileCollection Normes => normes.Value;

    public static NormeFile Norme => Normes.GetNormeFile("P20V01");

    public static string Garage(string month) => Path.Combine(Root, "Dossiers", "Garage Martin", "Paye.2020", "Bases NEODeS", "DSN Mensuelle", "dsn2020" + month + ".neodesebp");

    public static string GarageText => Path.Combine(Root, "Dossiers", "Garage Martin", "Paye.2020", "Déclarations", "DSN Mensuelle", "dsn202002.dsn");

    public static string TempDir()
    {
      var dir = Path.Combine(Path.GetTempPath(), "n4dsfile-" + Guid.NewGuid().ToString("N"));
      Directory.CreateDirectory(dir);
      return dir;
    }
  }
}
