/*
 * Tests the control-tool integration of the payroll program end to end. Each Declaration copies
 * the sample DSN into its own temporary folder, optionally edits its lines, imports it through the
 * detected norme and exports it as N4DS text, filling a map from text line numbers to rubriques.
 * Tools are taken from the norme's control-tool list and pointed at stub executables or a local
 * HTTP server. A ControlToolSession then runs them, and the errors they report are attached to the
 * database and returned as sorted "type code message" strings. Other tests feed handmade reports
 * to a handler's Analyze or straight to the CSV readers to check where anomalies go and which
 * level each gets.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using N4DS.ControlTool;
using N4DS.Database;
using N4DS.Database.Errors;
using N4DS.File;
using N4DS.File.SourceAnalyzer;
using N4DS.Norme;
using N4DS.Norme.File;
using Rubrique = N4DS.Database.Rubrique;
using SousGroupe = N4DS.Database.SousGroupe;
using Xunit;

// The norme's scripts must not be compiled by two tests at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ControlToolTests
{
  public class ControlToolTests
  {
    /// <summary>
    /// The sample declaration is read and rewritten in ISO-8859-1 so its accented characters
    /// survive the edit round trip. The handmade tool reports are written in code page 1252
    /// instead.
    /// </summary>
    static readonly Encoding Latin1 = Encoding.GetEncoding("ISO-8859-1");
    static string Root => Path.Combine(RepoRoot.Dir, "stubs", "Paie");
    static string ToolsDir => Path.Combine(RepoRoot.Dir, "stubs", "ControlTools", "bin", "Debug");
    static string Fpoc => Path.Combine(Root, "FPOC");
    /// <summary>
    /// Norme detection runs once, on the first Declaration built, and every test then shares the
    /// same collection.
    /// </summary>
    static readonly Lazy<NormeFileCollection> normes = new Lazy<NormeFileCollection>(() =>
    {
      var c = new NormeFileCollection();
      c.DetectNormes(Path.Combine(Root, "Normes"));
      return c;
    });

    /// <summary>The sample declaration, edited, imported and exported as N4DS text with its line map.</summary>
    class Declaration
    {
      public Fichier Db;
      public NormeFile Norme;
      public string Txt;
      /// <summary>
      /// The exporter fills this map (it is handed over before Export). Its keys are line numbers
      /// in the exported text. Line() and the handlers use it to place each anomaly on a rubrique.
      /// </summary>
      public Dictionary<int, Rubrique> LineToRub = new Dictionary<int, Rubrique>();

      /// <summary>
      /// edit receives every line of the sample and returns the lines to write; null keeps the file
      /// as it is. A GUID-named folder keeps the files of one test apart from those of the others.
      /// </summary>
      public Declaration(Func<string[], IEnumerable<string>> edit = null)
      {
        var dir = Path.Combine(Path.GetTempPath(), "controltool-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        var source = Path.Combine(dir, "dsn202002.dsn");
        var lines = File.ReadAllLines(Path.Combine(Root, "Dossiers", "Garage Martin", "Paye.2020", "Déclarations", "DSN Mensuelle", "dsn202002.dsn"), Latin1);
        File.WriteAllLines(source, edit == null ? lines : edit(lines), Latin1);
        // The detector picks the format and norme matching the file among the detected normes.
        // Import must run before Database and Norme are read.
        var format = new StandardDetector(normes.Value, source).Analyze();
        format.Import(source);
        Db = format.Database;
        Norme = format.Norme;
        // The text generator comes from the detected norme. The cast throws if Alloc returns any
        // other format type.
        var text = (FileFormatN4DSText)FileFormatBase.Alloc(Norme.Norme.GetGenerator(GeneratorFormat.N4DST));
        text.Norme = Norme;
        text.Database = Db;
        text.LineToRub = LineToRub;
        Txt = Path.Combine(dir, "dsn202002.txt");
        // Every tool run reads Txt, so a failed export is caught here rather than as a confusing
        // tool result.
        Assert.True(text.Export(Txt, null, true));
      }

      /// <summary>
      /// Single throws unless the norme lists exactly one tool with this ID. Tools that have an
      /// executable name are redirected to the stub tools folder, and cloud, when given, replaces
      /// the service address.
      /// </summary>
      public ControlToolDescription Tool(string id, string cloud = null)
      {
        var tool = Norme.Norme.ControlTools.Single(t => t.ID == id);
        if (!string.IsNullOrEmpty(tool.ExeName))
          tool.Path = Path.Combine(ToolsDir, tool.ExeName);
        if (cloud != null)
          tool.URLs.Cloud = cloud;
        return tool;
      }

      /// <summary>
      /// The handler gets the same fixed arguments that Run passes to ControlToolSession.Alloc.
      /// fpoc is the FPOC folder, which only the FPOC tools need.
      /// </summary>
      public IControlToolHandler Handler(ControlToolDescription tool, string webKey = "demo", string fpoc = null) => ControlToolHandler.Alloc(tool, "24.3.1", Norme.Norme, 1234, webKey, 0, Guid.NewGuid(), fpoc);

      /// <summary>
      /// Returns the export line of the occurrence-th rubrique with this code, counted in line
      /// order. For example, occurrence 1 gives the second such rubrique. It throws when there are
      /// fewer occurrences than that.
      /// </summary>
      public int Line(string code, int occurrence = 0) => LineToRub.Where(p => p.Value.Code == code).Select(p => p.Key).OrderBy(k => k).ElementAt(occurrence);

      /// <summary>Reads a handmade report with the tool's handler and lists where each anomaly goes.</summary>
      public string[] Analyze(string id, string report)
      {
        // GetTempFileName creates an empty file, which WriteAllText then overwrites.
        var path = Path.GetTempFileName();
        File.WriteAllText(path, report, Encoding.GetEncoding(1252));
        return Attach(Handler(Tool(id)).Analyze(path, LineToRub));
      }

      /// <summary>Applies a run's errors to the declaration and lists the control-tool errors it holds.</summary>
      public string[] Attach(ControlToolsErrors found)
      {
        // Each root sous-groupe keeps the control-tool errors of the run. Attach(null) at the end
        // of the DSNVAL test only lists what is left.
        foreach (SousGroupe root in Db.SousGroupes)
          root.KeepControlToolErrors(found);
        // The number of passes grows with the size: 1999 rubriques give one pass, and 4500 give
        // three.
        for (int i = 0; i <= Db.TotalRubricCount / 2000; i++)
          Db.Errors.Rebind();
        // Only control-tool errors are kept, and sorting makes the result independent of the order
        // in which they were bound.
        return Db.Errors.BindingList.Where(e => e is ErrorRubriqueControlTool || e is ErrorSousGroupeControlTool)
          .Select(e => e.ErrorType + " " + e.SourceCode + " " + e.Message).OrderBy(e => e).ToArray();
      }

      /// <summary>Runs the tool in a background session as the program does and attaches what it finds.</summary>
      public string[] Run(ControlToolDescription tool, string fpoc = null, string webKey = "demo", string txt = null, bool background = true)
      {
        // Builds the handler and the info storage the way the program does. txt replaces the
        // checked file so that a missing file can be tested.
        var handler = Handler(tool, webKey, fpoc);
        var storage = new ControlToolInfoStorage(tool, handler, txt ?? Txt) { LineToRub = LineToRub };
        // Storage is enabled only for a tool that is ready to run. The FPOC test shows a handler
        // without FPOC folder gives a disabled storage.
        Assert.True(storage.IsEnabled);
        var session = ControlToolSession.Alloc(Db, Norme, "24.3.1", 1234, webKey, 0, Guid.NewGuid(), 1);
        bool? cancelled = null;
        ControlToolsErrors found = null;
        // If this callback never fires, cancelled stays null and cancelled.Value throws, which
        // fails the test.
        session.OnControlToolEnd = (s, f, cancel, errors) => { cancelled = cancel; found = errors; };
        if (background)
          Assert.True(session.BackgroundRun(storage).Join(120000));
        else
          session.Run(storage);
        // A cancelled session gives null, which lets tests tell a cancelled run from one that
        // found no errors.
        return cancelled.Value ? null : Attach(found);
      }
    }

    /// <summary>
    /// Only a line exactly equal to that NIR rubrique is changed, into a five-character value that
    /// the tools reject for its length.
    /// </summary>
    static IEnumerable<string> BadNir(string[] lines) => lines.Select(l => l == "S21.G00.30.001,'1850375123456'" ? "S21.G00.30.001,'18503'" : l);

    /// <summary>
    /// Every local tool reports the NIR error and the empty S20.G00.05.009. Only AED ranks the
    /// empty rubrique as an Error; the others rank it as a Warning.
    /// </summary>
    [Theory]
    [InlineData("DSNCTL", "Warning")]
    [InlineData("DADSUCTL", "Warning")]
    [InlineData("DSNVAL", "Warning")]
    [InlineData("AED", "Error")]
    public void ALocalToolsAnomaliesAreAttachedToTheRubriquesOfTheirLines(string id, string emptyValue)
    {
      var declaration = new Declaration(BadNir);
      Assert.Equal(new[]
      {
        "Error S21.G00.30.001 Le NIR doit comporter 13 ou 15 caractères",
        emptyValue + " S20.G00.05.009 Rubrique vide",
      }.OrderBy(e => e), declaration.Run(declaration.Tool(id)));
    }

    [Fact]
    public void AToolThatCannotRunCancelsTheSessionAndDsnValReportsItsExitCode()
    {
      var declaration = new Declaration();
      var missing = Path.Combine(Path.GetTempPath(), "absent.txt");
      // With a file that does not exist, DSNCTL cancels the session. DSNVAL instead ends and
      // reports the problem on the envoi group.
      Assert.Null(declaration.Run(declaration.Tool("DSNCTL"), txt: missing));
      Assert.Equal(new[] { "Error S10.G00.00 Le fichier renseigné au paramètre {0} n'existe pas" }, declaration.Run(declaration.Tool("DSNVAL"), txt: missing));
    }

    [Fact]
    public void DsnValInstallsItsPendingUpdateThenChecksAndAMissingRubriqueGoesToItsOwnPlace()
    {
      // Removing the S10.G00.00.002 line makes DSNVAL report the absent rubrique on that
      // rubrique's own code.
      var declaration = new Declaration(lines => lines.Where(l => !l.StartsWith("S10.G00.00.002")));
      var tool = declaration.Tool("DSNVAL");
      var pending = Path.Combine(ToolsDir, "update.pending");
      // The pending update file is written into the shared stub folder. The run must install it
      // and delete it, which the File.Exists check confirms.
      File.WriteAllText(pending, "2020.2");
      var handler = declaration.Handler(tool);
      Assert.Equal(InstallationStatus.Installed, handler.Installation);
      Assert.Equal(Tools.Platform.Architecture.Archi64bits, handler.InstalledArchitecture);
      Assert.True(handler.NeedJava);
      Assert.False(handler.HasBadWritableDir);
      Assert.StartsWith("2020.1.0.0", handler.Version);
      Assert.Equal(UpToDateStatus.No, handler.NeedUpdate);

      // background false runs the session synchronously on the test thread.
      Assert.Equal(new[] { "Error S10.G00.00.002 Absence de la rubrique S10.G00.00.002.", "Warning S20.G00.05.009 Rubrique vide" }, declaration.Run(tool, background: false));
      Assert.False(File.Exists(pending));
      // Without the reset, the handler would still return its cached No.
      handler.ResetPropertiesCaches();
      Assert.Equal(UpToDateStatus.Yes, handler.NeedUpdate);
      foreach (SousGroupe root in declaration.Db.SousGroupes)
        root.RemoveControlToolErrors();
      Assert.Empty(declaration.Attach(null));
    }

    [Fact]
    public void ACtlToolIsComparedWithItsVersionPageAndItsDownloadPageOpens()
    {
      var declaration = new Declaration();
      var tool = declaration.Tool("DSNCTL");
      var port = FreePort.Get();
      // The version check and the download both go to the local stub, which first announces a
      // version newer than the installed one.
      tool.URLs.Version.URL = tool.URLs.Download = "http://127.0.0.1:" + port + "/version";
      var server = ControlTools.Program.Listen(port, "2020.2.0.0");
      try
      {
        var handler = declaration.Handler(tool);
        Assert.Equal(InstallationStatus.Installed, handler.Installation);
        Assert.Equal("2020.1.0.0", handler.Version);
        Assert.Equal(UpToDateStatus.No, handler.NeedUpdate);
        Assert.True(handler.HasDownloadableUpdate);
        server.Close();
        // The reassignment makes the finally block close whichever server is current.
        server = ControlTools.Program.Listen(port, "2020.1.0.0");
        handler.ResetPropertiesCaches();
        Assert.Equal(UpToDateStatus.Yes, handler.NeedUpdate);
      }
      finally
      {
        server.Close();
      }

      // A fake xdg-open script is placed first on PATH, so Download writes the URL it opens into
      // opened.txt instead of starting a browser. This needs a Unix shell and chmod.
      var bin = Path.Combine(Path.GetTempPath(), "xdg-" + Guid.NewGuid().ToString("N"));
      Directory.CreateDirectory(bin);
      var opened = Path.Combine(bin, "opened.txt");
      File.WriteAllText(Path.Combine(bin, "xdg-open"), "#!/bin/sh\necho \"$1\" > '" + opened + "'\n");
      System.Diagnostics.Process.Start("chmod", "+x \"" + Path.Combine(bin, "xdg-open") + "\"").WaitForExit();
      var path = Environment.GetEnvironmentVariable("PATH");
      Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
      try
      {
        declaration.Handler(tool).Download();
        // The loop waits up to 40 × 50 ms = 2 s for the file. The extra 100 ms lets echo finish
        // writing before the file is read.
        for (int i = 0; i < 40 && !File.Exists(opened); i++)
          System.Threading.Thread.Sleep(50);
        System.Threading.Thread.Sleep(100);
        Assert.Equal(tool.URLs.Download, File.ReadAllText(opened).Trim());
      }
      finally
      {
        // PATH is restored even when an assertion fails.
        Environment.SetEnvironmentVariable("PATH", path);
      }
      tool.Path = Path.Combine(bin, "absent.exe");
      // A handler for a path with no file reports the tool as not found.
      Assert.Equal(InstallationStatus.NotFound, declaration.Handler(tool).Installation);
    }

    [Fact]
    public void FpocNeedsItsFolderAndReportsWhatTheOrganismeRequires()
    {
      var declaration = new Declaration();
      var tool = declaration.Tool("DSNFPOC");
      // A handler without FPOC folder, version or key makes the storage disabled. With the folder,
      // the run adds FPOC-level errors: the absent rubrique goes to the envoi, and the empty one
      // is reported both as a Warning and as a WarningFPOC.
      Assert.False(new ControlToolInfoStorage(tool, ControlToolHandler.Alloc(tool, "", declaration.Norme.Norme, null, null, null, null, null), declaration.Txt).IsEnabled);
      Assert.Equal(new[]
      {
        "ErrorFPOC S10.G00.00 Rubrique S21.G00.15.001 exigée par l'organisme absente",
        "Warning S20.G00.05.009 Rubrique vide",
        "WarningFPOC S20.G00.05.009 Rubrique S20.G00.05.009 exigée par l'organisme vide",
      }, declaration.Run(tool, Fpoc));
    }

    [Fact]
    public void TheCloudServiceChecksTheDeclarationWithTheCustomersCredentials()
    {
      var declaration = new Declaration(BadNir);
      var port = FreePort.Get();
      var cloud = "http://127.0.0.1:" + port + "/";
      // Before any server listens on the port, the cloud tool reports that it could not reach the
      // server instead of cancelling.
      Assert.Equal(new[] { "Error S10.G00.00 Le serveur de contrôle n'a pas pu être contacté !" }, declaration.Run(declaration.Tool("DSNCLOUD", cloud)));
      var server = ControlTools.Program.Listen(port, "2020.1.0.0", "demo");
      try
      {
        // The stub accepts only the "demo" key. An empty key gives a licence error, and an unknown
        // key cancels the session (null).
        Assert.Equal(new[] { "Error S10.G00.00 Les informations de licence et de dossier doivent être renseignées" }, declaration.Run(declaration.Tool("DSNCLOUD", cloud), webKey: ""));
        Assert.Equal(new[] { "Error S21.G00.30.001 Le NIR doit comporter 13 ou 15 caractères", "Warning S20.G00.05.009 Rubrique vide" }, declaration.Run(declaration.Tool("DSNCLOUD", cloud)));
        Assert.Contains("ErrorFPOC S10.G00.00 Rubrique S21.G00.15.001 exigée par l'organisme absente", declaration.Run(declaration.Tool("DSNFPOCCLOUD", cloud), Fpoc));
        Assert.Null(declaration.Run(declaration.Tool("DSNCLOUD", cloud), webKey: "inconnue"));
        var bilan = Path.GetTempFileName();
        // The temporary file is deleted so that the test shows Run creating the report.
        File.Delete(bilan);
        // The handler gets a bare norme with only its name set. Its Run returns true and writes
        // the unavailable-service message into the report.
        var dadsu = ControlToolHandler.Alloc(declaration.Tool("DSNCLOUD", cloud), "24.3.1", new N4DS.Norme.Norme { Nom = "V01X10" }, 1234, "demo", 0, Guid.NewGuid(), null);
        Assert.True(dadsu.Run(declaration.Txt, bilan, "01", "01", null));
        Assert.Equal("Service indisponible !", File.ReadAllText(bilan));
      }
      finally
      {
        server.Close();
      }
    }

    [Fact]
    public void ACtlAnomalyGoesToItsRubriqueItsGroupItsEmployeeOrTheEnvoi()
    {
      var d = new Declaration();
      // Each row's sixth field is the text line and the seventh the heading code; the quoted last
      // field is "code / level / message". A known rubrique code goes to that rubrique, and a
      // group code goes to the group. An unknown code goes to the employee group holding the line,
      // or to the envoi group when the line is outside any employee.
      string Row(int line, string heading, string message) => $"A;1;1;1;E1;{line};{heading};;;;;;;;\"E1 / Bloquant / {message}\"\r\n";
      Assert.Equal(new[]
      {
        "Error S10.G00.00 code inconnu hors salarié",
        "Error S21.G00.30 code inconnu chez un salarié",
        "Error S21.G00.30 groupe parent",
        "Error S21.G00.30.002 rubrique",
      }, d.Analyze("DSNCTL", Row(d.Line("S21.G00.30.002"), "S21.G00.30.002", "rubrique") + Row(d.Line("S21.G00.40.001"), "S21.G00.30", "groupe parent")
        + Row(d.Line("S21.G00.40.001", 1), "S99.G00.00.001", "code inconnu chez un salarié") + Row(d.Line("S20.G00.05.001"), "S99.G00.00.001", "code inconnu hors salarié")));
    }

    [Fact]
    public void AnAedAnomalyGoesToItsLineElseToItsNirElseToTheFirstLine()
    {
      var d = new Declaration();
      // The value of the second NIR rubrique, used to find that employee by NIR.
      var nir = d.LineToRub[d.Line("S21.G00.30.001", 1)].Value;
      Assert.Equal(new[]
      {
        "Error S10.G00.00.001 NIR inconnu",
        "Error S21.G00.30.001 par le NIR",
        "Error S21.G00.30.002 par la ligne",
      }, d.Analyze("AED", $"titre\r\nversion\r\ncolonnes\r\n1;{d.Line("S21.G00.30.002")};;;;;;;'1;;par la ligne\r\n2;x;;;;;;;'{nir};;par le NIR\r\n3;0;;;;;;;'999;;NIR inconnu\r\n"));
      // An unexpected-exception report becomes one error on the first rubrique. The remaining text
      // keeps its leading space, hence the double space.
      Assert.Equal(new[] { "Error S10.G00.00.001  Le fichier est illisible" }, d.Analyze("AED", "Exception inattendue Le fichier est illisible"));
    }

    [Fact]
    public void TheReportsAreReadWithTheirLevels()
    {
      var path = Path.GetTempFileName();
      // The F line yields no anomaly. The heading "a / b" splits into two codes, "185/M01" splits
      // into NIR and matricule, and "Attention non bloquant" maps to Information.
      File.WriteAllText(path, "F;\"x\";;1\r\nA;1;1;1;E1;7;S21.G00.30.001 / S21.G00.30.002;\"NIR\";\"v\";;;;\"185/M01\";;00074;\"C1 / Attention non bloquant / message\"\r\n", Encoding.GetEncoding(1252));
      var dadsu = new CSVDADSUCTL(path).Anomalies.Single();
      Assert.Equal(new[] { "S21.G00.30.001", "S21.G00.30.002" }, dadsu.HeadingCodes);
      Assert.Equal(("185", "M01", 7), (dadsu.NIR, dadsu.Matricule, dadsu.LineNumber));
      Assert.Equal(CSVDADSUCTL.Anomalie.LevelType.Information, dadsu.Level);
      // The DSNCTL reader turns a leading text line into a run error and skips "X;ignorée".
      // Avertissement maps to Warning and Rejet to Error, and a field after the quoted message
      // becomes Libelle.
      File.WriteAllText(path, "Erreur d'exécution\r\nX;ignorée\r\nA;1;1;1;E1;3;S21;;;;;;;;\"C1 / Avertissement / y\";libellé\r\nA;1;1;2;E1;3;S21;;;;;;;;\"C2 / Rejet / z\"\r\n", Encoding.GetEncoding(1252));
      var dsn = new CSVDSNCTL(path);
      Assert.Equal(new[] { CSVDSNCTL.Anomalie.LevelType.Warning, CSVDSNCTL.Anomalie.LevelType.Error }, dsn.Anomalies.Select(a => a.Level).ToArray());
      Assert.Equal(("y", "libellé"), (dsn.Anomalies.First().Message, dsn.Anomalies.First().Libelle));
      Assert.Equal(new[] { "Erreur d'exécution" }, dsn.RunErrors.Select(e => e.Message));
      Assert.Equal(3, dsn.Lines.Count());
      // Here the level comes from the code's first letter, and the level text "x" is ignored. T
      // gives WarningFPOC, F gives ErrorFPOC, M gives ErrorDSN, V gives WarningDSN, and X falls
      // back to ErrorFPOC.
      File.WriteAllText(path, "Erreur d'exécution\r\nA;1;1;1;E1;3;S21;;;;;;;;\"T12 / x / y\"\r\nA;1;1;1;E1;3;S21;;;;;;;;\"F1 / x / y\"\r\nA;1;1;1;E1;3;S21;;;;;;;;\"M1 / x / y\"\r\nA;1;1;1;E1;3;S21;;;;;;;;\"V1 / x / y\"\r\nA;1;1;1;E1;3;S21;;;;;;;;\"X1 / x / y\"\r\n", Encoding.GetEncoding(1252));
      var fpoc = new CSVDSNFPOC(path);
      Assert.Equal(new[] { CSVDSNFPOC.Anomalie.LevelType.WarningFPOC, CSVDSNFPOC.Anomalie.LevelType.ErrorFPOC, CSVDSNFPOC.Anomalie.LevelType.ErrorDSN, CSVDSNFPOC.Anomalie.LevelType.WarningDSN, CSVDSNFPOC.Anomalie.LevelType.ErrorFPOC }, fpoc.Anomalies.Select(a => a.Level).ToArray());
      Assert.Equal("Erreur d'exécution", fpoc.RunErrors.Single().Message);
      // The AED reader reads line "x" as 0, drops the quote before the NIR and takes the end of
      // the period as Fin.
      File.WriteAllText(path, "titre\r\nversion\r\ncolonnes\r\n1;x;S21.G00.30.001;NIR;1;C1;Bloquant;d;'185;du 01/02/2020 au 29/02/2020;m\r\n", Encoding.GetEncoding(1252));
      var aed = new CSVAED(path).Anomalies.Single();
      Assert.Equal((0, "185", "m", new DateTime(2020, 2, 29)), (aed.LineNumber, aed.NIR, aed.Message, aed.Fin.Value));
    }
  }
}
