/*
 * Checks the database layer of the declaration editor. StartCleanup calculates, sorts and checks
 * on another thread and signals the end through OnCleanupEnd. Check fills an error list that can
 * be counted and filtered by tool. Control-tool errors merge per rubrique, and display patterns
 * expand $code tokens. FindEngine moves from one match to the next, wraps around, and has an
 * asynchronous variant with a callback.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using N4DS.Database;
using N4DS.Database.Errors;
using N4DS.Database.Find;
using Xunit;

namespace DatabaseTests
{
  public class CleanupTests
  {
    [Fact]
    public void CleanupCalculatesSortsAndChecksOnItsThread()
    {
      var db = Sample.Load(Sample.Garage("01"));
      // The test sets the emitter SIREN and adds an individual with matricule 000. After cleanup,
      // calculation must have copied the SIREN into S21.G00.06.001. Sorting must put the new
      // individual first, and checking must report its mandatory rubriques as empty.
      db.SetRubriqueValue(db.GetFirstRubrique("S10.G00.01.001"), "552100554");
      var individus = db.GetSousGroupes("S21.G00.11").Single();
      var sortedFirst = individus.AddSousGroupe("S21.G00.30");
      db.SetRubriqueValue(sortedFirst.GetRubriqueDirect("S21.G00.30.019"), "000");
      var done = new ManualResetEvent(false);
      // The callback sets the event. WaitOne gives cleanup up to 60 seconds and returns false on
      // timeout.
      db.OnCleanupEnd = f => done.Set();

      db.StartCleanup();
      Assert.True(done.WaitOne(60000));

      Assert.Equal("552100554", db.GetFirstRubrique("S21.G00.06.001").Value);
      Assert.Equal(new[] { "000", "001", "002", "003" }, individus.SafeSousGroupes.Where(g => g.Code == "S21.G00.30").Select(g => g.Matricule));
      var errors = Sample.RebindErrors(db);
      Assert.Contains(errors, e => e.Location.SousGroupe == sortedFirst && e.Message == "Valeur non renseignée et rubrique obligatoire");
      // Masking with both flags must give zero, so cleanup cleared both NeedCalculation and
      // NeedCheck.
      Assert.Equal((Fichier.DirtyStatus)0, db.Dirty & (Fichier.DirtyStatus.NeedCalculation | Fichier.DirtyStatus.NeedCheck));
    }

    [Fact]
    public void TheChecksReportEachRuleOfTheNormeInTheErrorList()
    {
      var db = Sample.Load(Sample.Garage("01"));
      // The untouched sample calculates and checks with no error, so every message below comes
      // from a change made here.
      db.Calculate();
      db.Check();
      Assert.Empty(Sample.RebindErrors(db));
      // The Singleline, non-greedy pattern captures the first emitter sous-groupe with its
      // content. It is repeated with a 1 prefixed to each ID so the copy has different IDs and
      // breaks the at-most-one rule.
      var emetteur = Regex.Match(File.ReadAllText(Sample.Garage("01")), "<SousGroupe [^>]*Code=\"S10.G00.01\">.*?</SousGroupe>", RegexOptions.Singleline).Value;
      db = Sample.Bind(File.ReadAllText(Sample.Garage("01")).Replace(emetteur, emetteur + emetteur.Replace(" ID=\"", " ID=\"1")));

      // Each edit breaks one rule: a SIREN that fails validation, a forbidden character, a value
      // outside the list, a negative amount and a value under 5 characters. The last rubrique is
      // emptied through Value directly rather than SetRubriqueValue.
      db.SetRubriqueValue(db.GetFirstRubrique("S10.G00.01.001"), "732829321");
      db.SetRubriqueValue(db.GetFirstRubrique("S21.G00.30.002"), "DUPONT#");
      db.SetRubriqueValue(db.GetFirstRubrique("S21.G00.30.005"), "07");
      db.SetRubriqueValue(db.GetFirstRubrique("S21.G00.50.004"), "-12.5");
      db.SetRubriqueValue(db.GetFirstRubrique("S10.G00.01.002"), "123");
      db.GetFirstRubrique("S21.G00.30.001").Value = "";
      db.Check();

      var messages = Sample.RebindErrors(db).Select(e => e.Message).ToList();
      Assert.Contains("Le SIREN n'est pas valide", messages);
      Assert.Contains("Contient des caractères interdits : DUPONT#", messages);
      Assert.Contains("Valeur(s) incorrecte(s) : 07", messages);
      Assert.Contains("La valeur doit être supérieure à 0", messages);
      Assert.Contains("La valeur doit avoir au moins 5 caractère(s)", messages);
      Assert.Contains("Valeur non renseignée et rubrique obligatoire", messages);
      Assert.Contains("Le sous-groupe Émetteur est en trop : 1 occurrence(s) au maximum.", messages);
      // ErrorCount and the total text must match the number of messages, here 7.
      Assert.Equal(messages.Count, db.Errors.ErrorCount);
      Assert.Equal($"{messages.Count} erreurs.", db.Errors.DisplayTotalCount);

      // A filter on the Générateur tool empties the visible list but leaves the total unchanged.
      // The Éditeur filter without merging shows every error.
      db.Errors.SetFilter(new BindingListErrors.ErrorFilter { Tools = { "Générateur" } });
      Assert.Empty(db.Errors.BindingList);
      Assert.Equal($"{messages.Count} erreurs.", db.Errors.DisplayTotalCount);
      db.Errors.SetFilter(new BindingListErrors.ErrorFilter { MergeRubrics = false, Tools = { "Éditeur" } });
      Assert.Equal(messages.Count, db.Errors.BindingList.Count);
    }

    [Fact]
    public void ControlToolErrorsMergeIntoTheSameRubriqueAndPatternsSkipLiteralAsterisks()
    {
      var db = Sample.Load(Sample.Garage("01"));
      var rub = db.GetFirstRubrique("S21.G00.30.002");
      var tool = new N4DS.Norme.ControlToolDescription { ID = "DSNCTL", Description = "DSN-CTL" };
      var errors = new ControlToolsErrors();
      errors.Add(tool, rub, "Première");
      var more = new ControlToolsErrors();
      more.Add(tool, rub, "Seconde");
      more.Add(tool, db.GetFirstRubrique("S21.G00.30.001"), "Autre");
      // The two errors on the same rubrique end up in one list in insertion order. The other
      // rubrique keeps its own single error.
      errors.MergeErrors(more, 1);
      Assert.Equal(new[] { "Première", "Seconde" }, errors.GetErrors(rub).Select(e => e.Message));
      Assert.Single(errors.GetErrors(db.GetFirstRubrique("S21.G00.30.001")));

      // Only the $-prefixed code counts as a rubrique reference. The plain asterisks stay literal,
      // and the token is replaced by the rubrique's value.
      Assert.Equal(new[] { "S21.G00.30.002" }, DisplayPattern.GetRubriquesInPattern("Salarié * $S21.G00.30.002*"));
      Assert.Equal("Salarié * DUPONT", new DisplayPattern("Salarié * $S21.G00.30.002*").GetDisplayString(rub.Parent));
      Assert.Null(new ErrorSousGroupeStructure().SourceCode);
    }

    [Fact]
    public void FindGoesFromOneMatchToTheNextAndWrapsAround()
    {
      var db = Sample.Load(Sample.Garage("01"));
      // The search starts at the first sous-groupe and the text matches two rubriques in a row.
      // Setting From to the last match continues from it, and a third Next wraps back to the first
      // match.
      var engine = new FindEngine(db, new Position(db.SousGroupes[0]), "leroy");
      var first = engine.Next();
      Assert.Equal("S21.G00.30.002", first.Rubrique.Code);
      engine.From = first;
      var second = engine.Next();
      Assert.Equal("S21.G00.30.003", second.Rubrique.Code);
      engine.From = second;
      Assert.Equal(first, engine.Next());

      Assert.Equal("S21.G00.81.003", new FindEngine(db, new Position(db.SousGroupes[0]), "MONTANT D'ASSIETTE").Next().Rubrique.Code);

      Position found = null;
      var done = new ManualResetEvent(false);
      // StartNext searches asynchronously and passes the match to OnFindEnd. Starting from the
      // first match, it reports the second.
      engine.OnFindEnd = (e, p, progress) => { found = p; done.Set(); };
      engine.From = first;
      engine.StartNext(null);
      Assert.True(done.WaitOne(30000));
      Assert.Equal(second, found);
    }
  }
}
