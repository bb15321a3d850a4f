/*
 * Checks how a Fichier is created from a norme, bound from XML and queried. Each test builds its
 * database through Fichier.Create or through the Sample helpers, which deserialize the XML and
 * rebind it to the P20V01 norme. After creating or binding, the tests compare TotalRubricCount
 * with a recursive count over the group tree, so the two must always agree.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using N4DS.Database;
using Tools;
using Xunit;

namespace DatabaseTests
{
  public class FichierTests
  {
    /// <summary>
    /// Adds the rubriques of each group to those of all its nested groups. The recursion stops at
    /// groups that have no subgroups.
    /// </summary>
    static int CountRubriques(IEnumerable<SousGroupe> groups) => groups.Sum(g => g.SafeRubriques.Count + CountRubriques(g.SafeSousGroupes));

    [Fact]
    public void CreateBuildsTheMandatoryGroupsWithDefaultAndPresetValues()
    {
      // The preset values are keyed by full rubrique code and can be typed, here a string and a
      // DateTime. All other rubriques get their default values.
      var db = Fichier.Create(Sample.Norme, new Dictionary<string, object> { { "S10.G00.01.003", "Société Test" }, { "S20.G00.05.005", new System.DateTime(2020, 4, 1) } });
      Assert.Equal(new[] { "S10.G00.00" }, db.SousGroupes.Select(g => g.Code));
      Assert.Equal(new[] { "S10.G00.01", "S20.G00.05" }, db.SousGroupes[0].SafeSousGroupes.Select(g => g.Code));
      Assert.Single(db.GetSousGroupes("S21.G00.11"));
      // GetSousGroupes returns null rather than an empty sequence when no group has the code, so
      // callers must check for null before enumerating.
      Assert.Null(db.GetSousGroupes("S21.G00.30"));
      Assert.Equal("Société Test", db.CommonValue("S10.G00.01.003"));
      Assert.Equal(new System.DateTime(2020, 4, 1), db.GetFirstRubrique("S20.G00.05.005").TypedValue);
      Assert.NotEmpty(db.ReferenceEnvoi);
      Assert.Equal(CountRubriques(db.SousGroupes), db.TotalRubricCount);

      // CreateEmpty builds no groups at all but still records the norme's name.
      var empty = Fichier.CreateEmpty(Sample.Norme);
      Assert.Empty(empty.SousGroupes);
      Assert.Equal("P20V01", empty.Norme);
    }

    [Fact]
    public void BindingDropsWhatTheNormeLacksAndAddsWhatItRequires()
    {
      // The replacement only happens if the sample holds this exact XML text. If the text differs,
      // nothing is replaced and errors.Single below fails.
      var xml = File.ReadAllText(Sample.Garage("01"))
        .Replace("<Rubrique Code=\"S10.G00.01.003\"><Value>Garage Martin</Value></Rubrique>", "<Rubrique Code=\"S10.G00.01.099\"><Value>?</Value></Rubrique>");
      var errors = new ErrorCollection();
      // Binding should drop the unknown .099 rubrique with a single warning that names it. It
      // should also recreate the required .003 rubrique with an empty value.
      var db = Sample.Bind(xml, errors);
      var error = errors.Single();
      Assert.Equal(Error.ErrorType.Warning, error.Type);
      Assert.Contains("S10.G00.01.099", error.Message);
      Assert.Equal(1, errors.WarningCount);
      Assert.NotNull(db.GetFirstRubrique("S10.G00.01.003"));
      Assert.Equal(string.Empty, db.GetFirstRubrique("S10.G00.01.003").Value);
      Assert.Null(db.GetFirstRubrique("S10.G00.01.099"));
      Assert.Equal(CountRubriques(db.SousGroupes), db.TotalRubricCount);

      var individu = db.GetSousGroupes("S21.G00.30").First();
      // An ID that is not a GUID is expected to be replaced by FixGuids with a fresh, non-empty
      // GUID.
      individu.ID = "x";
      db.FixGuids();
      Assert.True(System.Guid.TryParse(individu.ID, out var id) && id != System.Guid.Empty);
    }

    [Fact]
    public void QueriesFindRubriquesGroupsAndEmployees()
    {
      var db = Sample.Load(Sample.Garage("01"));
      // GetRubriques yields occurrences in document order, one per employee.
      Assert.Equal(new[] { "001", "002", "003" }, db.GetRubriques("S21.G00.30.019").Select(r => r.Value));
      Assert.Equal("Garage Martin", db.CommonValue("S10.G00.01.003"));
      Assert.Equal(Fichier.CodeEnvoi.Reel, db.TypeEnvoi);
      Assert.Equal(N4DS.Norme.eTypeDeclaration.DSN, db.TypeDeclaration);
      Assert.Single(db.GetDeclarationsEntreprises());
      var leroy = db.GetSousGroupes("S21.G00.30").Single(g => g.Matricule == "002");
      Assert.Equal("2900275234567", leroy.NIR);
      Assert.True(leroy.IsEmploye);
      // The cotisation group is nested under the employee. Its Employe links back to that same
      // instance, and its Entreprise resolves to the enclosing S21.G00.06 group.
      var cotisation = leroy.GetSousGroupesRecursive("S21.G00.81").First();
      Assert.Same(leroy, cotisation.Employe);
      Assert.Equal("S21.G00.06", cotisation.Entreprise.Code);
      Assert.Equal("Individu", leroy.DisplayString);
      // The regex is anchored and its dots are escaped, so only the exact group code is counted.
      Assert.Equal(3, db.GetGroupesOccurencesCount(new System.Text.RegularExpressions.Regex("^S21\\.G00\\.30$")));
    }
  }
}
