/*
 * Checks the fix engine against a fresh copy of the sample install. The bulletins to fix are read
 * from the folder's rectifiable declarations and filtered with FixEngine.NeedFix. They are then
 * run against the target declaration, which is changed in memory while a FixLog records each
 * action. Nothing reaches disk until FixLog.Commit. That call writes a backup of the target, saves
 * the target and writes a CSV report, and the last test checks all three on disk.
 */
using System.IO;
using System.Linq;
using System.Text;
using FixDSN_Maladie_doublee.Engine;
using FixDSN_Maladie_doublee.Entities;
using FixDSN_Maladie_doublee.Folders;
using Xunit;

namespace FixDSN.Tests
{
  public class FixTests
  {
    /// <summary>
    /// xUnit builds a new instance for each test, so each test gets its own temp copy of the
    /// install, and files written by Commit in one test are not seen by another.
    /// </summary>
    readonly SampleInstall install = new SampleInstall();
    readonly Folder garage;

    public FixTests()
    {
      garage = new Folder(install.Company("Dossiers", "Garage Martin"));
    }

    /// <summary>
    /// This rebuilds the bulletins from the rectifiable declarations on every call, so the rerun
    /// test gets the same four bulletins again and not objects changed by the first run.
    /// </summary>
    Bulletin[] FixableBulletins() => new DeclarationCollection(garage.RectifiableDSNs).Bulletins.Where(FixEngine.NeedFix).ToArray();

    [Fact]
    public void TheBulletinsToFixHaveACotisation075WithAnAssietteAndNeitherAmountNorOrganism()
    {
      // Two employees times two months (January and February 2020) gives four bulletins. The
      // sequence comparison also fixes their order.
      Assert.Equal(new[] { "Jean DUPONT 2020-01-31", "Jean DUPONT 2020-02-29", "Marie LEROY 2020-01-31", "Marie LEROY 2020-02-29" },
        FixableBulletins().Select(b => $"{b.Salarie} {b.Versement:yyyy-MM-dd}"));
    }

    [Fact]
    public void TheEngineCancelsEachAssietteInTheTargetAndRepeatsTheEmployeeWhoLeft()
    {
      var target = new Declaration(garage.TargetDSN);
      var log = new FixLog(target);
      // Run changes the target in place and appends its actions to the log.
      new FixEngine(FixableBulletins()).Run(target, log);

      // There is one SetCotisation per fixable bulletin, and each new value is the negated
      // assiette: -2500 for each month of employee 001 and -1900 for each month of employee 002.
      Assert.Equal(new[] { -2500m, -2500m, -1900m, -1900m }, log.OfType<FixLogActionSetCotisation>().Select(a => a.NewValue));
      // Only one employee is repeated. The description prefix is stripped so the remaining name
      // can be compared.
      Assert.Equal("Marie LEROY", log.OfType<FixLogActionRepeatSalarie>().Single().Description.Replace("Ajout du salarié sorti ", ""));
      Assert.True(log.NeedCommit);

      // Employee 002 is missing from the target, so it is added with contract 00002, one end of
      // contract and a single bulletin paid 2020-03-31. That bulletin carries both cancelling 075
      // cotisations with amount 0.
      var leroy = target.Xml.Salaries.Single(s => s.Matricule == "002");
      var contrat = leroy.Contrats.Single();
      Assert.Equal("00002", contrat.Numero);
      Assert.Single(contrat.FinContrats);
      var bulletin = leroy.Bulletins.Single();
      Assert.Equal(new System.DateTime(2020, 3, 31), bulletin.Versement);
      var cotisations = bulletin.BaseAssujetties.SelectMany(b => b.Cotisations).ToArray();
      Assert.Equal(new decimal?[] { -1900m, -1900m }, cotisations.Select(c => c.Assiette));
      Assert.All(cotisations, c => { Assert.Equal("075", c.Code); Assert.Equal(0m, c.Montant); });

      // Employee 001 already has a bulletin in the target. It gains bases attached to January and
      // February, each with assiette -2500 and a base Montant of -2500.
      var dupont = target.Xml.Salaries.Single(s => s.Matricule == "001").Bulletins.Single();
      var fixedBases = dupont.BaseAssujetties.Where(b => b.HasCotisation("075", c => c.Assiette == -2500m)).ToArray();
      Assert.Equal(new[] { "2020-01-01", "2020-02-01" }, fixedBases.Select(b => b.DebutRattachement.Value.ToString("yyyy-MM-dd")));
      Assert.All(fixedBases, b => Assert.Equal(-2500m, b.Montant));
    }

    [Fact]
    public void ASecondRunFindsTheRectificationsAlreadyThereAndAddsNoCotisation()
    {
      var target = new Declaration(garage.TargetDSN);
      // This first log is never committed. The second run sees the changes only because it reuses
      // the same in-memory target.
      new FixEngine(FixableBulletins()).Run(target, new FixLog(target));
      var again = new FixLog(target);
      new FixEngine(FixableBulletins()).Run(target, again);
      Assert.Empty(again.OfType<FixLogActionSetCotisation>());
      // The second run logs one NotSetCotisation for each of the four bulletins and repeats no
      // base.
      Assert.Equal(4, again.OfType<FixLogActionNotSetCotisation>().Count());
      Assert.Empty(again.OfType<FixLogActionRepeatBase>());
    }

    [Fact]
    public void ABulletinsCotisationsIncludeThoseAddedAfterAFirstReadAndItsRemunerationsKnowTheirEmployee()
    {
      var bulletin = FixableBulletins().First();
      Assert.All(bulletin.Remunerations, r => Assert.Same(bulletin.Salarie, r.Salarie));
      // The counts are taken first, then one cotisation is added to an existing base and one to a
      // newly added base. Both totals must grow by two, so neither list is frozen at the first
      // read.
      var count = bulletin.GetCotisations("075").Length;
      var all = bulletin.Cotisations.Length;

      bulletin.BaseAssujetties.First().AddCotisation("075", null, 10m, 0m);
      bulletin.AddBaseAssujettie(null, "03", null, null).AddCotisation("075", null, 20m, 0m);

      Assert.Equal(count + 2, bulletin.GetCotisations("075").Length);
      Assert.Equal(all + 2, bulletin.Cotisations.Length);
    }

    [Fact]
    public void CommitBacksUpTheTargetSavesItAndWritesTheCsvLog()
    {
      var original = File.ReadAllText(garage.TargetDSNPath);
      var target = new Declaration(garage.TargetDSN);
      var log = new FixLog(target);
      new FixEngine(FixableBulletins()).Run(target, log);

      // Commit returns the path of the CSV report it wrote.
      var report = log.Commit();

      var dir = install.DsnFolder("Garage Martin");
      // The backup takes the target's file name plus a _backup_Fix suffix. Single also proves that
      // one commit makes exactly one backup.
      var backup = Directory.GetFiles(dir, "dsn202003.neodesebp_backup_Fix*").Single();
      Assert.Equal(original, File.ReadAllText(backup));
      Assert.Equal(dir, Path.GetDirectoryName(report));
      Assert.StartsWith("dsn202003_Fix", Path.GetFileName(report));
      // The report is read as Windows-1252, with one line per logged action.
      var lines = File.ReadAllLines(report, Encoding.GetEncoding("Windows-1252"));
      Assert.Equal(log.Count(), lines.Length);
      Assert.Contains(lines, l => l.Contains("\"Ajout du salarié sorti Marie LEROY\""));
      // A new Folder reads the target from disk, so employee 002 is found only if Commit saved the
      // file.
      var saved = new Folder(install.Company("Dossiers", "Garage Martin")).TargetDSN;
      Assert.Contains(saved.Salaries, s => s.Matricule == "002");
    }
  }
}
