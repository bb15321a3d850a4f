/*
 * Loads the sample normes folder once for all tests and makes disposable copies of it. Tests that
 * edit a norme work on a copy, so the shared folder stays unchanged.
 */
using System;
using System.IO;
using N4DS.Norme;
using N4DS.Norme.File;

namespace NormeTests
{
  /// <summary>The sample standard of the stubs/ install, loaded once.</summary>
  public static class Sample
  {
    public static string NormesDir => Path.Combine(RepoRoot.Dir, "stubs", "Paie", "Normes");

    static readonly Lazy<NormeFileCollection> normes = new Lazy<NormeFileCollection>(() =>
    {
      var c = new NormeFileCollection();
      c.DetectNormes(NormesDir);
      return c;
    });

    public static NormeFileCollection Normes => normes.Value;

    public static NormeFile P20V01 => Normes.GetNormeFile("P20V01");

    public static Norme Norme => P20V01.Norme;

    /// <summary>A temp folder holding a copy of the sample normes.</summary>
    public static string CopyNormes()
    {
      // A GUID-named folder keeps runs apart. GetFiles copies only the top-level files, so
      // subfolders such as models are not copied.
      var dir = Path.Combine(Path.GetTempPath(), "normes-" + Guid.NewGuid().ToString("N"));
      Directory.CreateDirectory(dir);
      foreach (var file in Directory.GetFiles(NormesDir))
        File.Copy(file, Path.Combine(dir, Path.GetFileName(file)));
      return dir;
    }
  }
}
