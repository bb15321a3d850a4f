/*
 * Runs the editor's Main in-process with the console redirected. It checks the exit code and the
 * printed summary of norme, counts and anomalies.
 */
using System;
using System.IO;
using Xunit;

namespace FileTests
{
  public class EditorTests
  {
    [Fact]
    public void TheEditorPrintsADeclarationWithItsNormeCountsAndAnomalies()
    {
      var output = new StringWriter();
      var previous = Console.Out;
      // Console.Out is restored in the finally block, so an exception in Main cannot leave later
      // tests writing into this StringWriter.
      Console.SetOut(output);
      int code;
      try
      {
        code = EditeurN4DS.Program.Main(new[] { Sample.Garage("01"), "/version:Embedded", "/protection:ModifyNotDeclare", "/normesdir:" + Path.Combine(Sample.Root, "Normes"), "/licence:123456", "/webkey:WK" });
      }
      finally
      {
        Console.SetOut(previous);
      }
      // Empty lines are dropped, so indexes and the total count cover only printed text.
      var lines = output.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
      Assert.Equal(0, code);
      Assert.Equal("Norme : P20V01 (FileFormatDB)", lines[1]);
      Assert.Contains("Groupes : 41", lines);
      Assert.Contains("Rubriques : 224", lines);
      Assert.Contains("Error | Individu S21.G00.40 | La date de fin du contrat précède le dernier versement", lines);
      Assert.Equal(5 + 3, lines.Length);
    }
  }
}
