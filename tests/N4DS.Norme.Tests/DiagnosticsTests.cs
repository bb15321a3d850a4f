/*
 * Writes a small norme whose enumeration "A" conflicts with itself and with an imported CSV, then
 * reads its diagnostics. Code 03 gets other texts from the CSV, and "Un" and "un" differ only by
 * case. Each diagnostic is expected in the form path(line): error: <ID> message.
 */
using System.IO;
using System.Linq;
using N4DS.Norme;
using Xunit;

namespace NormeTests
{
  public class DiagnosticsTests
  {
    const string Xml = @"<?xml version=""1.0"" encoding=""utf-8""?>
<Norme xmlns=""N4DSNorme"">
 <Nom>TEST</Nom>
 <Enumerations>
  <Enumeration ID=""A"">
   <Values>
    <ListValue Value=""01"" DisplayName=""Un"" ShortName=""U"" />
    <ListValue Value=""02"" DisplayName=""un"" />
    <ListValue Value=""03"" DisplayName=""Trois"" />
   </Values>
   <Imports>
    <Import Format=""CSV"" RelativePath=""a.csv"" />
   </Imports>
  </Enumeration>
 </Enumerations>
</Norme>";

    [Fact]
    public void TheListsReportSameCodesWithOtherTextsAndTextsSharedByCodesIgnoringCase()
    {
      var dir = Path.Combine(Path.GetTempPath(), "diag-" + System.Guid.NewGuid().ToString("N"));
      Directory.CreateDirectory(dir);
      var path = Path.Combine(dir, "test.xml");
      File.WriteAllText(path, Xml);
      // The CSV rows are code;description;short name, and the file is found relative to the norme
      // file.
      File.WriteAllText(Path.Combine(dir, "a.csv"), "03;Quatre;Q\n04;Cinq\n");
      var norme = Norme.Deserialize(path);
      norme.Prepare(path);

      var values = norme.GetEnumeration("A").ListValues;
      Assert.True(values.HasDiagnostics);
      var diagnostics = values.GetDiagnostics(path);
      Assert.Contains($"{path}(5): error: <A> Plusieurs descriptions différentes pour le code '03'", diagnostics);
      Assert.Contains($"{path}(5): error: <A> Plusieurs noms courts différents pour le code '03'", diagnostics);
      Assert.Contains($"{path}(5): error: <A> Plusieurs codes ont pour description 'un'", diagnostics);
      // A conflict that comes from the import names the new text and the CSV file it came from.
      Assert.Contains(diagnostics, d => d.Contains("->'Quatre' dans 'a.csv'"));
    }
  }
}
