// Runs the control tools of a declaration's norme the way the payroll program does: it exports the
// declaration as N4DS text with its line-to-rubrique map, runs each tool in a control-tool session
// in the background, attaches the anomalies to the declaration's rubriques and groups and prints them.
// Each tool's executable is <tools dir>/<ExeName> (its path setting); cloud tools use the norme's URL.
//   ControlToolRun "<declaration>" "/normesdir:<dir>" "/toolsdir:<dir>" ["/fpoc:<dir>"] ["/licence:<n>"] ["/webkey:<k>"] [tool ID ...]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using N4DS.ControlTool;
using N4DS.Database;
using N4DS.Database.Errors;
using N4DS.File;
using N4DS.File.SourceAnalyzer;
using N4DS.Norme.File;

namespace ControlToolRun
{
  public static class Program
  {
    public static int Main(string[] args)
    {
      string Option(string name) => args.Where(a => a.StartsWith("/" + name + ":", StringComparison.OrdinalIgnoreCase)).Select(a => a.Substring(name.Length + 2)).FirstOrDefault();
      // Options look like "/name:value"; a path, even an absolute one, does not.
      var plain = args.Where(a => !Regex.IsMatch(a, "^/[A-Za-z]+:")).ToList();
      string normesDir = Option("normesdir"), toolsDir = Option("toolsdir"), fpoc = Option("fpoc"), webKey = Option("webkey");
      if (plain.Count == 0 || normesDir == null || toolsDir == null)
      {
        Console.Error.WriteLine("usage: ControlToolRun \"<declaration>\" \"/normesdir:<dir>\" \"/toolsdir:<dir>\" [\"/fpoc:<dir>\"] [\"/licence:<n>\"] [\"/webkey:<k>\"] [tool ID ...]");
        return 2;
      }
      int.TryParse(Option("licence"), out var licence);
      toolsDir = Path.GetFullPath(toolsDir);
      if (fpoc != null)
        fpoc = Path.GetFullPath(fpoc);

      var normes = new NormeFileCollection();
      normes.DetectNormes(normesDir);
      var format = new StandardDetector(normes, plain[0]).Analyze();
      if (format == null)
      {
        Console.WriteLine("Aucune norme connue ne correspond à " + plain[0]);
        return 1;
      }
      format.Import(plain[0]);
      Fichier db = format.Database;
      NormeFile norme = format.Norme;

      var text = (FileFormatN4DSText)FileFormatBase.Alloc(norme.Norme.GetGenerator(N4DS.Norme.GeneratorFormat.N4DST));
      text.Norme = norme;
      text.Database = db;
      text.LineToRub = new Dictionary<int, Rubrique>();
      var txt = Path.Combine(Path.GetTempPath(), Path.GetFileNameWithoutExtension(plain[0]) + ".txt");
      text.Export(txt, null, true);
      Console.WriteLine($"Déclaration {Path.GetFileName(plain[0])} ({norme.Nom}) : {text.LineToRub.Count} lignes exportées");

      var folder = Guid.NewGuid();
      foreach (var tool in norme.Norme.ControlTools.Where(t => plain.Count == 1 || plain.Contains(t.ID)))
      {
        if (!string.IsNullOrEmpty(tool.ExeName))
          tool.Path = Path.Combine(toolsDir, tool.ExeName);
        var handler = ControlToolHandler.Alloc(tool, "24.3.1", norme.Norme, licence, webKey, 0, folder, fpoc);
        var storage = new ControlToolInfoStorage(tool, handler, txt) { LineToRub = text.LineToRub };
        Console.WriteLine($"{N4DS.Norme.Norme.ControlToolTypeName(tool.Type)} : {handler.Installation}, version {handler.Version}, {handler.InstalledArchitecture}, à jour : {handler.NeedUpdate}{(storage.IsEnabled ? "" : ", désactivé")}");
        if (!storage.IsEnabled)
          continue;
        var session = ControlToolSession.Alloc(db, norme, "24.3.1", licence, webKey, 0, folder, tool.Niveau);
        bool cancelled = false;
        ControlToolsErrors found = null;
        session.OnControlToolEnd = (s, f, cancel, errors) => { cancelled = cancel; found = errors; };
        session.BackgroundRun(storage).Join();
        if (cancelled)
        {
          Console.WriteLine("  contrôle annulé");
          continue;
        }
        foreach (SousGroupe root in db.SousGroupes)
          root.KeepControlToolErrors(found);
        for (int i = 0; i <= db.TotalRubricCount / 2000; i++)
          db.Errors.Rebind();
        foreach (var error in db.Errors.BindingList.Where(e => e is ErrorRubriqueControlTool || e is ErrorSousGroupeControlTool))
          Console.WriteLine($"  {error.ErrorType} | {error.SourceCode} | {error.Message}");
      }
      return 0;
    }
  }
}
