/*
 * Exercises format detection, import and export of the declaration file formats. StandardDetector
 * picks a norme and a FileFormatBase for a file, and Import then fills that format's Database and
 * Errors. Round trips compare a fingerprint of name, amount and date rubriques before and after.
 * The last test populates a SQLite copy of the norme's empty database and queries it.
 */
using System.Collections.Generic;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using N4DS.Database;
using N4DS.File;
using N4DS.File.SourceAnalyzer;
using N4DS.SQL;
using Xunit;

namespace FileTests
{
  public class FileTests
  {
    /// <summary>
    /// Text files are read and written in ISO-8859-1, so accented values keep their byte form on
    /// both sides of a round trip.
    /// </summary>
    static readonly Encoding Latin1 = Encoding.GetEncoding("ISO-8859-1");

    /// <summary>
    /// Analyze returns null for a file it cannot place, as in the old-folder case, so this helper
    /// only suits recognised files.
    /// </summary>
    static FileFormatBase Import(string path)
    {
      var format = new StandardDetector(Sample.Normes, path).Analyze();
      format.Import(path);
      return format;
    }

    /// <summary>
    /// The format comes from the norme's generator of the given kind. Norme and Database must be
    /// set before Export.
    /// </summary>
    static FileFormatBase Format(N4DS.Norme.GeneratorFormat kind, Fichier db)
    {
      var format = FileFormatBase.Alloc(Sample.Norme.Norme.GetGenerator(kind));
      format.Norme = Sample.Norme;
      format.Database = db;
      return format;
    }

    /// <summary>
    /// The fingerprint lists every name, then every amount, then every date, each as code=value.
    /// Dates are formatted yyyy-MM-dd, so the comparison ignores how each format writes them.
    /// </summary>
    static string[] Values(Fichier db) => db.GetRubriques("S21.G00.30.002").Concat(db.GetRubriques("S21.G00.50.004")).Concat(db.GetRubriques("S20.G00.05.005")).Select(r => r.Code + "=" + (r.TypedValue is System.DateTime d ? d.ToString("yyyy-MM-dd") : r.Value)).ToArray();

    [Fact]
    public void TheDetectorFindsTheNormeAndFormatOfASourceFile()
    {
      var native = new StandardDetector(Sample.Normes, Sample.Garage("01")).Analyze();
      Assert.IsType<FileFormatDB>(native);
      Assert.Equal("P20V01", native.Norme.Nom);
      var text = new StandardDetector(Sample.Normes, Sample.GarageText).Analyze();
      Assert.IsType<FileFormatN4DSText>(text);
      Assert.Equal("P20V01", text.Norme.Nom);
      var old = Path.Combine(Sample.Root, "Dossiers", "Ancien Dossier", "Paye.2020", "Bases NEODeS", "DSN Mensuelle", "dsn202002.neodesebp");
      Assert.Null(new StandardDetector(Sample.Normes, old).Analyze());
      // Lists this process's open file descriptors under /proc, a Linux feature. The test uses the
      // listing to show that Analyze left neither sample file open.
      var ls = Process.Start(new ProcessStartInfo("ls", "-l /proc/" + Process.GetCurrentProcess().Id + "/fd") { UseShellExecute = false, RedirectStandardOutput = true });
      var open = ls.StandardOutput.ReadToEnd();
      Assert.DoesNotContain(Path.GetFileName(Sample.Garage("01")), open);
      Assert.DoesNotContain(Path.GetFileName(Sample.GarageText), open);
    }

    [Fact]
    public void ANativeImportBindsTheDeclarationAndAttachesItsCrmReports()
    {
      var format = new StandardDetector(Sample.Normes, Sample.Garage("01")).Analyze();
      Fichier imported = null;
      var done = new ManualResetEvent(false);
      // The result is kept only for a native import without errors. Anything else leaves it null,
      // and the asserts below then fail.
      format.OnProcessEnd = (type, path, isNative, db, errors, progress, prms) => { imported = isNative && errors.Count == 0 ? db : null; done.Set(); };
      format.StartImport(Sample.Garage("01"));
      Assert.True(done.WaitOne(60000));
      Assert.Equal(new[] { "crm-dsn202001.xml" }, imported.CRMs);
      Assert.Equal(3, imported.GetSousGroupes("S21.G00.30").Count());
      Assert.NotNull(Sample.Norme.Scripts);
      Assert.True(Sample.Norme.IsEmptySQLiteDBOK);
      Assert.True(File.Exists(Sample.Norme.EmptySQLitePathName));
    }

    [Fact]
    public void ATextImportRebuildsTheGroupsFromTheNormeAndReportsUnknownCodes()
    {
      var dir = Sample.TempDir();
      var path = Path.Combine(dir, "dsn.dsn");
      var lines = File.ReadAllLines(Sample.GarageText, Latin1).ToList();
      // Adds an unknown rubrique and a line with a code but no value. Only the unknown code is
      // expected to be reported.
      lines.Insert(12, "S10.G00.01.099,'inconnue'");
      lines.Insert(13, "S10.G00.01.005");
      File.WriteAllLines(path, lines, Latin1);

      var format = Import(path);
      var db = format.Database;
      Assert.Equal(new[] { "S10.G00.01.099" }, format.Errors.Select(e => e.Title.Replace("Ajout de la rubrique ", "").TrimEnd('.')));
      Assert.Equal(Tools.Error.ErrorType.Warning, format.Errors.Single().Type);
      Assert.Equal(3, db.GetSousGroupes("S21.G00.30").Count());
      Assert.Equal(3, db.GetSousGroupes("S21.G00.50").Count());
      // The text sample is the February declaration, so its values must equal those of the native
      // February file.
      Assert.Equal(Values(Import(Sample.Garage("02")).Database), Values(db));
    }

    [Fact]
    public void TheNativeFormatRoundTripsWithItsMetaFile()
    {
      var db = Import(Sample.Garage("01")).Database;
      // The value contains a comma and accented letters, which tests the quoting and the encoding.
      db.SetRubriqueValue(db.GetFirstRubrique("S21.G00.30.002"), "Lefèvre, Müller");
      var path = Path.Combine(Sample.TempDir(), "copie.neodesebp");
      Assert.True(new FileFormatDB(null) { Norme = Sample.Norme, Database = db }.Export(path, null, true));
      Assert.True(File.Exists(Path.ChangeExtension(path, "meta")));
      Assert.Equal(Values(db), Values(Import(path).Database));
    }

    [Fact]
    public void TheTextFormatRoundTripsInLatin1AndMapsItsLines()
    {
      var db = Import(Sample.Garage("01")).Database;
      db.SetRubriqueValue(db.GetFirstRubrique("S21.G00.30.002"), "Lefèvre, Müller");
      var dir = Sample.TempDir();
      var path = Path.Combine(dir, "dsn.dsn");
      var log = Path.Combine(dir, "journal.csv");
      var text = Format(N4DS.Norme.GeneratorFormat.N4DST, db);
      ((FileFormatN4DSText)text).LineToRub = new Dictionary<int, Rubrique>();
      Assert.True(text.Export(path, log, true));

      var lines = File.ReadAllLines(path, Latin1);
      Assert.Contains("S21.G00.30.002,'Lefèvre, Müller'", lines);
      // Dates are written as ddMMyyyy in the text format.
      Assert.Contains("S20.G00.05.005,'01012020'", lines);
      var map = ((FileFormatN4DSText)text).LineToRub;
      var line = System.Array.IndexOf(lines, "S21.G00.30.002,'Lefèvre, Müller'");
      Assert.Equal("S21.G00.30.002", map[line + 1].Code);
      Assert.Equal(Values(db), Values(Import(path).Database));

      var journal = File.ReadAllLines(log);
      Assert.Equal("Date;Mois;Nature;Siren", journal[0]);
      // Each export appends one semicolon-separated row to the journal, and the header is written
      // once.
      Assert.EndsWith(";01012020;01;732829320", journal[1]);
      ((FileFormatN4DSText)text).LineToRub = null;
      Assert.True(text.Export(path, log, true));
      // The second export, with no line map, still appends: one header plus two rows gives three
      // lines.
      Assert.Equal(3, File.ReadAllLines(log).Length);
    }

    [Fact]
    public void TheTextImportOpensANewRootWhenTheEnvoiRepeats()
    {
      var path = Path.Combine(Sample.TempDir(), "deux.dsn");
      var lines = File.ReadAllLines(Sample.GarageText, Latin1);
      // Appending the first twelve lines again repeats the start of the envoi, so the import
      // should open a second root group.
      File.WriteAllLines(path, lines.Concat(lines.Take(12)), Latin1);
      var db = Import(path).Database;
      Assert.Equal(2, db.SousGroupes.Count);
      Assert.Equal(new[] { "Garage Martin", "Garage Martin" }, db.GetRubriques("S10.G00.01.003").Select(r => r.Value));
    }

    [Fact]
    public void TheCoplatFormatWritesFixedLengthRecordsInGroupOrder()
    {
      var db = Import(Sample.Garage("01")).Database;
      var path = Path.Combine(Sample.TempDir(), "ducs.ducs");
      Assert.True(Format(N4DS.Norme.GeneratorFormat.DUCS_Coplat, db).Export(path, null, true));
      var records = File.ReadAllLines(path, Latin1);
      // Each record is padded to 120 characters. The comparisons below trim the padding, and the
      // amount is zero-filled: 1925 becomes 00000001925.
      Assert.All(records, r => Assert.Equal(120, r.Length));
      Assert.Equal("732829320Garage Martin", records[0].TrimEnd());
      Assert.Equal("1850375123456DUPONT", records[1].TrimEnd());
      Assert.Equal("20200131  00000001925", records[2].TrimEnd());
      Assert.Equal(7, records.Length);
    }

    [Fact]
    public void ADeclarationIsExportedIntoACopyOfTheNormesEmptyDatabase()
    {
      var norme = Sample.Norme;
      Assert.True(norme.PrepareEmptySQLiteDB());
      var db = Import(Sample.Garage("01")).Database;
      var contrat = db.GetSousGroupes("S21.G00.40").First();
      // These contract values are changed so the queries below can show they reached the Contrat
      // table.
      db.SetRubriqueValue(contrat.GetRubriqueDirect("S21.G00.40.008"), "2161");
      db.SetRubriqueValue(contrat.GetRubriqueDirect("S21.G00.40.098"), "08:30");
      var path = Path.Combine(Sample.TempDir(), "decl.db3");
      string notified = null;
      var done = new ManualResetEvent(false);
      db.OnPopulateSQLEnd = (f, p) => { notified = p; done.Set(); };
      // The populate works from the prepared empty database as a template and reports the output
      // path through OnPopulateSQLEnd.
      db.PopulateSQLiteDBDataAsync(path, norme.EmptySQLitePathName);
      Assert.True(done.WaitOne(60000));
      Assert.Equal(path, notified);

      using (var connection = new SQLiteConnection("Data Source=" + path))
      {
        connection.Open();
        // ExecuteScalar returns null when no row comes back, so a missing row compares as null.
        string Scalar(string sql) => new SQLiteCommand(sql, connection).ExecuteScalar()?.ToString();
        Assert.Equal("3", Scalar("SELECT COUNT(*) FROM Individu"));
        Assert.Equal("LEROY", Scalar("SELECT i.R002 FROM Individu i JOIN Etablissement e ON i._EtablissementId = e.ROWID WHERE i.R019 = '002' AND e.R001 = '00074'"));
        Assert.Equal("1925", Scalar("SELECT CAST(v.R004 AS INTEGER) FROM Versement v JOIN Individu i ON v._IndividuId = i.ROWID WHERE i.R019 = '001'"));
        Assert.Equal("2161", Scalar("SELECT R008 FROM Contrat WHERE R009 = '00001'"));
        Assert.Equal("08:30", Scalar("SELECT R098 FROM Contrat WHERE R009 = '00001'"));
        Assert.Equal("Cotisation Assurance Maladie", Scalar("SELECT Description FROM ListeCodecot WHERE Code = '075'"));
        // Renaming Contrat makes this file an unusable template for the next populate.
        new SQLiteCommand("ALTER TABLE Contrat RENAME TO Ancien", connection).ExecuteNonQuery();
      }
      // Populating from the altered file is expected to fail and return false.
      Assert.False(db.PopulateSQLiteDBData(Path.Combine(Sample.TempDir(), "echec.db3"), path));
      // notified still held the earlier path. This check therefore expects the failed call to run
      // the handler again with a null path.
      Assert.Null(notified);
    }
  }
}
