// Opens a declaration the way the declaration editor does, with the N4DS libraries: the normes of
// /normesdir, the file's norme and format, the import bound to its norme, then calculation, sort
// and check, and prints the declaration with its errors. Other options are accepted and ignored.
//   EditeurN4DS "<file>" [/version:..] [/protection:..] "/normesdir:<dir>" ["/databasesdir:<dir>"] ["/licence:<n>"] ["/webkey:<k>"]
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using N4DS.File.SourceAnalyzer;
using N4DS.Norme.File;

namespace EditeurN4DS
{
  public static class Program
  {
    public static int Main(string[] args)
    {
      // Options look like "/name:value"; a path, even an absolute one, does not.
      var file = args.FirstOrDefault(a => !Regex.IsMatch(a, "^/[A-Za-z]+(:|$)"));
      var normesDir = args.Where(a => a.StartsWith("/normesdir:", StringComparison.OrdinalIgnoreCase)).Select(a => a.Substring("/normesdir:".Length)).FirstOrDefault();
      if (file == null || normesDir == null)
      {
        Console.Error.WriteLine("usage: EditeurN4DS \"<file>\" \"/normesdir:<dir>\" [other options]");
        return 2;
      }

      var normes = new NormeFileCollection();
      normes.DetectNormes(normesDir);
      Console.WriteLine("Fichier : " + file);
      var format = new StandardDetector(normes, file).Analyze();
      if (format == null)
      {
        Console.WriteLine("Aucune norme connue de " + normesDir + " ne correspond à ce fichier.");
        return 1;
      }
      Console.WriteLine("Norme : " + format.Norme.Nom + " (" + format.GetType().Name + ")");

      format.Import(file);
      foreach (var error in format.Errors)
        Console.WriteLine("Import : " + error.Type + " : " + error.Title + " : " + error.Message);
      var db = format.Database;
      if (db == null)
        return 1;

      db.Cleanup();
      for (int i = 0; i <= db.TotalRubricCount / 2000; i++)
        db.Errors.Rebind();

      Console.WriteLine("Groupes : " + db.GetGroupesOccurencesCount());
      Console.WriteLine("Rubriques : " + db.GetRubriquesOccurencesCount(true, true));
      Console.WriteLine("Anomalies : " + db.Errors.DisplayTotalCount);
      foreach (var error in db.Errors.BindingList)
        Console.WriteLine(error.ErrorType + " | " + error.Location + " " + error.SourceCode + " | " + error.Message);
      return 0;
    }
  }
}
