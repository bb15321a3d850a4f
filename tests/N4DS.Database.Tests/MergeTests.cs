/*
 * Covers the merging of declarations. Merger accepts Fichiers of a single norme, runs on another
 * thread and hands its result to OnMergeEnd. Groups are joined through MergeKey, whose empty items
 * act as wildcards. The other tests check that MergeDelayed carries groups marked delayed into the
 * next month, that PrepareReplaceRules computes replacement values, and that a CRM report's
 * anomalies attach to the matching employee, contract or group.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Serialization;
using N4DS.Database;
using N4DS.Database.Merger;
using Xunit;

namespace DatabaseTests
{
  public class MergeTests
  {
    [Fact]
    public void MergerJoinsGroupsByKeyFillsEmptyValuesAndSumsAmounts()
    {
      var first = Sample.Load(Sample.Garage("01"));
      // The address is cleared in one copy only, so the merge must fill it in from the other copy.
      first.SetRubriqueValue(first.GetFirstRubrique("S10.G00.01.004"), "");
      var second = Sample.Load(Sample.Garage("01"));
      var merger = new Merger(Sample.Norme);
      merger.Add(first);
      merger.Add(second);
      Fichier merged = null;
      var done = new ManualResetEvent(false);
      // The merge ends on another thread: the handler stores the result and signals the event. The
      // 60 second wait keeps a stuck merge from hanging the run.
      merger.OnMergeEnd = (db, m, progress) => { merged = db; done.Set(); };
      merger.Start();
      Assert.True(done.WaitOne(60000));

      // Employees are joined by key, so the matricules appear once each and are not doubled.
      Assert.Equal(new[] { "001", "002", "003" }, merged.GetRubriques("S21.G00.30.019").Select(r => r.Value));
      // The two inputs are the same month, so each amount is summed with itself: 1925.00 becomes
      // 3850.00.
      Assert.Equal(new[] { "3850.00", "2926.00", "4774.00" }, merged.GetRubriques("S21.G00.50.004").Select(r => ((decimal)r.TypedValue).ToString("0.00", System.Globalization.CultureInfo.InvariantCulture)));
      Assert.Equal("1 rue de la Paix", merged.CommonValue("S10.G00.01.004"));
      var foreign = Sample.Load(Sample.Garage("01"));
      foreign.Norme = "P19V01";
      // Add rejects a Fichier built on another norme than the merger's, even after a merge has
      // run.
      Assert.Throws<System.InvalidOperationException>(() => merger.Add(foreign));
    }

    [Fact]
    public void EmptyKeyFieldsMatchAnyValueAlsoInADictionary()
    {
      var full = new MergeKey("S21.G00.30");
      full.AddItem("001");
      var joker = new MergeKey("S21.G00.30");
      joker.AddItem("");
      var other = new MergeKey("S21.G00.30");
      other.AddItem("002");
      // An empty key item matches any value, while two differing non-empty items do not match.
      Assert.True(full.Equals(joker));
      Assert.False(full.Equals(other));
      var groups = new Dictionary<MergeKey, string> { { full, "Jean" } };
      // The lookup through the wildcard key succeeds. A Dictionary requires equal keys to hash
      // alike, so MergeKey's hash cannot depend on the item that differs here.
      Assert.Equal("Jean", groups[joker]);
      Assert.False(groups.ContainsKey(other));
    }

    [Fact]
    public void DelayedGroupsMoveIntoTheNextDeclarationAndReplaceRulesAreComputed()
    {
      var january = Sample.Load(Sample.Garage("01"));
      var leroy = january.GetSousGroupes("S21.G00.30").Single(g => g.Matricule == "002");
      // Only this employee's single payment group is marked delayed.
      leroy.GetSousGroupesRecursive("S21.G00.50").Single().SetDelayed(true);
      var february = Sample.Load(Sample.Garage("02"));

      // The delayed group is copied into February's matching employee. It is appended after
      // February's own payment, which explains the date order asserted next.
      february.MergeDelayed(january);
      var versements = february.GetSousGroupes("S21.G00.30").Single(g => g.Matricule == "002").GetSousGroupesRecursive("S21.G00.50");
      Assert.Equal(new[] { "2020-02-29", "2020-01-31" }, versements.Select(v => v.GetRubriqueDirect("S21.G00.50.001").Value));

      var values = new Dictionary<Rubrique, string>();
      // PrepareReplaceRules adds to the dictionary it is given, one target value per rubrique to
      // change. In ReplaceCancel mode it sets S20.G00.05.002 to "03".
      february.SousGroupes[0].PrepareReplaceRules(1, ReplaceRuleToApply.ReplaceCancel, values);
      Assert.Equal("03", values.Single(v => v.Key.Code == "S20.G00.05.002").Value);
      // The dictionary is cleared so that the Cancel call is judged on its own output, which is
      // expected to be empty.
      values.Clear();
      february.SousGroupes[0].PrepareReplaceRules(1, ReplaceRuleToApply.Cancel, values);
      Assert.Empty(values);
    }

    [Fact]
    public void ACrmReportPutsItsAnomaliesOnTheEmployeeContractAndRubrique()
    {
      var db = Sample.Load(Sample.Garage("01"));
      // The CRM reports sit in a folder named after the declaration with a .CRM extension, and
      // this folder must hold exactly one file.
      var folder = Path.ChangeExtension(Sample.Garage("01"), ".CRM");
      NEODeS.CRM.rapport report;
      using (var reader = File.OpenText(Directory.GetFiles(folder).Single()))
        report = (NEODeS.CRM.rapport)new XmlSerializer(typeof(NEODeS.CRM.rapport)).Deserialize(reader);
      Assert.True(db.IsMatching(report));

      db.AddCRM("crm-dsn202001", report);

      Assert.True(db.HasCRM);
      // Check and then the rebind produce the error list in which the CRM anomalies appear, each
      // attached to its own source.
      db.Check();
      var errors = Sample.RebindErrors(db);
      var prenom = errors.Single(e => e.Message.StartsWith("Le prénom"));
      Assert.Equal(MessageType.Warning, prenom.ErrorType);
      Assert.Equal("S21.G00.30.004", prenom.SourceCode);
      Assert.Equal("001", prenom.SousGroupe.Matricule);
      var contrat = errors.Single(e => e.Message.StartsWith("La date de fin"));
      Assert.Equal(MessageType.Error, contrat.ErrorType);
      Assert.Equal("S21.G00.40", contrat.SousGroupe.Code);
      Assert.Equal("002", contrat.SousGroupe.Employe.Matricule);
      Assert.Equal("S20.G00.05", errors.Single(e => e.Message.StartsWith("Le numéro de fraction")).SousGroupe.Code);

      var february = Sample.Load(Sample.Garage("02"));
      // A report is tied to its own declaration, so it does not match the February file.
      Assert.False(february.IsMatching(report));
    }
  }
}
