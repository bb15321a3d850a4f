// Plays the report designer with the SQLite adapter: registers it, declares a SQLite connection,
// tests it (and a bad path), browses the database for the query builder and fills a data source
// from a query with a parameter.
//   ReportSQLite [<database.db3>] [--edit]   (without a file, it makes a small one)
using System;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Database;
using Stimulsoft.Report.Dictionary;

namespace ReportSQLite
{
  public static class Program
  {
    public static int Main(string[] args)
    {
      var path = args.FirstOrDefault(a => !a.StartsWith("--")) ?? MakeSample(Path.Combine(Path.GetTempPath(), "report-sample.db3"));
      var adapter = new StiSQLiteAdapterService();
      StiConfig.Services.Add(adapter);

      var database = new StiSQLiteDatabase("Declaration", "Déclaration", "Data Source=" + path);
      if (args.Contains("--edit"))
        Console.WriteLine("Edition : " + database.Edit(true));
      Console.WriteLine(database.ServiceName + " : " + database.GetDataAdapter().TestConnection(database.ConnectionString));
      Console.WriteLine("Chemin invalide : " + adapter.TestConnection("Data Source=" + Path.Combine(path, "absent", "x.db3") + ";FailIfMissing=True"));

      var dictionary = new StiDictionary();
      adapter.CreateConnectionInDataStore(dictionary, database);
      var connection = (SQLiteConnection)dictionary.DataStore.Single(d => d.Name == database.Name).Data;
      var metadata = (BaseMetadataProvider)adapter.GetMetadataProvider(connection);
      var syntax = (BaseSyntaxProvider)adapter.GetSyntaxProvider();
      var container = new MetadataContainer();
      var defaultDatabase = metadata.GetDefaultDatabaseName(syntax);
      metadata.LoadMetadataObjects(syntax, new MetadataFilter(), container, defaultDatabase);
      metadata.LoadMetadataRelations(syntax, new MetadataFilter(), container, defaultDatabase);
      Console.WriteLine("Base par défaut : " + defaultDatabase);
      foreach (var item in container.Objects)
        Console.WriteLine((item is MetadataView ? "Vue " : "Table ") + item.Name + " (" + string.Join(", ", item.Fields) + ")");
      foreach (var relation in container.Relations)
        Console.WriteLine("Relation " + relation.Table + "(" + string.Join(", ", relation.Fields) + ") -> " + relation.ReferencedTable + "(" + string.Join(", ", relation.ReferencedFields) + ")");

      var source = new StiSQLiteSource(database.Name, "Salaries", "Salariés", QueryOf(path)) { Dictionary = dictionary };
      source.AddParameter("@matricule", "\"002\"", TypeAffinity.Text, 20);
      var versements = new StiSQLiteSource(database.Name, "Versements", "Versements", "SELECT * FROM Versement") { Dictionary = dictionary };
      Console.WriteLine("Colonnes : " + string.Join(", ", adapter.GetColumnsFromData(dictionary.DataStore[0], versements).Select(c => c.Name + ":" + c.Type.Name)));
      adapter.ConnectDataSourceToData(dictionary, source, true);
      foreach (DataRow row in source.DataTable.Rows)
        Console.WriteLine(string.Join(" | ", row.ItemArray));
      connection.Close();
      return 0;
    }

    /// <summary>The query of the example: the employees of a matricule, from the N4DS export or the small sample.</summary>
    static string QueryOf(string path) =>
      "SELECT i.R019 AS Matricule, i.R002 AS Nom, v.R004 AS Net FROM Individu i JOIN Versement v ON v._IndividuId = i.ROWID WHERE i.R019 = @matricule";

    /// <summary>A small database shaped like the N4DS export: employees, their payments, and a view.</summary>
    public static string MakeSample(string path)
    {
      File.Delete(path);
      using (var connection = new SQLiteConnection("Data Source=" + path))
      {
        connection.Open();
        new SQLiteCommand(@"CREATE TABLE Individu(R019 TEXT, R002 TEXT);
          CREATE TABLE Versement(_IndividuId INTEGER, R001 TEXT, R004 REAL, FOREIGN KEY(_IndividuId) REFERENCES Individu(ROWID));
          INSERT INTO Individu VALUES ('001', 'DUPONT'), ('002', 'LEROY');
          INSERT INTO Versement VALUES (1, '2020-01-31', 1925.0), (2, '2020-01-31', 1463.0), (2, '2020-02-29', 1463.0);
          CREATE VIEW Salaires AS SELECT R002, SUM(R004) AS Total FROM Individu JOIN Versement ON _IndividuId = Individu.ROWID GROUP BY R002;", connection).ExecuteNonQuery();
      }
      return path;
    }
  }
}
