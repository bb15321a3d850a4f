/*
 * Checks how folders are found and judged. FolderCollection.Load merges the company folders of the
 * user folder tree with the entries of the recent-list registry key. Folder then picks the target
 * declaration and its declared file, and decides validity from the norme, the engine version, the
 * year and how many declarations exist. Tests change registry keys and sample files freely. Each
 * test's SampleInstall constructor copies the files anew and recreates both keys, so these changes
 * do not carry over.
 */
using System.IO;
using System.Linq;
using FixDSN_Maladie_doublee.Folders;
using FixDSN_Maladie_doublee.Utilities;
using Microsoft.Win32;
using Xunit;

namespace FixDSN.Tests
{
  public class FolderTests
  {
    readonly SampleInstall install = new SampleInstall();

    [Fact]
    public void LoadListsTheFixableFoldersOfTheUserFoldersAndOfTheRecentList()
    {
      var folders = new FolderCollection();
      folders.Load();
      Assert.Equal(new[] { "Boulangerie Petit", "Garage Martin", "Pharmacie Durand" }, folders.Select(f => f.RaisonSociale).OrderBy(n => n));
      // The recent-list entry points at a company outside the Dossiers tree, and its EPAPath is
      // that entry's .epa path.
      Assert.Equal(install.Company("Autres dossiers", "Pharmacie Durand"), folders.Single(f => f.RaisonSociale == "Pharmacie Durand").EPAPath);
    }

    [Fact]
    public void WithoutTheRecentListOrTheInstallKeyTheUserFoldersStillLoadAndNoEditorStarts()
    {
      // With the recent-list key removed, only the company reached through the recent list
      // disappears. The two from the user folders still load.
      Registry.CurrentUser.DeleteSubKeyTree(@"Software\PRIVIVAN\FoldersMRU\Paye");
      var folders = new FolderCollection();
      folders.Load();
      Assert.Equal(new[] { "Boulangerie Petit", "Garage Martin" }, folders.Select(f => f.RaisonSociale).OrderBy(n => n));

      // With the install key gone, the Normes path becomes null. EditeurN4DS.Run must then return
      // without throwing.
      Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\WOW6432Node\PRIVIVAN\Applications\533E0D04-BF7B-489d-9A6F-11BC88227E1F\24.3");
      Assert.Null(SpecialPRIVIVANPath.Normes);
      EditeurN4DS.Run(install.Company("Dossiers", "Garage Martin"));
    }

    [Fact]
    public void AFolderWhoseLastDeclarationIsInAnotherNormeIsRefused()
    {
      // The last declaration here is in norme P19V01. The folder is refused, yet TargetDSN still
      // loads so its norme can be read.
      var folder = new Folder(install.Company("Dossiers", "Ancien Dossier"));
      Assert.False(folder.IsValid);
      Assert.False(folder.IsFixable);
      Assert.Equal("P19V01", folder.TargetDSN.Norme);
    }

    [Fact]
    public void TheDeclaredFileIsLookedForInTheYearsDeclarationsFolder()
    {
      var garage = new Folder(install.Company("Dossiers", "Garage Martin"));
      // The expected path is built under Paye.2020/Déclarations/DSN Mensuelle from the target's
      // base name with a .dsn extension. The file is absent in one sample and present in the
      // other, so both cases are covered.
      Assert.Equal(Path.Combine(install.Root, "Dossiers", "Garage Martin", "Paye.2020", "Déclarations", "DSN Mensuelle", "dsn202003.dsn"), garage.TargetDeclaredPath);
      Assert.False(File.Exists(garage.TargetDeclaredPath));
      Assert.True(File.Exists(new Folder(install.Company("Dossiers", "Boulangerie Petit")).TargetDeclaredPath));
    }

    [Fact]
    public void AReplacingDeclarationHidesTheOneItReplacesAndBecomesTheTarget()
    {
      var dir = install.DsnFolder("Garage Martin");
      // A copy named with _Remplace replaces dsn202003 in DSNPaths. It keeps the period order and
      // becomes the target.
      File.Copy(Path.Combine(dir, "dsn202003.neodesebp"), Path.Combine(dir, "DSN202003_Remplace.neodesebp"));
      var folder = new Folder(install.Company("Dossiers", "Garage Martin"));
      Assert.Equal(new[] { "dsn202001", "dsn202002", "DSN202003_Remplace" }, folder.DSNPaths.Select(Path.GetFileNameWithoutExtension));
      Assert.EndsWith("DSN202003_Remplace.neodesebp", folder.TargetDSN.PathName);
    }

    [Fact]
    public void ValidityNeedsTwoDeclarationsAndATargetOfEngine24_3In2020()
    {
      var dir = install.DsnFolder("Garage Martin");
      var epa = install.Company("Dossiers", "Garage Martin");
      var target = Path.Combine(dir, "dsn202003.neodesebp");
      var text = File.ReadAllText(target);

      // Each change is applied to the original text, not stacked on the last one. Engine 24.2.9 is
      // refused, a period moved into 2021 is refused, and the original file is accepted.
      File.WriteAllText(target, text.Replace("GenEngineVersion=\"24.3.1\"", "GenEngineVersion=\"24.2.9\""));
      Assert.False(new Folder(epa).IsValid);

      File.WriteAllText(target, text.Replace(">2020-03-01<", ">2021-03-01<"));
      Assert.False(new Folder(epa).IsValid);

      File.WriteAllText(target, text);
      Assert.True(new Folder(epa).IsValid);
      // Once the January and February declarations are deleted, only the target is left and the
      // folder is refused.
      File.Delete(Path.Combine(dir, "dsn202001.neodesebp"));
      File.Delete(Path.Combine(dir, "dsn202002.neodesebp"));
      Assert.False(new Folder(epa).IsValid);
    }
  }
}
