/*
 * Tests the report engine's SQLite adapter against a fresh database file that MakeSample builds in
 * the temp folder. The first test registers the adapter, checks its connection-test messages, and
 * checks that it replaces a data-store entry of the same name. The second test adds tables to the
 * sample and checks the tables, views, fields and relations that the metadata provider loads. The
 * third test fills a data source from a parameterised query, re-runs it with a new value, then
 * reads the columns and renames the source.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Database;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Xunit;

namespace ReportTests
{
  public class AdapterTests
  {
    /// <summary>
    /// xUnit builds a new instance for each test, so each test gets its own GUID-named copy of the
    /// sample and no test sees another's tables.
    /// </summary>
    readonly string path = ReportSQLite.Program.MakeSample(Path.Combine(Path.GetTempPath(), "adapter-" + Guid.NewGuid().ToString("N") + ".db3"));
    readonly StiSQLiteAdapterService adapter = new StiSQLiteAdapterService();

    [Fact]
    public void ASQLiteConnectionIsDeclaredInTheDataStoreAndTested()
    {
      // The adapter is registered before the database is asked for one, and the assertion after it
      // expects this exact instance back.
      StiConfig.Services.Add(adapter);
      var database = new StiSQLiteDatabase("Decl", "Déclaration", "Data Source=" + path);
      Assert.Same(adapter, database.GetDataAdapter());
      Assert.Equal("Connexion réussie", database.GetDataAdapter().TestConnection(database.ConnectionString));
      // The path goes under the database file itself, so its folder cannot exist, and
      // FailIfMissing=True stops SQLite from creating the file; the adapter then returns its error
      // prefix.
      Assert.StartsWith("Erreur de connexion: ", adapter.TestConnection("Data Source=" + Path.Combine(path, "x", "y.db3") + ";FailIfMissing=True"));

      var dictionary = new StiDictionary();
      // This entry has the same name as the database, and Single() below expects exactly one entry
      // afterwards: the old one is replaced, not kept beside the new one.
      dictionary.DataStore.Add(new StiData("Decl", "ancienne"));
      adapter.CreateConnectionInDataStore(dictionary, database);
      var data = dictionary.DataStore.Single();
      Assert.True(data.IsReportData);
      Assert.Equal("Data Source=" + path, ((SQLiteConnection)data.Data).ConnectionString);
    }

    [Fact]
    public void TheQueryBuilderSeesTablesViewsFieldsAndEachRelation()
    {
      using (var connection = new SQLiteConnection("Data Source=" + path))
      {
        connection.Open();
        // Two single-column foreign keys point at the same column, and one composite key points at
        // the UNIQUE pair, so each must come back as its own relation with its columns in order.
        new SQLiteCommand(@"CREATE TABLE Compte(Id INTEGER PRIMARY KEY, Banque TEXT, UNIQUE(Id, Banque));
          CREATE TABLE Ecriture(Debit INTEGER REFERENCES Compte(Id), Credit INTEGER REFERENCES Compte(Id), Ligne INTEGER, Banque TEXT, FOREIGN KEY(Ligne, Banque) REFERENCES Compte(Id, Banque))", connection).ExecuteNonQuery();
        var metadata = (BaseMetadataProvider)adapter.GetMetadataProvider(connection);
        var syntax = (BaseSyntaxProvider)adapter.GetSyntaxProvider();
        var container = new MetadataContainer();
        var database = metadata.GetDefaultDatabaseName(syntax);
        metadata.LoadMetadataObjects(syntax, new MetadataFilter(), container, database);
        metadata.LoadMetadataRelations(syntax, new MetadataFilter(), container, database);

        // SQLite has no named default database, so the loaders run with a null name.
        Assert.Null(database);
        // Both lists are sorted before comparing, so the order in which the provider loads them
        // doesn't matter; Individu, Versement and Salaires come from the sample.
        Assert.Equal(new[] { "Table Compte Id,Banque", "Table Ecriture Debit,Credit,Ligne,Banque", "Table Individu R019,R002", "Table Versement _IndividuId,R001,R004", "View Salaires R002,Total" },
          container.Objects.Select(o => (o is MetadataView ? "View " : "Table ") + o.Name + " " + string.Join(",", o.Fields)).OrderBy(o => o));
        Assert.Equal(new[] { "Ecriture(Credit) -> Compte(Id)", "Ecriture(Debit) -> Compte(Id)", "Ecriture(Ligne,Banque) -> Compte(Id,Banque)", "Versement(_IndividuId) -> Individu(ROWID)" },
          container.Relations.Select(r => $"{r.Table}({string.Join(",", r.Fields)}) -> {r.ReferencedTable}({string.Join(",", r.ReferencedFields)})").OrderBy(r => r));
        Assert.Contains(typeof(StiSQLiteMetadataProvider), Stimulsoft.Database.Helpers.MetadataProviderList.Providers);
      }
    }

    [Fact]
    public void ADataSourceIsFilledFromAQueryWithTypedParameters()
    {
      var dictionary = new StiDictionary();
      adapter.CreateConnectionInDataStore(dictionary, new StiSQLiteDatabase("Decl", "Data Source=" + path));
      var source = new StiSQLiteSource("Decl", "Paies", "Paies", "SELECT v.R004 FROM Versement v JOIN Individu i ON v._IndividuId = i.ROWID WHERE i.R019 = @matricule AND v.R004 > @minimum") { Dictionary = dictionary };
      // The expression is a quoted literal, so it evaluates to the text 002; the size is 20.
      source.AddParameter("@matricule", "\"002\"", TypeAffinity.Text, 20);
      source.AddParameter("@minimum", "1000", TypeAffinity.Double, 0);
      Assert.Equal(typeof(TypeAffinity), source.GetParameterTypesEnum());

      adapter.ConnectDataSourceToData(dictionary, source, true);
      // Both matching payments come back, and the value arrives as a double because of the Double
      // parameter affinity.
      Assert.Equal(new object[] { 1463.0, 1463.0 }, source.DataTable.Rows.Cast<DataRow>().Select(r => r[0]));

      source.Parameters[1].Expression = "1500";
      // Re-running with minimum 1500 filters out 1463, so the refilled table must be empty.
      source.UpdateParameters();
      Assert.Empty(source.DataTable.Rows);

      var plain = new StiSQLiteSource("Decl", "Individus", "Individus", "SELECT * FROM Individu") { Dictionary = dictionary };
      Assert.Equal(new[] { "R019:String", "R002:String" }, adapter.GetColumnsFromData(dictionary.DataStore[0], plain).Select(c => c.Name + ":" + c.Type.Name));
      adapter.SetDataSourceNames(dictionary.DataStore[0], plain);
      // The name given in the constructor is overwritten with the fixed name.
      Assert.Equal("SQLiteSource", plain.Name);
      // The log must stay empty, so none of the calls above may have logged an error.
      Assert.Empty(StiLogService.Entries);
    }
  }
}
