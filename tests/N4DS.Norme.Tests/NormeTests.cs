/*
 * Tests NormeFileCollection detection and the Norme lookups on the sample P20V01. Edited copies
 * check that a norme without generators still prepares, that tool settings and models keep their
 * values, and how Context picks the closest filtered pattern. Most values an answer depends on,
 * such as cardinality, default value or list, vary with the keys of a Context.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using N4DS.Norme.ControlTools;
using N4DS.Norme.File;
using N4DS.Norme;
using Xunit;

namespace NormeTests
{
  public class NormeFileTests
  {
    [Fact]
    public void DetectionFindsTheNormesOfAFolderAndReportsNoneForABadFile()
    {
      var dir = Sample.CopyNormes();
      // One file has a non-numeric year and the other has a foreign root. Detection skips both and
      // keeps only P20V01.
      File.WriteAllText(Path.Combine(dir, "broken.xml"), "<Norme xmlns=\"N4DSNorme\"><Annee>deux mille</Annee></Norme>");
      File.WriteAllText(Path.Combine(dir, "other.xml"), "<Autre />");
      var normes = new NormeFileCollection();
      normes.DetectNormes(dir);
      Assert.Equal(new[] { "P20V01" }, normes.Normes.Select(n => n.Nom));
      Assert.Single(normes.ValidNormes);
      Assert.Null(normes.GetNormeFile("P19V01"));
      Assert.Equal(7, normes.ControlTools.Count());
      Assert.Equal("DSN (N4DS texte) (*.dsn)|*.dsn|DUCS (Coplat) (*.ducs)|*.ducs|Tous les types (*.*)|*.*", normes.GeneratedFileDialogFilter.Filter);
      Assert.Equal("Déclarations DSN (*.neodesebp)|*.neodesebp|Tous les types (*.*)|*.*", normes.DatabaseFileDialogFilter.Filter);
      var database = normes.GetNormeFile("P20V01").DatabaseFileDialogFilter;
      // Copying a FileFilter must reproduce the same filter string.
      Assert.Equal(database.Filter, new Tools.FileFilter(database).Filter);
      // Patterns are separated by ';', and with EveryFile off only the listed extensions are
      // accepted.
      Assert.True(new Tools.FileFilter("DSN", "*.dsn;*.txt") { EveryFile = false }.IsAccepted("/tmp/dsn202002.txt"));
    }

    [Fact]
    public void AttachPreparesTheValueListsFromValuesIncludesAndImports()
    {
      var norme = Sample.Norme;
      var cotisations = norme.GetEnumeration("CODECOT");
      Assert.Equal("Cotisation Assurance Maladie", cotisations.ListValue("075").DisplayName);
      Assert.Equal("Maladie", cotisations.ListValue("075").ShortName);
      var motifs = norme.GetEnumeration("MOTIFTOUS");
      // ActiveValuesList leaves out deleted values such as 123.
      Assert.Equal(new[] { "011", "031", "059", "099" }, motifs.ActiveValuesList.Select(v => v.Value));
      // MOTIFTOUS shows the code before each description, while MOTIF shows the plain description.
      Assert.Equal("059 - Démission", motifs.ListValue("059").DisplayName);
      Assert.Equal("Démission", norme.GetEnumeration("MOTIF").ListValue("059").DisplayName);
      Assert.True(motifs.IsDeleted("123"));
      Assert.Equal("S21.G00.81", norme.GetOwner("S21.G00.81.003").Code);
    }

    [Fact]
    public void LookUpsFindGroupsRubriquesAndTheRulesOfAContext()
    {
      var norme = Sample.Norme;
      Assert.True(norme.GetSousGroupe("S21.G00.81", out var parent, out var cotisation));
      Assert.Equal("S21.G00.78", parent.Code);
      Assert.True(cotisation.IsRepeatable);
      Assert.False(norme.GetSousGroupe("S10.G00.01").IsRepeatable);
      Assert.Equal("Montant d'assiette", norme.GetRubrique("S21.G00.81.003").Description);
      Assert.Equal("S20.G00.05.002", norme.GetRubriqueByContext("type").Code);

      var individu = norme.GetSousGroupe("S21.G00.30");
      // The cardinality depends on the context: type 02 allows no individu, and type 01 allows up
      // to int.MaxValue.
      Assert.Equal(0, individu.GetCardinalite(new Provider("type", "02")).MaxCount);
      Assert.Equal(int.MaxValue, individu.GetCardinalite(new Provider("type", "01")).MaxCount);

      var devise = norme.GetRubrique("S20.G00.05.010");
      var mensuelle = new Context();
      mensuelle.SetKey("nature", "01");
      Assert.Equal("01", devise.GetValue(mensuelle).DefaultValue);
      // An empty context matches no value filter, so GetValue gives null.
      Assert.Null(devise.GetValue(new Context()));
      Assert.Equal("DEVISE", devise.GetValuesList(mensuelle).ID);
      Assert.False(devise.IsNeeded(mensuelle));

      var montant = norme.GetRubrique("S21.G00.81.003");
      Assert.True(montant.GetConstraint(mensuelle).IsSigned);
      Assert.Equal("99999999.99", montant.GetConstraint(mensuelle).MaxValue);
      Assert.Equal(11, montant.GetLength(mensuelle).Max);
      Assert.Equal("0.00", montant.N4DS.Format);
      Assert.True(norme.GetRubrique("S21.G00.06.001").IsCalculated(mensuelle));

      Assert.Equal(eTypeDeclaration.DSN, norme.GetTypeDeclaration("01"));
      Assert.Equal("net-entreprises", norme.GetDeclarationSite("01").Name);
      Assert.Equal("dsn", norme.GetGenerator(GeneratorFormat.N4DST).Extension);
      Assert.Equal(new[] { "DSNCLOUD" }, norme.GetControlTool("01").Select(t => t.ID));
      // Each table starts with the _Delayed column followed by the R-prefixed rubrique columns.
      Assert.StartsWith("CREATE TABLE \"Envoi\"(\"_Delayed\" INTEGER, \"R001\" TEXT", norme.SQLCreateStrings);
      // The insert names the parent's key column after the parent's table and binds one @
      // parameter for each column.
      Assert.Equal("INSERT INTO \"Cotisation\"(\"_BaseAssujettieId\", \"_Delayed\", \"R001\", \"R002\", \"R003\", \"R004\") VALUES (@_BaseAssujettieId, @_Delayed, @R001, @R002, @R003, @R004)",
        cotisation.GetSQLInsertString(parent));
    }

    [Fact]
    public void ANormeWithoutGeneratorsOrParentTableStillAnswersAndItsToolsSettingsAndModelsKeepTheirValues()
    {
      var path = Path.Combine(Sample.CopyNormes(), "P20V01.xml");
      // Removes the generators and the Versement SQL name. Preparing must still succeed, with no
      // generator and with SQL strings still built.
      File.WriteAllText(path, Regex.Replace(File.ReadAllText(path), "<Generators>.*?</Generators>", "", RegexOptions.Singleline).Replace("<SQL Name=\"Versement\" />", ""));
      var norme = Norme.Deserialize(path);
      norme.Prepare(path);
      Assert.Null(norme.GetGenerator(GeneratorFormat.N4DST));
      Assert.Contains("CREATE TABLE \"Remuneration\"(\"_Delayed\" INTEGER", norme.SQLCreateStrings);

      var clone = Sample.Norme.ControlTools.Single(t => t.ID == "DSNFPOCCLOUD").Clone();
      // Clone must keep both NeedFPOC and its Specified flag, or the flag would not be serialized.
      Assert.True(clone.NeedFPOC && clone.NeedFPOCSpecified);

      // After is written behind the collection, so it only reads back as "suite" if reading the
      // collection stops at the collection's own end.
      var settings = new SettingsHolder { Tools = new SettingsCollection(), After = "suite" };
      settings.Tools.Tools.Add("DSNVAL", new Settings { Path = "/opt/dsnval.cmd" });
      var serializer = new XmlSerializer(typeof(SettingsHolder));
      var text = new StringWriter();
      serializer.Serialize(text, settings);
      var read = (SettingsHolder)serializer.Deserialize(new StringReader(text.ToString()));
      Assert.Equal("/opt/dsnval.cmd", read.Tools.Tools["DSNVAL"].Path);
      Assert.Equal("suite", read.After);

      // Models whose paths differ only by case are equal, so the set keeps one.
      Assert.Single(new HashSet<N4DS.Norme.ModeleStimul.NodeStimul> { new N4DS.Norme.ModeleStimul.ModeleStimul("Etats\\A.mrt", "A.mrt"), new N4DS.Norme.ModeleStimul.ModeleStimul("etats\\a.mrt", "a.mrt") });
    }

    /// <summary>
    /// XmlSerializer needs a public type with public fields to wrap the collection.
    /// </summary>
    public class SettingsHolder
    {
      public SettingsCollection Tools;
      public string After;
    }

    [Fact]
    public void TheClosestPatternHasTheMostMatchingKeysAndFallsBackOnTheEmptyFilter()
    {
      // The empty filter matches any context. The other filters need every key they name to be
      // present in the context.
      var patterns = new[] { new FilterLength { Filter = "", Max = 1 }, new FilterLength { Filter = "a=1", Max = 2 }, new FilterLength { Filter = "a=1;b=2", Max = 3 }, new FilterLength { Filter = "c=3", Max = 4 } };
      var context = new Context();
      Assert.Equal(1, ((Length)context.GetClosestPattern(patterns)).Max);
      context.SetKey("a", "1");
      Assert.Equal(2, ((Length)context.GetClosestPattern(patterns)).Max);
      // The key "B" matches the filter's "b", so both keys of "a=1;b=2" match, and it beats "a=1",
      // which matches one key: Max 3.
      context.SetKey("B", "2");
      Assert.Equal(3, ((Length)context.GetClosestPattern(patterns)).Max);
      // With no empty filter left and key c absent from the context, no pattern fits and the
      // result is null.
      Assert.Null(context.GetClosestPattern(patterns.Skip(3)));
      Assert.Null(context.GetClosestPattern(null));
    }

    /// <summary>
    /// Gives the same one-key context for every strategy.
    /// </summary>
    class Provider : IContextProvider
    {
      readonly Context context = new Context();
      public Provider(string key, string value) => context.SetKey(key, value);
      public Context GetContext(FilterInsideStrategy strategy) => context;
    }
  }
}
