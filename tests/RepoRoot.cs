using System;
using System.IO;

/// <summary>The repository's root (the folder holding stubs/Paie), found upward from the test's output folder; shared by the test projects.</summary>
internal static class RepoRoot
{
  public static string Dir
  {
    get
    {
      var dir = AppDomain.CurrentDomain.BaseDirectory;
      while (!Directory.Exists(Path.Combine(dir, "stubs", "Paie")))
        dir = Path.GetDirectoryName(dir);
      return dir;
    }
  }
}
