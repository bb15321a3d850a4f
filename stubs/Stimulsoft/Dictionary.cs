// Stand-in for Stimulsoft.Report.Dictionary: databases, data sources, their parameters and the data
// store, and the adapter services that connect them to real data.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base;

namespace Stimulsoft.Report.Dictionary
{
  /// <summary>A connection object of the data store, under its database name.</summary>
  public class StiData
  {
    public StiData(string name, object data) { Name = name; Data = data; }
    public string Name { get; set; }
    public object Data { get; set; }
    public object ViewData => Data;
    public bool IsReportData { get; set; }
  }

  public class StiDataCollection : List<StiData> { }

  public class StiDictionary
  {
    public StiDataCollection DataStore { get; } = new StiDataCollection();
  }

  public class StiDataColumn
  {
    public StiDataColumn(string name, string alias, Type type) { Name = name; Alias = alias; Type = type; }
    public string Name { get; set; }
    public string Alias { get; set; }
    public Type Type { get; set; }
  }

  public class StiDataColumnsCollection : List<StiDataColumn> { }

  /// <summary>A query parameter: its value comes from its expression (a quoted text or a literal).</summary>
  public class StiDataParameter
  {
    public StiDataParameter(string name, string expression, int type, int size) { Name = name; Expression = expression; Type = type; Size = size; }
    public string Name { get; set; }
    public string Expression { get; set; }
    public int Type { get; set; }
    public int Size { get; set; }

    /// <summary>
    /// Only one pair of enclosing double quotes is stripped; any other text is returned as it
    /// stands, so "abc" in quotes gives abc and 42 gives the text 42, never a number. Stimulsoft
    /// instead evaluates the expression in the report's language.
    /// </summary>
    public object GetParameterValue()
    {
      var text = Expression ?? string.Empty;
      return text.Length >= 2 && text[0] == '"' && text[text.Length - 1] == '"' ? text.Substring(1, text.Length - 2) : text;
    }
  }

  public class StiDataParametersCollection : List<StiDataParameter> { }

  public abstract class StiDataSource
  {
    public StiDictionary Dictionary { get; set; }
    public string Name { get; set; }
    public string Alias { get; set; }
    public DataTable DataTable { get; set; }
    public StiDataParametersCollection Parameters { get; } = new StiDataParametersCollection();
    public event EventHandler Connecting;

    public void InvokeConnecting() => Connecting?.Invoke(this, EventArgs.Empty);

    public virtual void Disconnect()
    {
      DataTable?.Dispose();
      DataTable = null;
    }

    /// <summary>Columns are read by name, so nothing is to be re-indexed here.</summary>
    public void CheckColumnsIndexs() { }
  }

  /// <summary>A data source filled by a SQL command through its database's adapter.</summary>
  public abstract class StiSqlSource : StiDataSource
  {
    protected StiSqlSource(string nameInSource, string name, string alias, string sqlCommand)
      : this(nameInSource, name, alias, sqlCommand, true) { }
    protected StiSqlSource(string nameInSource, string name, string alias, string sqlCommand, bool connectOnStart)
      : this(nameInSource, name, alias, sqlCommand, connectOnStart, false) { }
    protected StiSqlSource(string nameInSource, string name, string alias, string sqlCommand, bool connectOnStart, bool reconnectOnEachRow)
      : this(nameInSource, name, alias, sqlCommand, connectOnStart, reconnectOnEachRow, 30) { }
    protected StiSqlSource(string nameInSource, string name, string alias, string sqlCommand, bool connectOnStart, bool reconnectOnEachRow, int commandTimeout)
    {
      NameInSource = nameInSource;
      Name = name;
      Alias = alias;
      SqlCommand = sqlCommand;
      ConnectOnStart = connectOnStart;
      ReconnectOnEachRow = reconnectOnEachRow;
      CommandTimeout = commandTimeout;
    }

    public string NameInSource { get; set; }
    public string SqlCommand { get; set; }
    public bool ConnectOnStart { get; set; }
    public bool ReconnectOnEachRow { get; set; }
    public int CommandTimeout { get; set; }
    public DbDataAdapter DataAdapter { get; set; }

    protected virtual string DataAdapterType => null;

    /// <summary>The registered adapter service named by DataAdapterType.</summary>
    public StiSqlAdapterService GetDataAdapter() => StiConfig.Services.OfType<StiSqlAdapterService>().FirstOrDefault(s => s.GetType().FullName == DataAdapterType);

    public Type ConvertDbTypeToType(int sqlType) => ConvertDbTypeToTypeInternal(sqlType);
    protected virtual Type ConvertDbTypeToTypeInternal(int sqlType) => typeof(object);
    public virtual Type GetParameterTypesEnum() => typeof(DbType);
    public virtual StiDataParameter AddParameter() { var p = new StiDataParameter("Parameter", string.Empty, 0, 0); Parameters.Add(p); return p; }
    public virtual void UpdateParameters() { }
  }

  /// <summary>A database of the dictionary: its connection string and its adapter.</summary>
  public abstract class StiSqlDatabase
  {
    protected StiSqlDatabase(string name, string connectionString) : this(name, name, connectionString) { }
    protected StiSqlDatabase(string name, string alias, string connectionString) : this(name, alias, connectionString, false) { }
    protected StiSqlDatabase(string name, string alias, string connectionString, bool promptUserNameAndPassword)
    {
      Name = name;
      Alias = alias;
      ConnectionString = connectionString;
      PromptUserNameAndPassword = promptUserNameAndPassword;
    }

    public string Name { get; set; }
    public string Alias { get; set; }
    public string ConnectionString { get; set; }
    public bool PromptUserNameAndPassword { get; set; }
    public virtual string ServiceName => GetType().Name;
    protected virtual string DataAdapterType => null;
    public virtual DialogResult Edit(bool newDatabase) => DialogResult.Cancel;

    /// <summary>The registered adapter service named by DataAdapterType.</summary>
    public StiSqlAdapterService GetDataAdapter() => StiConfig.Services.OfType<StiSqlAdapterService>().FirstOrDefault(s => s.GetType().FullName == DataAdapterType);
  }

  public abstract class StiDataAdapterService
  {
    public virtual string ServiceName => GetType().Name;
    public abstract StiDataColumnsCollection GetColumnsFromData(StiData data, StiDataSource dataSource);
    public virtual void SetDataSourceNames(StiData data, StiDataSource dataSource) { dataSource.Name = data.Name; dataSource.Alias = data.Name; }
    public abstract Type GetDataSourceType();
    public abstract Type[] GetDataTypes();
    public abstract void ConnectDataSourceToData(StiDictionary dictionary, StiDataSource dataSource, bool loadData);
  }

  public abstract class StiSqlAdapterService : StiDataAdapterService
  {
    public abstract void CreateConnectionInDataStore(StiDictionary dictionary, StiSqlDatabase database);
    public abstract string TestConnection(string connectionString);
    public virtual object GetSyntaxProvider() => null;
    public virtual object GetMetadataProvider(IDbConnection connection) => null;

    /// <summary>Opens the store's connection when it is closed.</summary>
    protected void OpenConnection(IDbConnection connection, StiData data, StiDictionary dictionary)
    {
      if (connection.State == ConnectionState.Closed)
        connection.Open();
    }
  }

  namespace Design
  {
    public class StiSqlDatabaseConverter : ExpandableObjectConverter { }

    public class StiSqlSourceConverter : ExpandableObjectConverter { }

    /// <summary>The form that edits a database's name, alias and connection string, with a connection test.</summary>
    public class StiSqlDatabaseEditForm : Form
    {
      public TextBox tbName = new TextBox { Name = "tbName", Dock = DockStyle.Top };
      public TextBox tbAlias = new TextBox { Name = "tbAlias", Dock = DockStyle.Top };
      public TextBox tbConnectionString = new TextBox { Name = "tbConnectionString", Dock = DockStyle.Top };
      readonly Label result = new Label { Name = "result", Dock = DockStyle.Top, Height = 40 };

      public StiSqlDatabaseEditForm(StiSqlDatabase database)
      {
        var test = new Button { Name = "test", Text = "Tester", Dock = DockStyle.Bottom };
        var ok = new Button { Name = "ok", Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
        var cancel = new Button { Name = "cancel", Text = "Annuler", DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };
        test.Click += (s, e) => result.Text = database.GetDataAdapter()?.TestConnection(tbConnectionString.Text);
        Controls.AddRange(new Control[] { result, tbConnectionString, new Label { Text = "Chaîne de connexion", Dock = DockStyle.Top },
          tbAlias, new Label { Text = "Alias", Dock = DockStyle.Top }, tbName, new Label { Text = "Nom", Dock = DockStyle.Top }, test, ok, cancel });
        AcceptButton = ok;
        CancelButton = cancel;
        Width = 500;
        Height = 320;
      }
    }
  }
}
