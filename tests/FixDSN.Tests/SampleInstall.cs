using System;
using System.IO;
using Microsoft.Win32;
using Xunit;

// The tests share the registry keys that point at their copy of the sample install.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FixDSN.Tests
{
  /// <summary>A fresh copy of the sample install (stubs/Paie) in a temp folder, registered the way the start command does.</summary>
  public sealed class SampleInstall
  {
    public static string RepoRoot => global::RepoRoot.Dir;

    public string Root { get; } = Path.Combine(Path.GetTempPath(), "fixdsn-tests-" + Guid.NewGuid().ToString("N"));

    public SampleInstall()
    {
      Copy(Path.Combine(RepoRoot, "stubs", "Paie"), Root);
      using (var key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\WOW6432Node\PRIVIVAN\Applications\533E0D04-BF7B-489d-9A6F-11BC88227E1F\24.3"))
        key.SetValue("Path", Path.Combine(Root, "WinPaye.exe"));
      using (var key = Registry.CurrentUser.CreateSubKey(@"Software\PRIVIVAN\FoldersMRU\Paye\dossier1"))
      {
        key.SetValue("Path", Company("Autres dossiers", "Pharmacie Durand"));
        key.SetValue("Name", "Pharmacie Durand");
      }
    }

    public string Company(string parent, string name) => Path.Combine(Root, parent, name, name + ".epa");

    public string DsnFolder(string name) => Path.Combine(Root, "Dossiers", name, "Paye.2020", "Bases NEODeS", "DSN Mensuelle");

    static void Copy(string from, string to)
    {
      Directory.CreateDirectory(to);
      foreach (var file in Directory.GetFiles(from))
        File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
      foreach (var dir in Directory.GetDirectories(from))
        Copy(dir, Path.Combine(to, Path.GetFileName(dir)));
    }
  }
}
