/*
 * Compiles and runs the norme's scripts as calculation and constraint processors against an
 * in-memory IObject. Edited copies get a random norme name, so their compiled assemblies cannot
 * collide with the one built for P20V01. Other tests cover decimal reads, the encoding of script
 * class names and the listing of report models.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using N4DS.Norme.ModeleStimul;
using Tools.Scripts;
using N4DS.Norme;
using Xunit;

namespace NormeTests
{
  public class ScriptTests
  {
    /// <summary>
    /// Stores headings in a dictionary and returns null for unknown codes. Counts and amounts
    /// always return zero and there are no groups, so scripts see only the headings set here.
    /// </summary>
    class Values : IObject
    {
      public Dictionary<string, string> Headings = new Dictionary<string, string>();
      public string GetHeadingValue(string headingCode) => Headings.TryGetValue(headingCode, out var v) ? v : null;
      public decimal GetHeadingAmount(string headingCode) => 0m;
      public void SetHeadingValue(string headingCode, string value) => Headings[headingCode] = value;
      public int GetHeadingCount(Regex regex, bool countEmptyValue, bool countDelayed) => 0;
      public int GetGroupCount(Regex regex) => 0;
      public IEnumerable<IObject> Groups(string headingCode) => new IObject[0];
    }

    [Fact]
    public void TheNormesScriptsCompileAndRunAsCalculationAndConstraint()
    {
      var normeFile = Sample.P20V01;
      normeFile.PrepareAssembly();
      var context = new Context();
      var values = new Values();

      values.Headings["S10.G00.01.001"] = "732829320";
      // The calculation writes its result back through SetHeadingValue. Apply returns null when it
      // succeeds.
      var calc = normeFile.Norme.GetRubrique("S21.G00.06.001").GetCalcProcessor(context, normeFile.Scripts, values);
      Assert.Null(calc.Apply());
      Assert.Equal("732829320", values.Headings["S21.G00.06.001"]);
      // Apply returns null when the value is valid and the message text when it is not.
      var constraint = normeFile.Norme.GetRubrique("S10.G00.01.001").GetConstraintProcessors(context, normeFile.Scripts, values).Single();
      Assert.Null(constraint.Apply());

      // Changing one digit makes the constraint fail with its message.
      values.Headings["S10.G00.01.001"] = "732829321";
      Assert.Equal("Le SIREN n'est pas valide", constraint.Apply());
    }

    [Fact]
    public void AScriptThatDoesNotCompileLeavesTheNormeWithoutScriptsAndItsErrorsInAFile()
    {
      var dir = Sample.CopyNormes();
      var path = Path.Combine(dir, "P20V01.xml");
      var nom = "P20X" + System.Guid.NewGuid().ToString("N").Substring(0, 6);
      // Misspelling Set as Sett makes the scripts fail to compile.
      File.WriteAllText(path, File.ReadAllText(path).Replace("<Nom>P20V01</Nom>", "<Nom>" + nom + "</Nom>").Replace("Me.Set(\"S21.G00.06.001\"", "Me.Sett(\"S21.G00.06.001\""));
      var normes = new N4DS.Norme.File.NormeFileCollection();
      normes.DetectNormes(dir);
      var normeFile = normes.GetNormeFile(nom);

      normeFile.PrepareAssembly();

      // A failed compilation writes no assembly, leaves the rubrique without a calculation
      // processor and puts the compiler errors in errorsScript.txt.
      Assert.False(File.Exists(ScriptsAssemblyGenerator.GetAssemblyPathName(nom)));
      Assert.Null(normeFile.Norme.GetRubrique("S21.G00.06.001").GetCalcProcessor(new Context(), normeFile.Scripts, new Values()));
      Assert.Contains("Sett", File.ReadAllText(Path.Combine(ScriptsAssemblyGenerator.AssembliesDirectory, "errorsScript.txt")));
    }

    [Fact]
    public void EachCalculatedFilterValueOfARubriqueRunsItsOwnScript()
    {
      var dir = Sample.CopyNormes();
      var path = Path.Combine(dir, "P20V01.xml");
      var nom = "P20F" + System.Guid.NewGuid().ToString("N").Substring(0, 6);
      // Replaces the fixed default with one script for each nature filter, and each script sets
      // its own value.
      File.WriteAllText(path, File.ReadAllText(path).Replace("<Nom>P20V01</Nom>", "<Nom>" + nom + "</Nom>").Replace("<Value Filter=\"nature=01\"><DefaultValue>01</DefaultValue></Value>",
        "<Value Filter=\"nature=01\"><Script>Me.Set(\"S20.G00.05.010\", \"01\")\nReturn Nothing</Script></Value><Value Filter=\"nature=02\"><Script>Me.Set(\"S20.G00.05.010\", \"02\")\nReturn Nothing</Script></Value>"));
      var normes = new N4DS.Norme.File.NormeFileCollection();
      normes.DetectNormes(dir);
      var normeFile = normes.GetNormeFile(nom);
      normeFile.PrepareAssembly();

      foreach (var nature in new[] { "01", "02" })
      {
        var context = new Context();
        context.SetKey("nature", nature);
        var values = new Values();
        normeFile.Norme.GetRubrique("S20.G00.05.010").GetCalcProcessor(context, normeFile.Scripts, values).Apply();
        Assert.Equal(nature, values.Headings["S20.G00.05.010"]);
      }
    }

    class DecimalProcessor : Processor
    {
      /// <summary>
      /// The heading is unknown to Values, so Get reads an empty value, and the test expects a
      /// boxed decimal rather than null.
      /// </summary>
      protected override string OnApply() => Get("S21.G00.78.004", enDataType.Decimal).GetType().Name;
    }

    [Fact]
    public void AnEmptyDecimalHeadingReadsAsADecimalZeroAndClassNamesDecodeBackToTheirIDs()
    {
      Assert.Equal("Decimal", new DecimalProcessor { File = new Values() }.Apply());
      // ClassName must decode back to the same ID, even when the ID holds characters such as '-'
      // and '.'.
      foreach (var id in new[] { "S10.G00_Calc", "a-b." })
        Assert.Equal(id, new Tools.Scripts.Script { ClassName = new Tools.Scripts.Script { ID = id }.ClassName }.ID);
    }

    [Fact]
    public void TheReportModelsBesideANormeAreListedWithTheirDescriptions()
    {
      var dir = Sample.CopyNormes();
      // The models folder is created beside the norme file in the copy.
      var models = Directory.CreateDirectory(Path.Combine(dir, ModeleStimulCollection.FolderName)).FullName;
      File.WriteAllText(Path.Combine(models, "Accueil.mrt"), "");
      File.WriteAllText(Path.Combine(models, "Salaries.mrt"), "");
      File.WriteAllText(Path.Combine(models, "Salaries.prop.xml"),
        "<ModeleStimulProp xmlns=\"N4DSNorme\"><DisplayName>Liste des salariés</DisplayName><position>2</position><NotFor><Message>02</Message></NotFor></ModeleStimulProp>");
      File.WriteAllText(Path.Combine(Directory.CreateDirectory(Path.Combine(models, "Etats")).FullName, "Cotisations.mrt"), "");
      var path = Path.Combine(dir, "P20V01.xml");
      var norme = Norme.Deserialize(path);
      norme.Prepare(path);

      Assert.True(norme.HasModelesStimul);
      Assert.True(norme.HasModelesStimulWelcome);
      var sub = norme.ModelesStimul.Single(m => m.Name == "Cotisations");
      // IDs are relative paths with a backslash. A model in a subfolder has depth 1.
      Assert.Equal(@"Etats\Cotisations.mrt", sub.ID);
      Assert.Equal(1, sub.Depth);
      // Only one top-level model is expected in the list, the one named by its properties file, so
      // Accueil.mrt is not listed there.
      var model = norme.ModelesStimul.Single(m => m.Depth == 0);
      Assert.Equal("Liste des salariés", model.Name);
      Assert.Equal(2, model.Position);
      Assert.True(model.MatchMessage("01"));
      Assert.False(model.MatchMessage("02"));
      // The shared sample normes have no models folder, so its norme has no models.
      Assert.False(Sample.Norme.HasModelesStimul);
    }
  }
}
